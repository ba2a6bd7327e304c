/*
 * Changes the logged-in user's password. It looks the user up again by session user name and the
 * old password, checks that the new password and its repetition match, then stores the result of
 * GetForCheking for the new text and saves the user.
 */
using System;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using GUI.Shared;
using Utilities.IO;

namespace GUI.Pages
{
    public partial class Password : BasePage
    {
        private UserRepository repo = new UserRepository();

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btnSave_OnClick(object source, EventArgs e)
        {

            // With no CurrentUser in session the click does nothing.
            if (Context.Session["CurrentUser"] != null)
            {
                User user = Context.Session["CurrentUser"] as User;
                // A null result means the old password did not match; this check runs before the
                // new passwords are compared.
                User currentUser = repo.GetForAuthentication(user.UserName, txtOldPassword.Text);
                if (currentUser == null)
                {
                    ShowPopup(Resources.ProjectManagementUI.UI_OldPasswordNotCorrect, true);
                    return;
                }
                if (txtNewPassword.Text != txtNewPasswordRepeated.Text)
                {
                    ShowPopup(Resources.ProjectManagementUI.UI_NewPasswordAndRepeatedNotMatch, true);
                    return;
                }
                currentUser.Password = repo.GetForCheking(txtNewPassword.Text);
                try
                {
                    // A separate GenericRepository, built with LoggedUser, saves the updated user.
                    GenericRepository<User> userRepo = new GenericRepository<User>(LoggedUser);
                    userRepo.Save(currentUser);
                    ShowPopupAc(Resources.ProjectManagementUI.Common_SaveSuccess, false);
                    // The text boxes are cleared only after a successful save.
                    ResetForm();
                }
                catch (Exception exc)
                {
                    Logger.LogException(exc);
                    // Passing false and calling CompleteRequest ends the request without aborting
                    // the thread.
                    Response.Redirect(getVirtualPath() + "/ErrorPage.aspx?err=error_server", false);
                    Context.ApplicationInstance.CompleteRequest();
                }
            }
        }
     
        private void ResetForm()
        {
            txtNewPassword.Text = "";
            txtOldPassword.Text = "";
            txtNewPasswordRepeated.Text = "";
        }
        
    }
}
