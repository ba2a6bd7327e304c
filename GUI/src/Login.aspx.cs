/*
 * Runs the login page. Each load asks the licence validator for a status, copies its parts into
 * hidden fields and a label, handles logout query values and hides the domain picker. On submit,
 * lgnUser_Authenticate reads the status that Page_Load left in hdnField1. Only "DEMO" or an empty
 * status may proceed. Next, the active user and project counts are checked against the licence
 * limits, and then the credentials are checked through the repository. A successful login stores
 * the user and the role permissions in session, where other pages read them.
 */
using LicenceValidator;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities;
using Utilities.IO;

namespace GUI
{
    public partial class Login : GUI.Shared.BasePage
    {
        /// <summary>
        /// Used by checklicencenumbers and lgnUser_Authenticate; Page_Load replaces these instances
        /// on every load.
        /// </summary>
        UserRepository repo = new UserRepository();
        ProjectRepository repop = new ProjectRepository();
        private DomainRepository domainrepo = new DomainRepository();



        bool adIntegration;


        protected void Page_PreRender(object sender, EventArgs e)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                //load application path
                String appPath = HttpRuntime.AppDomainAppPath;

                LicenceValidatordll myobj = new LicenceValidatordll();
                String[] prov = new String[1];
                String[] prov_tr = new String[4];

                CultureInfo culture = CultureInfo.CurrentCulture;

                // When the first element is not null, it is a '='-separated status whose part 0 is
                // the code; parts 2 and 3 go to hdnField3 and hdnField4. Example: "DEMO=a=b=c"
                // makes the label show the localized DEMO text followed by "c". A recognised code
                // with fewer than four parts throws IndexOutOfRangeException; the outer catch logs
                // it and the rest of the try block, including logout handling, is skipped.
                prov = myobj.Validatelicence(appPath, culture);
                Label1.Text = "";
                // Writes a trace entry through the exception logger; nothing is thrown.
                Logger.LogException(new Exception("Redirekcija " + prov + " -" + appPath));

                if (prov[0] != null)
                {
                    prov_tr = prov[0].ToString().Split(new char[] { '=' });
                    // DEMO and DEMO_EXP show the localized text plus part 3; the two licence-error
                    // codes show only the localized text.
                    if (prov_tr[0] == "DEMO")
                    {
                        hdnField1.Value = prov_tr[0].ToString();
                        hdnField2.Value = this.GetLexicalItem(prov_tr[0].ToString());
                        hdnField3.Value = prov_tr[2].ToString();
                        hdnField4.Value = prov_tr[3].ToString();
                        Label1.Text = hdnField2.Value + " " + hdnField4.Value;
                    }
                    if (prov_tr[0] == "DEMO_EXP")
                    {
                        hdnField1.Value = prov_tr[0].ToString();
                        hdnField2.Value = this.GetLexicalItem(prov_tr[0].ToString());
                        hdnField3.Value = prov_tr[2].ToString();
                        hdnField4.Value = prov_tr[3].ToString();
                        Label1.Text = hdnField2.Value + " " + hdnField4.Value;

                    }
                    if (prov_tr[0] == "NO_VALID_LICENCE")
                    {
                        hdnField1.Value = prov_tr[0].ToString();
                        hdnField2.Value = this.GetLexicalItem(prov_tr[0].ToString());
                        hdnField3.Value = prov_tr[2].ToString();
                        hdnField4.Value = prov_tr[3].ToString();
                        Label1.Text = hdnField2.Value;

                    }

                    if (prov_tr[0] == "NO_LICENCE")
                    {
                        hdnField1.Value = prov_tr[0].ToString();
                        hdnField2.Value = this.GetLexicalItem(prov_tr[0].ToString());
                        hdnField3.Value = prov_tr[2].ToString();
                        hdnField4.Value = prov_tr[3].ToString();
                        Label1.Text = hdnField2.Value;

                    }
                    // An empty code clears every field. An unrecognised code leaves the hidden
                    // fields with the values they already had.
                    if (prov_tr[0] == "")
                    {
                        hdnField1.Value = "";
                        hdnField2.Value = "";
                        hdnField3.Value = "";
                        hdnField4.Value = "";
                        Label1.Text = "";

                    }
                    // Logout drops all session data and the forms-auth ticket. When "clear" is
                    // also present, the page redirects to a fresh login page so the next request
                    // starts a new session.
                    if (Request.QueryString["logout"] != null)
                    {
                        Session["CurrentUser"] = null;
                        Session["Permisions"] = null;
                        Session.RemoveAll();
                        Session.Abandon();
                        FormsAuthentication.SignOut();
                        if (Request.QueryString["clear"] != null)
                        {
                            Response.Redirect("~/Login.aspx", false);
                            Context.ApplicationInstance.CompleteRequest();
                        }
                    }
                }
                else
                {
                    if (Request.QueryString["logout"] != null)
                    {
                        Session["CurrentUser"] = null;
                        Session["Permisions"] = null;
                        Session.RemoveAll();
                        Session.Abandon();
                        FormsAuthentication.SignOut();
                        if (Request.QueryString["clear"] != null)
                        {
                            Response.Redirect("~/Login.aspx", false);
                            Context.ApplicationInstance.CompleteRequest();
                        }
                    }
                }

                try
                {

                    // If construction fails, the failure is logged and the previous repository
                    // instances stay in place.
                    repo = new UserRepository();
                    repop = new ProjectRepository();



                }
                catch (Exception ex)
                {

                    Logger.LogException(ex);
                }


            }
            catch (Exception exception)
            {

                Logger.LogException(exception);
            }


