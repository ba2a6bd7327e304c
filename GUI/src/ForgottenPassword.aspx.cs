/*
 * Handles the forgotten-password form. The entered email is looked up, the repository turns the
 * stored password into mail text, and a message holding it and a login link is sent with the
 * active mail settings through either MailService or EMail.Send. Each path through the handler
 * ends in a popup.
 */
using Repository;
using GUI.Shared;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities.Net;
using Utilities.IO;
using ProjectManagement.Model.EntityDataModel;

namespace GUI
{
    public partial class ForgottenPassword : BasePage
    {
        UserRepository repo = new UserRepository();
        MailSettingsRepository repoMail = new MailSettingsRepository();

        protected void Page_Load(object sender, EventArgs e)
        { 
        }

        protected void btnSendEmail_Click(object sender, EventArgs e)
        {
            // An unknown email stops here with an error popup, before any mail settings are read.
            User user = repo.GetByEmail(txtEmail.Text);
            if(user == null)
            {
                ShowPopup(ProjectManagementUI.Error_UserWithEmailDontExist, true);
                return;
            }

            // The stored value goes through GetForMail to produce the text placed in the body.
            string pass = repo.GetForMail(user.Password);

            // The login link points at the host of the current request, without port or path.
            string body = "Your password: <br><br><b>" + pass +
                "</b><br><br>Click on a link bellow to login: <br/><br/><a href=\"http://" + HttpContext.Current.Request.Url.Host + "\">Login link</a>";
            string subject = "Message from Project Management Team - Forgotten Password";

            List<string> sTo = new List<string>();
            // listTo builds a comma-separated recipient string, and the trailing comma is trimmed
            // below, so one user gives just the address.
            string listTo = "";
            sTo.Add(user.Email);
            listTo = user.Email + ",";

            // A failure while reading settings, converting mailPort or sending is logged and
            // reported, and the success popup is skipped.
            try
            {
                var settings = repoMail.GetActive();
                MailSettingsclass mailSettingsclass = new MailSettingsclass()
                {
                    Host = settings.mailServer,
                    Port = Convert.ToInt32(settings.mailPort),
                    DisplayName = settings.DisplayName,
                    Mail = settings.mailFrom,
                    Username = settings.mailUsername,
                    Password = settings.mailPassword,
                    SSL = settings.protocol
                };

                MailRequest request = new MailRequest
                {
                    ToEmail = listTo.TrimEnd(','),
                    Subject = subject,
                    Body = body
                };
                // The web-service path takes the request object and the direct path takes the
                // recipient list, both with the same settings.
                if (settings.IsMailValidated)
                {
                    if (settings.useWebService)
                    {
                        MailService.SendEmail(request, mailSettingsclass);
                    }

                    else
                    {
                        EMail.Send(sTo, subject, body, mailSettingsclass);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                ShowPopup(ProjectManagementUI.Error_EmailHasNotBeenSent, true);
                return;
            }

            ShowPopup(ProjectManagementUI.UI_EmailWithPasswordSent, false);
        }
     }
}
