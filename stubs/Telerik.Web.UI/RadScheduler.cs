// Stand-in for Telerik.Web.UI RadScheduler (commercial, not served): binds appointments through its data
// fields (key, subject, start, end, description), lists them by start date, and on a click on an appointment
// raises AppointmentClick and opens the appointment's form (the AdvancedEditTemplate) with FormCreating and
// FormCreated; buttons in the form raise AppointmentUpdate, AppointmentDelete, AppointmentInsert,
// AppointmentCancelingEdit (which closes it) or AppointmentCommand by their CommandName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class Appointment
    {
        public object ID { get; set; }
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Description { get; set; }
        public object DataItem { get; set; }
    }

    public class SchedulerFormContainer : WebControl, INamingContainer
    {
        public SchedulerFormContainer() : base(HtmlTextWriterTag.Div)
        {
        }

        public Appointment Appointment { get; internal set; }
    }

    public class SchedulerEventArgs : EventArgs
    {
        public SchedulerEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }

    public class SchedulerFormCreatingEventArgs : SchedulerEventArgs
    {
        public SchedulerFormCreatingEventArgs(Appointment appointment) : base(appointment)
        {
        }
    }

    public class SchedulerFormCreatedEventArgs : SchedulerEventArgs
    {
        public SchedulerFormCreatedEventArgs(Appointment appointment, SchedulerFormContainer container) : base(appointment)
        {
            Container = container;
        }

        public SchedulerFormContainer Container { get; private set; }
    }

    public class AppointmentInsertEventArgs : SchedulerEventArgs
    {
        public AppointmentInsertEventArgs(Appointment appointment) : base(appointment)
        {
        }
    }

    /// <summary>
    /// Holds only the appointment as it was bound. RadScheduler's update arguments also carry the
    /// edited appointment as ModifiedAppointment, which this stub lacks.
    /// </summary>
    public class AppointmentUpdateEventArgs : SchedulerEventArgs
    {
        public AppointmentUpdateEventArgs(Appointment appointment) : base(appointment)
        {
        }
    }

    public class AppointmentDeleteEventArgs : SchedulerEventArgs
    {
        public AppointmentDeleteEventArgs(Appointment appointment) : base(appointment)
        {
        }
    }

    public class AppointmentCancelingEditEventArgs : SchedulerEventArgs
    {
        public AppointmentCancelingEditEventArgs(Appointment appointment) : base(appointment)
        {
        }
    }

    public class AppointmentCommandEventArgs : CommandEventArgs
    {
        public AppointmentCommandEventArgs(SchedulerFormContainer container, CommandEventArgs e) : base(e)
        {
            Container = container;
        }

        public SchedulerFormContainer Container { get; private set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadScheduler : WebControl, INamingContainer, IPostBackEventHandler
    {
        private List<Appointment> appointments = new List<Appointment>();
        private SchedulerFormContainer form;

        public RadScheduler() : base(HtmlTextWriterTag.Div)
        {
        }

        public event EventHandler<SchedulerEventArgs> AppointmentDataBound;
        public event EventHandler<SchedulerEventArgs> AppointmentClick;
        public event EventHandler<SchedulerFormCreatingEventArgs> FormCreating;
        public event EventHandler<SchedulerFormCreatedEventArgs> FormCreated;
        public event EventHandler<AppointmentInsertEventArgs> AppointmentInsert;
        public event EventHandler<AppointmentUpdateEventArgs> AppointmentUpdate;
        public event EventHandler<AppointmentDeleteEventArgs> AppointmentDelete;
        public event EventHandler<AppointmentCancelingEditEventArgs> AppointmentCancelingEdit;
        public event EventHandler<AppointmentCommandEventArgs> AppointmentCommand;

        [Browsable(false)]
        public object DataSource { get; set; }

        public string DataKeyField { get; set; }
        public string DataSubjectField { get; set; }
        public string DataStartField { get; set; }
        public string DataEndField { get; set; }
        public string DataDescriptionField { get; set; }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(SchedulerFormContainer))]
        public ITemplate AdvancedEditTemplate { get; set; }

        private static object Field(object o, string field)
        {
            object v = string.IsNullOrEmpty(field) ? null : DataBinder.Eval(o, field);
            return v is DBNull ? null : v;
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            appointments = new List<Appointment>();
            object source = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource;
            if (source is IEnumerable)
                foreach (object o in (IEnumerable)source)
                {
                    object start = Field(o, DataStartField), end = Field(o, DataEndField);
                    var a = new Appointment
                    {
                        ID = Field(o, DataKeyField),
                        Subject = Convert.ToString(Field(o, DataSubjectField)),
                        Start = start == null ? DateTime.MinValue : Convert.ToDateTime(start),
                        End = end == null ? (start == null ? DateTime.MinValue : Convert.ToDateTime(start)) : Convert.ToDateTime(end),
                        Description = Convert.ToString(Field(o, DataDescriptionField)),
                        DataItem = o
                    };
                    appointments.Add(a);
                    if (AppointmentDataBound != null)
                        AppointmentDataBound(this, new SchedulerEventArgs(a));
                }
            appointments = appointments.OrderBy(a => a.Start).ToList();
            ViewState["_a"] = new ArrayList(appointments.Select(a => new object[] { a.ID, a.Subject, a.Start, a.End, a.Description }).ToList());
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            var saved = ViewState["_a"] as ArrayList;
            if (saved != null)
                appointments = saved.Cast<object[]>().Select(x => new Appointment
                {
                    ID = x[0], Subject = (string)x[1], Start = (DateTime)x[2], End = (DateTime)x[3], Description = (string)x[4]
                }).ToList();
            if (ViewState["_form"] is int)
                OpenForm((int)ViewState["_form"]);
        }

        /// <summary>
        /// A form opens only for a listed appointment, chosen by its index. RadScheduler also opens
        /// an insert form for an empty time slot, so here Insert is raised with the appointment
        /// that is already open.
        /// </summary>
        private void OpenForm(int index)
        {
            CloseForm();
            if (AdvancedEditTemplate == null || index < 0 || index >= appointments.Count)
                return;
            Appointment a = appointments[index];
            if (FormCreating != null)
                FormCreating(this, new SchedulerFormCreatingEventArgs(a));
            form = new SchedulerFormContainer { ID = "Form", Appointment = a };
            AdvancedEditTemplate.InstantiateIn(form);
            Controls.Add(form);
            ViewState["_form"] = index;
            if (FormCreated != null)
                FormCreated(this, new SchedulerFormCreatedEventArgs(a, form));
        }

        private void CloseForm()
        {
            Controls.Clear();
            form = null;
            ViewState.Remove("_form");
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int index = int.Parse(eventArgument, CultureInfo.InvariantCulture);
            if (index < 0 || index >= appointments.Count)
                return;
            if (AppointmentClick != null)
                AppointmentClick(this, new SchedulerEventArgs(appointments[index]));
            OpenForm(index);
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            var command = args as CommandEventArgs;
            if (command == null || form == null)
                return false;
            Appointment a = form.Appointment;
            switch (command.CommandName)
            {
                case "Update":
                    if (AppointmentUpdate != null) AppointmentUpdate(this, new AppointmentUpdateEventArgs(a));
                    break;
                case "Delete":
                    if (AppointmentDelete != null) AppointmentDelete(this, new AppointmentDeleteEventArgs(a));
                    break;
                case "Insert":
                    if (AppointmentInsert != null) AppointmentInsert(this, new AppointmentInsertEventArgs(a));
                    break;
                case "Cancel":
                    if (AppointmentCancelingEdit != null) AppointmentCancelingEdit(this, new AppointmentCancelingEditEventArgs(a));
                    CloseForm();
                    return true;
                default:
                    if (AppointmentCommand != null) AppointmentCommand(this, new AppointmentCommandEventArgs(form, command));
                    return true;
            }
            CloseForm();
            return true;
        }

        /// <summary>
        /// Renders a plain table ordered by start, one row per appointment with its subject as a
        /// postback link, in place of RadScheduler's day, week and month views.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<table class=\"rsContent\"><tr><th>Start</th><th>End</th><th>Subject</th><th>Description</th></tr>");
            for (int i = 0; i < appointments.Count; i++)
            {
                Appointment a = appointments[i];
                string argument = i.ToString(CultureInfo.InvariantCulture);
                Page.ClientScript.RegisterForEventValidation(UniqueID, argument);
                writer.Write("<tr><td>" + a.Start.ToString("g", CultureInfo.CurrentCulture) + "</td><td>" + a.End.ToString("g", CultureInfo.CurrentCulture)
                    + "</td><td><a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, argument)) + "\">"
                    + HttpUtility.HtmlEncode(a.Subject) + "</a></td><td>" + HttpUtility.HtmlEncode(a.Description) + "</td></tr>");
            }
            writer.Write("</table>");
            base.RenderContents(writer);
        }
    }
}