            adIntegration = false;

            // The picker sits inside the Login control's template, so FindControl is needed to
            // reach it; the else branch would fill it through SetDataSource.
            if (!adIntegration)
            {
                lgnUser.FindControl("myDomen").Visible = false;
            }
            else
            {
                lgnUser.FindControl("myDomen").Visible = true;
                SetDataSource();
            }

        }
        /// <summary>
        /// Adds one item to the nested "ddlDomen" combo for each active domain, using the domain
        /// name as both text and value. Items are appended, so a second call would list every
        /// domain twice.
        /// </summary>
        public void SetDataSource()
        {
            List<Addomain> ds = new List<Addomain>();
            ds = domainrepo.GetAllActive();
            RadComboBox OurObject = (RadComboBox)lgnUser.FindControl("myDomen").FindControl("ddlDomen");

            foreach (Addomain Dom in ds)
            {
                RadComboBoxItem t = new RadComboBoxItem();
                t.Text = Dom.DName;
                t.Value = Dom.DName;
                OurObject.Items.Add(t);
                t.DataBind();
            }
        }

        /// <summary>
        /// Raised by the Login control on submit. e.Authenticated tells the control whether to
        /// redirect or show its failure text.
        /// </summary>
        protected void lgnUser_Authenticate(object sender, AuthenticateEventArgs e)
        {


            Logger.LogException(new Exception("Autentifikacija"));
            // Fixed at false, so credentials always go through the repository check below.
            Boolean adValidation = false;


            if (hdnField1.Value == "DEMO" || hdnField1.Value == "")
            {

                string username = lgnUser.UserName;
                string pass = lgnUser.Password;

                if (checklicencenumbers())
                {

                    if (!adValidation)
                    {
                        User loginUser = repo.GetForAuthentication(username, pass);
                        // GetForAuthentication returns null for bad credentials, which leaves
                        // Authenticated false.
                        e.Authenticated = loginUser != null;
                        if (e.Authenticated)
                        {
                            // A user without a project role gets the general role copied into
                            // RoleIdProject, so later reads of it find a value.
                            if (loginUser.RoleIdProject == null)
                            {
                                loginUser.RoleIdProject = loginUser.RoleId;
                            }

                            Session["CurrentUser"] = loginUser;
                            // Permissions come from RoleId, not from the project role.
                            Session["Permisions"] = new RolePermissionRepository().GetRolePermissions(loginUser.RoleId);
                            // Issues a non-persistent forms-auth cookie and redirects to the
                            // ReturnUrl or the default page.
                            FormsAuthentication.RedirectFromLoginPage(loginUser.UserName, false);

                        }
                    }
                }
                else
                {
                    ShowPopup(GetLexicalItem("Error_LimitExceeded"), false);
                    Uri url = Request.Url;
                    // The localized message travels in the "err" query value to LicenceError.aspx
                    // at the site root, built from the request's scheme and host.
                    Response.Redirect(url.Scheme + "://" + url.Authority + "/LicenceError.aspx?err=" + this.GetLexicalItem("Error_LimitExceeded"));

                    Context.ApplicationInstance.CompleteRequest();
                    return;
                }
                
            }
            else
            {
                // Reached for every status other than DEMO or empty, for example DEMO_EXP or
                // NO_LICENCE.
                ShowPopup(GetLexicalItem("Error_Licence"), false);
                Uri url = Request.Url;
                Response.Redirect(url.Scheme + "://" + url.Authority + "/LicenceError.aspx?err=" + this.GetLexicalItem("Error_Licence"));
                Context.ApplicationInstance.CompleteRequest();
            }
        }


        /// <summary>
        /// A limit of 0 means no limit. Users pass while limit1 is at least the active count minus
        /// one, and projects pass while limit2 is at least the active count; both must pass.
        /// Example: with limit1 = 5, six active users pass (5 &lt; 5 is false) but seven fail. With
        /// limit2 = 3, three projects pass and four fail.
        /// </summary>
        public Boolean checklicencenumbers()
        {
            Boolean all_ok = false;
            Boolean user_ok = false;
            Boolean project_ok = false;
            int pr1;
            int pr2;
            int limit1;
            int limit2;

            //load application path
            String appPath = HttpRuntime.AppDomainAppPath;
            LicenceValidatordll myobj = new LicenceValidatordll();

            limit1 = myobj.NumberOfUsers(appPath);
            limit2 = myobj.NumberOfProjects(appPath);



            pr1 = repo.GetAllActive().Count;
            pr2 = repop.GetAllActive().Count;

            if (limit1 != 0)
            {
                if (limit1 < pr1-1)
                {
                    user_ok = false;
                }
                else
                {
                    user_ok = true;
                }
            }
            else
            {
                user_ok = true;
            }

            if (limit2 != 0)
            {
                if (limit2 < pr2)
                {
                    project_ok = false;
                }
                else
                {
                    project_ok = true;
                }
            }
            else
            {
                project_ok = true;
            }

            if (user_ok && project_ok)
            {
                all_ok = true;
            }
            else
            {
                all_ok = false;
            }

            return all_ok;
        }

        /// <summary>
        /// The exception is not caught here, so it reaches Global.Application_Error and is logged
        /// by ELMAH.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            throw (new Exception("ELMAH GLOBAL TEST"));
        }


    }
}
