/*
 * Creates or edits one expense of the current project, then tells project members about it in the
 * app and by email. Page_Load sets a session back link, checks the user's access to the project
 * and, on first load only, fills the combos, finds the expense from the query string, applies the
 * user's setting for the second tab and copies the expense into the form. Permissions are applied
 * again on every request. Saving reads the form, with most prices taken from hidden fields, then
 * stores the expense. It then saves an in-app message for the other active project users, emails
 * the checked users and redirects to the expense list. currentProject, currentExpense and
 * LoggedUser are shared by all the handlers.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Helpers;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using System.Globalization;
using Telerik.Web.UI;
using Utilities.Net;
using Utilities.IO;
using GUI.Shared;
using ProjectManagement.Model.Constants;

namespace GUI.Pages
{
    public partial class ExpensePage : BasePage
    {


        #region Fields
        private ProjectRepository repopr = new ProjectRepository();
        private UserRepository userRepo = new UserRepository();
        private ExpenseRepository eksprepo = new ExpenseRepository();
        private MailSettingsRepository repoMail = new MailSettingsRepository();
        /// <summary>
        /// Entity context that ManagePermissions queries directly for the user's project role.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();
        /// <summary>
        /// Set together with the radio buttons and tab 1 on each request that applies the setting;
        /// it is not kept between requests.
        /// </summary>
        private bool showAlternative = false;
        private List<ProjectManagement.Model.EntityDataModel.Expense> expenses;
        /// <summary>
        /// Id of the signed-in user, captured in Page_Load; BtnSaveClick uses it to leave the saver
        /// out of the notification recipients.
        /// </summary>
        private long? logovaniUser;
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before the button click handlers, so logovaniUser is already set when
            // BtnSaveClick reads it.
            logovaniUser = LoggedUser.Id;

            // Links built by BtnSaveClick for notifications carry Notified=true, so Back goes to
            // the notifications page; otherwise it goes to this project's expense list.
            if (!string.IsNullOrEmpty(Request.QueryString["Notified"]))
            {
                Session["ExpenseBackLink"] = null;
                Session["ExpenseBackLink"] = "/Pages/Notifications.aspx";
            }
            else
            {
                Session["ExpenseBackLink"] = null;
                Session["ExpenseBackLink"] = "/Pages/ExpenseList.aspx?pId=" + currentProject.Id.ToString();
            }


            // A user who is not on the project is sent to the error page if the project is
            // private, or if their global role is external user; other non-members may continue.
            if (currentProject.Id > 0 && currentProject != null)
            {
                var IsUserOnProject = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
                if (!IsUserOnProject && currentProject.IsPrivate)
                {
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
                }
                else if (!IsUserOnProject && LoggedUser.RoleId == (long)ERole.ExternalUser)
                {
                    RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
                }
            }

            // Runs on the first GET only; on postback the controls keep their posted values, and
            // running this again would reset them to the stored data.
            if (!Page.IsPostBack)
            {
                RefreshCombos();
                if (currentProject.Id > 0)
                {
                    hdnProjectId.Value = currentProject.Id.ToString();
                    if (!string.IsNullOrEmpty(Request.QueryString["expenseId"]))
                    {
                        // The expense is searched only among the current project's expenses and
                        // only while the project is neither archived nor deactivated; if nothing
                        // matches, currentExpense is null and the form opens as a new expense.
                        currentExpense = currentProject.Expenses.ToList().FirstOrDefault(t => t.Id == Request.QueryString["expenseId"].ParseToLong() && t.Project.IsArchived == false && t.Project.DeactivationDate == null);
                    }
                    else { currentExpense = null; }

                    if (currentProject != null)
                    {
                        if (currentProject.DeactivationDate != null)
                        {
                            // The "&deac=1" flag is appended to the message text passed to the
                            // error page.
                            RedirectToErrorPage(ProjectManagementUI.Error_ProjectDeactivated + "&deac=1");
                        }
                    }
                    if (currentExpense != null && currentExpense.DeactivationDate != null)
                    {
                        RedirectToErrorPage(ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                    }
                }
                else
                {
                    currentProject = null;
                    RedirectToErrorPage(ProjectManagementUI.Error_ProjectMustBeSelected);
                }
                // Each chkUsers row holds a checkBoxUser checkbox and an hdnuserid hidden field,
                // which BtnSaveClick reads back to pick email recipients.
                chkUsers.DataSource = userRepo.GetAllActiveByProject(currentProject.Id);
                chkUsers.DataBind();
                // Arguments are project id first, then user id;
                // showHideAlternative_SelectedIndexChanged uses the same order.
                ProjectSetting ps = repopr.GetSettingByUserAndProjectId(currentProject.Id, LoggedUser.Id);
                if (ps != null)
                {
                    // RecalculatedCostsVisible must hold a value here because .Value is read
                    // directly.
                    if (ps.RecalculatedCostsVisible.Value)
                    {
                        showAlternative = true;
                        rbshowAlternative.Selected = true;
                        rbhideAlternative.Selected = false;
                        // Tab 1 is shown and enabled only when the user's setting is on; with no
                        // setting row it stays hidden.
                        RadTabStrip1.Tabs[1].Enabled = true;
                        RadTabStrip1.Tabs[1].Visible = true;
                    }
                    else
                    {
                        showAlternative = false;
                        rbshowAlternative.Selected = false;
                        rbhideAlternative.Selected = true;
                        RadTabStrip1.Tabs[1].Enabled = false;
                        RadTabStrip1.Tabs[1].Visible = false;
                    }
                }
                else
                {
                    showAlternative = false;
                    rbshowAlternative.Selected = false;
                    rbhideAlternative.Selected = true;
                    RadTabStrip1.Tabs[1].Enabled = false;
                    RadTabStrip1.Tabs[1].Visible = false;

                }
                // Called after RefreshCombos so that the SelectedValue assignments in SetFormData
                // find items that are already bound.
                SetFormData();


            }

            // Runs on postbacks as well, so button states and the page view check are applied on
            // every request.
            ManagePermissions();
        }


        /// <summary>
        /// Saves the form and sends notifications. If any parse throws before the mail block, the
        /// exception is not caught and no redirect happens.
        /// </summary>
        protected void BtnSaveClick(object sender, EventArgs e)
        {


            ProjectManagement.Model.EntityDataModel.Expense expense;
            // The session language decides below whether commas in the price strings are turned
            // into dots; it is empty when no language is stored.
            string lang = "";
            if (Session["lang"] != null)
            {
                lang = Session["lang"].ToString();
            }
            // An existing expense is reloaded by id through a new repository, and the form values
            // are written onto that instance.
            if (currentExpense != null && currentExpense.Id > 0)
            {

                expense = new GenericRepository<ProjectManagement.Model.EntityDataModel.Expense>(LoggedUser).GetById(currentExpense.Id);
            }
            else
            {
                expense = new ProjectManagement.Model.EntityDataModel.Expense();


            }
            expense.ProjectId = currentProject.Id;
            // Description and unit of measure are only overwritten when the box is not empty, so
            // clearing the box keeps the old value.
            if (txtDescription.Text != null && txtDescription.Text != string.Empty)
            {
                expense.Description = txtDescription.Text;
            }
            expense.Name = txtName.Text;
            DateTime expensedate;
            // A date must be selected, since SelectedDate.Value is read. If TryParse fails,
            // expensedate stays DateTime.MinValue.
            DateTime.TryParse(dtpExpenseDate.SelectedDate.Value.ToString(), out expensedate);
            expense.ExpenseDate = expensedate;
            expense.IsPlanned = chkIsPlanned.Checked;
            if (hdnPrice.Value != null && hdnPrice.Value.ToString() != string.Empty)
            {
                // For en, ena and de the text is parsed with a dot decimal separator and a comma
                // group separator, so "1,250.5" gives 1250.5. Other languages first swap commas
                // for dots, so "12,50" gives 12.50.
                if (lang == "en" || lang == "ena" || lang == "de")
                {
                    expense.Price = decimal.Parse(hdnPrice.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
                else
                {
                    expense.Price = decimal.Parse(hdnPrice.Value.ToString().Replace(',', '.'), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
            }
            expense.ActivityId = ddlActivity.SelectedValue.ParseToLong();
            expense.UpdatedBy = LoggedUser.Id;
            // Local server time.
            expense.DateUpdated = System.DateTime.Now;
            if (txtUnitOfMeasure.Text != null && txtUnitOfMeasure.Text != string.Empty)
            {
                expense.UnitOfMeasure = txtUnitOfMeasure.Text;
            }
            if (hdnPriceWithoutTax.Value != null && hdnPriceWithoutTax.Value.ToString() != string.Empty)
            {
                if (lang == "en" || lang == "ena" || lang == "de")
                {
                    expense.TotalWithoutTax = decimal.Parse(hdnPriceWithoutTax.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
                else
                {
                    expense.TotalWithoutTax = decimal.Parse(hdnPriceWithoutTax.Value.ToString().Replace(',', '.'), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
            }
            if (txtPriceByUnitOfMeasure.Value != null && txtPriceByUnitOfMeasure.Value.ToString() != string.Empty)
            {
                if (lang == "en" || lang == "ena" || lang == "de")
                {
                    expense.PriceByUnitOfMeasure = decimal.Parse(txtPriceByUnitOfMeasure.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
                else
                {
                    expense.PriceByUnitOfMeasure = decimal.Parse(txtPriceByUnitOfMeasure.Value.ToString().Replace(',', '.'), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }
            }
            // Tax and quantity come from numeric inputs whose double Value is formatted with the
            // invariant culture, so 20.5 becomes "20.5" and parses as 20.5m in any language.
            if (txtTax.Value != null && txtTax.Value.ToString() != string.Empty)
            {
                expense.TaxPercentage = decimal.Parse(txtTax.Value.Value.ToString(CultureInfo.InvariantCulture), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
            }
            if (txtQuantity.Value != null && txtQuantity.Value.ToString() != string.Empty)
            {
                expense.Quantity = decimal.Parse(txtQuantity.Value.Value.ToString(CultureInfo.InvariantCulture), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
            }
            // The expense type is only set when a positive id is selected; otherwise an edited
            // expense keeps its stored type.
            if (ddlExpenseType.SelectedValue != null && GuiHelpers.ParseToLong(ddlExpenseType.SelectedValue) > 0)
            {
                expense.ExpenseTypeId = long.Parse(ddlExpenseType.SelectedItem.Value);

            }
            // Any positive currency id marks the expense as alternative currency; RefreshCombos
            // leaves the project's own currency out of this combo.
            if (ddlCurrency.SelectedValue != null && GuiHelpers.ParseToLong(ddlCurrency.SelectedValue) > 0)
            {
                expense.IsAlternativeCurrency = true;
            }
            else
            {
                expense.IsAlternativeCurrency = false;
            }
            // The alternative amounts are parsed from hidden fields with a dot separator and no
            // language switch, so these fields must hold numbers whenever a currency is picked.
            if (GuiHelpers.ParseToLong(ddlCurrency.SelectedValue) > 0 && expense.IsAlternativeCurrency == true)
            {
                expense.AlternativeCurrencyId = long.Parse(ddlCurrency.SelectedValue);
                expense.PriceByUnitOfMeasureAlternative = decimal.Parse(hdnPriceByUnitOfMeasureAlternative.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                expense.TaxAmountAlternative = decimal.Parse(hdntaxAlternative.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                expense.TotalWithoutTaxAlternative = decimal.Parse(hdnpriceWithoutTaxAlternative.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                expense.PriceAlternative = decimal.Parse(hdnpriceAlternative.Value.ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
            }
            // The message links below include expense.Id, read after this save.
            new GenericRepository<ProjectManagement.Model.EntityDataModel.Expense>(LoggedUser).Save(expense);

            //notification part 
            List<User> users = userRepo.GetAllActiveByProjectId(expense.ProjectId);

            // In-app notification: one Message plus an unread MessageUser row for each active
            // project user except the saver. Notified=true in its URL makes Page_Load point the
            // back link to notifications.
            ProjectManagement.Model.EntityDataModel.Message m = new ProjectManagement.Model.EntityDataModel.Message();
            m.ProjectId = expense.ProjectId;
            m.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Expense.aspx?pId=" + expense.ProjectId + "&expenseId=" + expense.Id + "&Notified=true";
            m.Type = (int)NotificationTypes.Notification;
            m.Title = expense.Name;
            m.MessagePriority = (int)MessagesPriority.Medium;
            m.Comment = TextBox4.Text;
            m.Body = MessageHelper.GetNotificationBody(LoggedUser.Name, ProjectManagementUI.Expense_AddedNewCost, m.Url, expense.Name, m.Comment);

            // The message is saved before the MessageUser rows, which reference m.Id.
            new GenericRepository<ProjectManagement.Model.EntityDataModel.Message>(LoggedUser).Save(m);

            foreach (ProjectManagement.Model.EntityDataModel.User user in users)
            {
                if (user.Id != logovaniUser)
                {
                    new GenericRepository<MessageUser>(LoggedUser).Save(new MessageUser { IsRead = false, MessageId = m.Id, UserId = user.Id });
                }
            }


            //email part

            ProjectManagement.Model.EntityDataModel.Message message = new ProjectManagement.Model.EntityDataModel.Message();
            // This Message is only used to build the email title and body and is not saved. Its
            // URL has no Notified flag, so the emailed link leads back to the expense list.
            message.ProjectId = expense.ProjectId;
            message.Url = Utilities.Net.URL.GetVirtualPathFull() + "/Pages/Expense.aspx?pId=" + expense.ProjectId + "&expenseId=" + expense.Id;
            message.Type = (int)ProjectManagement.Model.EntityDataModel.NotificationTypes.Notification;
            message.Title = expense.Name;
            message.MessagePriority = (int)MessagesPriority.Medium;
            message.Comment = TextBox4.Text;
            message.Body = MessageHelper.GetMessageBody(LoggedUser.Name, ProjectManagementUI.Expense_AddedNewCost, message.Url, expense.Name, message.Comment);

            // Recipients are the checked rows of chkUsers, collected both as a list for SMTP
            // sending and as a comma-joined string for the web service.
            if (chkUsers.Items != null && chkUsers.Items.Count > 0)
            {
                string body = message.Body;
                string title = message.Title;
                List<string> to = new List<string>();
                string to2 = "";
                foreach (DataListItem item in chkUsers.Items)
                {


                    var checkbox = item.FindControl("checkBoxUser") as CheckBox;
                    if (checkbox != null && checkbox.Checked)
                    {
                        // FindControl on the checkbox searches its naming container, the DataList
                        // item, where hdnuserid sits; int.Parse needs a numeric value there.
                        int index = int.Parse((checkbox.FindControl("hdnuserid") as HiddenField).Value);

                        // Ids that match no user are skipped.
                        User u = userRepo.GetById(index);
                        if (u != null)
                        {
                            to.Add(u.Email);
                            to2 += u.Email + ",";
                        }

                    }
                }

                // Mail errors are logged and swallowed, so the saved expense, the notification and
                // the redirect still go through.
                try
                {
                    Mailsetting ms = repoMail.GetActive();
                    MailSettingsclass m2 = new MailSettingsclass { Host = ms.mailServer, Port = Convert.ToInt32(ms.mailPort), DisplayName = ms.DisplayName, Mail = ms.mailFrom, Username = ms.mailUsername, Password = ms.mailPassword, SSL = ms.protocol };

                    MailRequest em = new MailRequest { ToEmail = to2.TrimEnd(','), Subject = title, Body = body };

                    // Mail is sent only when the active settings are validated: through the web
                    // service with the joined string, or otherwise with the address list.
                    if (ms.IsMailValidated == true)
                    {
                        if (ms.useWebService == true)
                        {
                            MailService.SendEmail(em, m2);
                        }
                        else
                        {
                            EMail.Send(to, title, body, m2);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }


            }
            // Passing false and then calling CompleteRequest ends the request without aborting the
            // thread.
            Response.Redirect(string.Format(getVirtualPath() + "/Pages/ExpenseList.aspx?pId={0}", currentProject.Id), false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        protected void BtnNewClick(object sender, EventArgs e)
        {
            // Reloads the page without expenseId, so the form opens empty as a new expense.
            Response.Redirect(getVirtualPath() + "/Pages/Expense.aspx?pId=" + currentProject.Id, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        protected void BtnCancelClick(object sender, EventArgs e)
        {
            // Returns to the project's expense list without saving anything.
            Response.Redirect(getVirtualPath() + "/Pages/ExpenseList.aspx?pId=" + currentProject.Id, false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies currentExpense into the controls; a new expense only gets txtExpenseId "0". The
        /// project currency id is always stored in hdnProjectCurrency.
        /// </summary>
        private void SetFormData()
        {
            hdnProjectCurrency.Value = currentProject.CurrencyId.ToString();
            if (currentExpense != null && currentExpense.Id > 0)
            {

                txtDescription.Text = currentExpense.Description;
                txtExpenseId.Value = currentExpense.Id.ToString();
                txtName.Text = currentExpense.Name;
                // Stored decimals are cast to double? because the numeric inputs hold double
                // values.
                txtPrice.Value = (double?)currentExpense.Price;
                txtPriceByUnitOfMeasure.Value = (double?)currentExpense.PriceByUnitOfMeasure;
                txtTax.Value = (double?)currentExpense.TaxPercentage;
                txtUnitOfMeasure.Text = currentExpense.UnitOfMeasure;
                ddlActivity.SelectedValue = currentExpense.ActivityId.ToString();
                ddlExpenseType.SelectedValue = currentExpense.ExpenseTypeId.ToString();
                chkIsPlanned.Checked = currentExpense.IsPlanned.GetValueOrDefault(false);
                dtpExpenseDate.SelectedDate = currentExpense.ExpenseDate;

                txtQuantity.Value = (double?)currentExpense.Quantity;
                // Shown as Price minus TaxPercentage, with a missing value counted as 0: Price 120
                // and TaxPercentage 20 show 100.
                txtPriceWithoutTax.Value = (double?)((currentExpense.Price ?? 0) - (currentExpense.TaxPercentage ?? 0));
                txtDateUpdated.Text = currentExpense.DateUpdated.ToString();
                // The last editor's id is resolved to a name; the box is left blank if no user is
                // found.
                User user = userRepo.GetById(currentExpense.UpdatedBy);
                if (user != null)
                {
                    txtUpdatedBy.Text = user.Name;
                }
                else
                {
                    txtUpdatedBy.Text = string.Empty;
                }
                // The alternative-currency fields are filled only when the flag is set; otherwise
                // they stay empty.
                if (currentExpense.IsAlternativeCurrency.GetValueOrDefault(false))
                {
                    txtPriceAlternative.Value = (double?)currentExpense.PriceAlternative;
                    txtPriceByUnitOfMeasureAlternative.Value = (double?)currentExpense.PriceByUnitOfMeasureAlternative;
                    // Unit price times quantity: 5 × 3 gives 15; the result is null if either
                    // value is null.
                    txtPriceWithoutTaxAlternative.Value = (double?)currentExpense.PriceByUnitOfMeasureAlternative * (double?)currentExpense.Quantity;
                    ddlCurrency.SelectedValue = currentExpense.AlternativeCurrencyId.ToString();
                    txtTaxAlternative.Value = (double?)currentExpense.TaxAmountAlternative.GetValueOrDefault();
                    // Stores "True" in the hidden field, marking the expense as alternative
                    // currency.
                    hdnIsAlternative.Value = true.ToString();
                }
                
            }
            else
            {

                txtExpenseId.Value = "0";
            }

        }
        /// <summary>
        /// Binds the activity, currency and expense-type combos for the current project; Page_Load
        /// calls it before SetFormData.
        /// </summary>
        private void RefreshCombos()
        {
            List<Activity> ac = new ActivityRepository().GetAllActiveByProjectId(currentProject.Id, false);
            GuiHelpers.SetTelerikComboData(ddlActivity, ac, true, "Id", "Name", false, "");

            // The project's own currency is left out, so choosing any entry means an alternative
            // currency.
            List<Currency> curr = new GenericRepository<Currency>(LoggedUser).GetAll(false).Where(c => c.Id != currentProject.CurrencyId).ToList();
            GuiHelpers.SetTelerikComboData(ddlCurrency, curr, true, "Id", "Name", false, "");

            List<ExpenseType> ext = new GenericRepository<ExpenseType>(LoggedUser).GetAllActive();
            GuiHelpers.SetTelerikComboData(ddlExpenseType, ext, true, "Id", "Name", false, "");
        }

        /// <summary>
        /// Picks the role that decides permissions: the user's role on this project if assigned,
        /// else the global Admin role, else the plain User role. Save and New are then enabled from
        /// that role's permissions, and the page view check is applied.
        /// </summary>
        private void ManagePermissions()
        {
            long roleId = 0;
            // SingleOrDefault throws if more than one row matches this user and project.
            var assignedRole = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
            var project = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
            List<Permission> permissions = new List<Permission>();
            if (assignedRole != null)
            {
                roleId = assignedRole.RoleId;
            }
            else if (LoggedUser.RoleId == (long)ERole.Admin)
            {
                roleId = LoggedUser.RoleId;
            }
            else
            {
                roleId = (long)ERole.User;
            }

            permissions = new RolePermissionRepository().GetRolePermissions(roleId);
            // Editing an existing expense: Save needs edit or edit-all rights, and New needs the
            // new-expense right. Creating: both buttons follow the new-expense right.
            if (!string.IsNullOrEmpty(Request.QueryString["expenseId"]))
            {

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectExpensesEdit) || GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectEditAll))
                {
                    btnSave.Enabled = true;
                }
                else
                {
                    btnSave.Enabled = false;
                }

                if (GuiHelpers.UserHasPermissions(permissions, PermissionConstants.ProjectExpensesNew))
                {
                    btnNew.Enabled = true;
                }
                else
                {
                    btnNew.Enabled = false;
                }
            }
            else
            {
                GuiHelpers.SetControlState(btnSave, permissions, PermissionConstants.ProjectExpensesNew);
                GuiHelpers.SetControlState(btnNew, permissions, PermissionConstants.ProjectExpensesNew);
            }

            // The page may be viewed with either permission, passed as a comma-joined list.
            CheckPagePermission(permissions, PermissionConstants.ProjectExpensesView + "," + PermissionConstants.ProjectViewAll);
        }

        #endregion

        /// <summary>
        /// Stores the show/hide choice in the user's project setting and toggles tab 1 to match.
        /// "1" shows the tab, "0" hides it, and any other value changes nothing but still saves the
        /// setting.
        /// </summary>
        protected void showHideAlternative_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProjectSetting ps = repopr.GetSettingByUserAndProjectId(currentProject.Id, LoggedUser.Id);
            if (ps != null)
            {
                if (showHideAlternative.SelectedValue == "1")
                {
                    ps.RecalculatedCostsVisible = true;
                    showAlternative = true;
                    rbshowAlternative.Selected = true;
                    rbhideAlternative.Selected = false;
                    RadTabStrip1.Tabs[1].Enabled = true;
                    RadTabStrip1.Tabs[1].Visible = true;
                }

                if (showHideAlternative.SelectedValue == "0")
                {
                    ps.RecalculatedCostsVisible = false;
                    showAlternative = false;
                    rbshowAlternative.Selected = false;
                    rbhideAlternative.Selected = true;
                    RadTabStrip1.Tabs[1].Enabled = false;
                    RadTabStrip1.Tabs[1].Visible = false;
                }

                new GenericRepository<ProjectSetting>(LoggedUser).Save(ps);

            }
            else
            {
                // With no setting row for this user and project, nothing is saved and an error
                // popup is shown.
                ShowPopup("Morate definisati settings za projekat da biste mogli mjenjati podesavanja na stranici!", true);
            }

        }
    }
}
