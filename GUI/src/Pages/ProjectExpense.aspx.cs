/*
 * Shows and saves one expense of a project. The project and expense come from the pId and
 * expenseId query values. On save, it checks the date against the project start and that the
 * expense belongs to the current project. It then writes the expense inside a transaction, records
 * a message for checked project users and emails them. A success flag is put in Session before
 * redirecting back to the same page. The next first load shows the success popup and clears the
 * flag. Permissions come from the user's role in the project, with a fallback when the user has
 * none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Utilities.IO;
using Utilities.Net;
using Utilities.Text;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ProjectExpense : BasePage
    {
        /// <summary>
        /// Repositories and an entity context kept for the page's lifetime; entities is used only
        /// by ManagePermissions to look up project membership.
        /// </summary>
        private readonly ExpenseRepository repo = new ExpenseRepository();
        private readonly UserRepository userRepo = new UserRepository();
        private readonly MailSettingsRepository repoMail = new MailSettingsRepository();
        private readonly ProjectManagementEntities entities = new ProjectManagementEntities();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is checked on every request, postbacks included, before any form data is
            // loaded.
            if (currentProject.Id > 0)
            {
                // Non-members are turned away when the project is private; the role check below
                // applies only to non-members of a public project.
                var isInProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!isInProject && currentProject.IsPrivate)
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
                else if (!isInProject && LoggedUser.RoleId.Equals(7)) //Read Only User 
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
            }

            if (!Page.IsPostBack)
            {
                // The expense type list is bound before SetFormData so the stored type can be
                // selected in it.
                RefreshCombos();
                if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
                {
                    currentProject = new ProjectRepository().GetById(long.Parse(Request.QueryString["pId"]));
                    if (!string.IsNullOrEmpty(Request.QueryString["expenseId"]))
                    {
                        // The expense is searched only within the loaded project's own expenses,
                        // so an expenseId from another project yields null and an empty form.
                        currentExpense = currentProject.Expenses.ToList().
                            FirstOrDefault(t => t.Id == GuiHelpers.ParseToLong(Request.QueryString["expenseId"]));
                        SetFormData();
                    }
                    else
                    {
                        currentExpense = null;
                    }
                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
                }
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();
                // The flag is set by BtnSaveClick just before its redirect, so the success popup
                // appears once, on the page load that follows a save.
                if (Session["ExpenseSaved"] != null)
                {
                    ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    Session["ExpenseSaved"] = null;
                }
            }
            dtpExpenseDate.DateInput.DateFormat = "dd.MM.yyyy";
           
            // The panel is shown only for an expense that already has a positive Id, not while a
            // new one is being entered.
            if (currentExpense != null && currentExpense.Id > 0)
            {
                RadPanelBar1.Visible = true; ;
            }
            else
            {
                RadPanelBar1.Visible = false;
            }

            ManagePermissions();
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            // The hidden field is filled by SetFormData; an empty, zero or unparsable value means
            // a new expense is created.
            var expense = GuiHelpers.ParseToLong(txtExpenseId.Value);
            Expense ex;
            var isSaveSuccess = false;

            if (currentProject != null && currentProject.Id > 0)
            {
                // Lifted comparison on nullable dates is false when either side is null. So this
                // blocks only when both dates are set and the expense is earlier, e.g. start 01.03
                // and expense 15.02.
                if (currentProject.StartDate > dtpExpenseDate.SelectedDate)
                {
                    if (currentProject.StartDate != null)
                        ShowPopup(Resources.ProjectManagementUI.Error_ExpenseDateMustBeBiggerThanProjectStart + currentProject.StartDate.Value.ToShortDateString(), true);
                    else
                    {
                        ShowPopup(Resources.ProjectManagementUI.Error_ProjectStartDateMissing, true);
                    }
                    return;
                }
            }
            else
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
            }
           
            if (expense.GetValueOrDefault(0) > 0)
            {
                ex = repo.GetById(expense.Value);
                // An existing expense is edited only if it belongs to the current project; a
                // posted id from another project goes to the error page.
                if (ex == null || ex.ProjectId != currentProject.Id)
                {
                    RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
                    return;
                }
            }
            else
            {
                ex = new Expense();
            }

                ex.ProjectId = currentProject.Id;
                ex.Description = txtDescription.Text;
                ex.Name = txtName.Text;
                ex.ExpenseDate = dtpExpenseDate.SelectedDate;
                ex.IsPlanned = chkIsPlanned.Checked;
                // The numeric box gives a double?; it is converted to decimal? so an empty box
                // stores null rather than zero.
                ex.Price = (txtPrice.Value != null) ? (decimal?)txtPrice.Value : null;
                ex.ExpenseTypeId = GuiHelpers.ParseToLong(ddlExpenseType.SelectedValue);

                isSaveSuccess = false;

                // The expense, the message and every MessageUser row are committed together only
                // when Complete is reached; an exception before that rolls all of them back.
                using (var transaction = new TransactionScope())
                {
                    try
                    {
                        isSaveSuccess = new GenericRepository<Expense>(LoggedUser).Save(ex);

                        // A Message is saved whenever the user list has rows, even if no box is
                        // checked; only checked users get a MessageUser row and an email.
                        if (chkUsers.Items != null && chkUsers.Items.Count > 0)
                        {
                            var message = new Message();
                            message.ProjectId = ex.ProjectId;
                            // The link is built after the save, so it carries ex.Id as it stands
                            // after the save.
                            message.Url = URL.GetVirtualPathFull() + "/Pages/ProjectExpense.aspx?pid=" + ex.ProjectId.ToString() + "&expenseId=" + ex.Id.ToString(); ;
                            message.Type = 1;
                            message.Title = currentProject.Name + " - " + ex.Name;
                            message.Comment = txtComment.Text;
                            message.MessagePriority = 2;
                            message.Body = MessageHelper.GetExpenseDetailedBody(ex, txtComment.Text);

                            new GenericRepository<Message>(LoggedUser).Save(message);

                            string bodyMail = message.Body;
                            string titleMail = message.Title;

                            var users = new List<string>();
                            var usersIntoMessage = "";
                            // Each row holds a checkbox and a hidden user id. Addresses go both
                            // into a list for EMail.Send and into a comma-joined string for the
                            // web service. Example: for users A and B the string becomes "A,B,"
                            // and is trimmed to "A,B".
                            foreach (DataListItem item in chkUsers.Items)
                            {
                                var cb = item.FindControl("checkBoxUser") as CheckBox;
                                if (cb.Checked)
                                {
                                    if (cb != null)
                                    {
                                        int idUser = Int32.Parse(((HiddenField)item.FindControl("hdnuserid")).Value);
                                        var messageUser = new MessageUser();
                                        messageUser.IsRead = false;
                                        messageUser.MessageId = message.Id;
                                        messageUser.UserId = idUser;

                                        new GenericRepository<MessageUser>(LoggedUser).Save(messageUser);

                                        //Send notification
                                        var u = userRepo.GetById(idUser);
                                        if (u != null)
                                        {
                                            users.Add(u.Email);
                                            usersIntoMessage += u.Email + ",";
                                        }
                                    }
                                }
                            }
                            // Mail errors are caught and logged here, so a failed send neither
                            // undoes the saved data nor shows the save error.
                            try
                            {
                                var ppp = repoMail.GetActive();
                                MailSettingsclass ms = new MailSettingsclass();
                                ms.Host = ppp.mailServer;
                                ms.Port = System.Convert.ToInt32(ppp.mailPort);
                                ms.DisplayName = ppp.DisplayName;
                                ms.Mail = ppp.mailFrom;
                                ms.Username = ppp.mailUsername;
                                ms.Password = ppp.mailPassword;
                                ms.SSL = ppp.protocol;
                                MailRequest pp = new MailRequest();
                                pp.ToEmail = usersIntoMessage.TrimEnd(',');
                                pp.Subject = titleMail;
                                pp.Body = bodyMail;

                                // Mail is sent only when the active settings are marked validated;
                                // useWebService chooses between the service call and direct
                                // sending.
                                if (ppp.IsMailValidated)
                                {
                                    if (ppp.useWebService)
                                    {
                                        MailService.SendEmail(pp, ms);
                                    }
                                    else
                                    {
                                        EMail.Send(users, titleMail, bodyMail, ms);
                                    }
                                }

                            }
                            catch (Exception ex2)
                            {
                                Logger.LogException(ex2);
                            }

                        }
                        // Reached only when all saves succeeded; the outer catch handles any save
                        // failure.
                        transaction.Complete();
                    }
                    catch (Exception ex1)
                    {
                        // On failure the form stays as posted with an error popup, and no redirect
                        // happens because isSaveSuccess is false.
                        isSaveSuccess = false;
                        ShowPopup(Resources.ProjectManagementUI.Common_SaveError, true);
                        Logger.LogException(ex1);
                        transaction.Dispose();
                    }
                }
            
            if (isSaveSuccess)
            {
                Session["ExpenseSaved"] = true;
                // The redirect includes expenseId so the next load reloads the saved expense.
                // Passing false and calling CompleteRequest ends the request without aborting the
                // thread.
                Response.Redirect(string.Format(getVirtualPath()+ "/Pages/ProjectExpense.aspx?pId={0}&expenseId={1}", currentProject.Id, ex.Id), false);
                Context.ApplicationInstance.CompleteRequest();
            }
            
        }

        protected void BtnNewClick(object source, EventArgs e)
        {
            // Redirecting without expenseId leaves currentExpense null, so the page opens an empty
            // form in new mode.
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/ProjectExpense.aspx?pId={0}", currentProject.Id), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Resets every input to empty, including the hidden id, so a following save would create a
        /// new expense.
        /// </summary>
        private void ClearFormData()
        {
            txtDescription.Text = string.Empty;
            txtName.Text = string.Empty;
            txtExpenseId.Value = string.Empty;
            dtpExpenseDate.SelectedDate = null;
            chkIsPlanned.Checked = false;
            txtPrice.Text = string.Empty;
            ddlExpenseType.SelectedIndex = 0;
        }

        private void SetFormData()
        {
            RefreshCombos();
            if (currentExpense != null)
            {
                txtExpenseId.Value = currentExpense.Id.ToString();
                txtName.Text = currentExpense.Name;
                txtDescription.Text = currentExpense.Description;
                dtpExpenseDate.SelectedDate = currentExpense.ExpenseDate;
                chkIsPlanned.Checked = currentExpense.IsPlanned.GetValueOrDefault(false);
                // Price is stored as decimal but the numeric box takes double?; a null price
                // leaves the box empty.
                txtPrice.Value = (currentExpense.Price != null) ? (double?)currentExpense.Price : null;
                // A null or zero type selects the empty value in the list.
                ddlExpenseType.SelectedValue = (currentExpense.ExpenseTypeId.GetValueOrDefault(0) > 0) ? currentExpense.ExpenseTypeId.ToString() : string.Empty;
            }
        }

        private void RefreshCombos()
        {
            var expenseTypes = new GenericRepository<ExpenseType>(LoggedUser).GetAllActive();
            // Binds active expense types with Id as value and NameLocalized as text.
            GuiHelpers.SetComboData(ddlExpenseType, expenseTypes, true, "Id", "NameLocalized", "");
        }

        /// <summary>
        /// The role used is the user's role in this project. If the user is not a member, a global
        /// Admin keeps the Admin role and anyone else gets ERole.User. The permissions of that role
        /// then enable or disable the buttons and decide whether the page may be viewed.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id
                                                     && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();

            var permissions = new List<Permission>();
            if (userProject != null)
            {
                roleId = userProject.RoleId;
            }
            else
            {
                if (LoggedUser.RoleId == (long)ERole.Admin) //Admin
                {
                    roleId = LoggedUser.RoleId;
                }
                else
                {
                    roleId = (long)ERole.User; //Viewer
                }
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);

            // Editing mode is either an edit query value or a loaded expense. Save then needs an
            // edit permission, while in new mode it needs ProjectExpensesNew.
            if (!string.IsNullOrEmpty(Request.QueryString["edit"]) || (currentExpense != null && currentExpense.Id > 0))
            {
                GuiHelpers.SetControlState(btnSave, permissions, PermissionConstants.ProjectExpensesEdit + "," + PermissionConstants.ProjectEditAll);
            }
            else
            {
                GuiHelpers.SetControlState(btnSave, permissions, PermissionConstants.ProjectExpensesNew);
            }

            GuiHelpers.SetControlState(btnNew, permissions, PermissionConstants.ProjectExpensesNew);

            // View access accepts either the expense view permission or the project-wide view
            // permission.
            CheckPagePermission(permissions, PermissionConstants.ProjectExpensesView + "," + PermissionConstants.ProjectViewAll);
        }

    }
}
