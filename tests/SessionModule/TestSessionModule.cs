using System;
using System.Configuration;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using ProjectManagement.Model.EntityDataModel;
using Repository;

namespace Tests.SessionModule
{
    /// <summary>
    /// Test-only: registered only in the test copy of the site's Web.config. Begins behind the licence check by
    /// doing what Login.aspx does after a passed check, for the user named by the "TestUser" cookie (or, without
    /// the cookie, the "TestUser" appSetting); an empty name seeds nobody.
    /// </summary>
    public class TestSessionModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.PostAuthenticateRequest += (s, e) =>
            {
                string name = UserName(app.Context);
                if (name != "" && (app.Context.User == null || !app.Context.User.Identity.IsAuthenticated))
                {
                    app.Context.User = new GenericPrincipal(new GenericIdentity(name, "Forms"), new string[0]);
                    FormsAuthentication.SetAuthCookie(name, false);
                }
            };
            app.PostAcquireRequestState += (s, e) =>
            {
                HttpContext context = app.Context;
                string name = UserName(context);
                if (context.Session == null || name == "" || context.Session["CurrentUser"] != null)
                    return;
                User loginUser = new UserRepository().GetForAuthenticationAd(name);
                if (loginUser == null)
                    return;
                if (loginUser.RoleIdProject == null)
                {
                    loginUser.RoleIdProject = loginUser.RoleId;
                }
                context.Session["CurrentUser"] = loginUser;
                context.Session["Permisions"] = new RolePermissionRepository().GetRolePermissions(loginUser.RoleId);
            };
        }

        static string UserName(HttpContext context)
        {
            HttpCookie cookie = context.Request.Cookies["TestUser"];
            return (cookie != null ? cookie.Value : ConfigurationManager.AppSettings["TestUser"]) ?? "";
        }

        public void Dispose()
        {
        }
    }
}
