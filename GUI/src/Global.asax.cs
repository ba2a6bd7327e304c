/*
 * Handles application and session events. Each request that has session state can set or clear the
 * session's current project from the "pid" query value, which ProjectMaster later reads.
 * Session_Start picks a culture from a per-application language cookie or the configured default,
 * and stores it under "lang". BeginRequest sends bare login-return URLs to the login page.
 * Unhandled errors are reported to ELMAH.
 */
using Elmah;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;
using Utilities.Config;
using Utilities.IO;

namespace GUI
{
    public class Global : HttpApplication
    {


        /// <summary>
        /// Runs once session state is available. A "pid" of "0" clears the current project, any
        /// other non-empty value loads that project by id, and an absent or empty value leaves the
        /// session as it was. Example: ?pid=42 stores project 42 under "CurrentProject".
        /// </summary>
        protected void Application_AcquireRequestState(Object sender, EventArgs e)
        {
            // Requests served without session state have a null Session, so they are skipped here.
            if (Context.Session != null)
            {

                string pId = Context.Request.QueryString["pid"];
                if (!String.IsNullOrEmpty(pId))
                {
                    if (pId != "0")
                    {
                        ProjectRepository projectRepository = new ProjectRepository();
                        // long.Parse throws FormatException for a non-numeric pid; nothing here
                        // catches it, so the exception reaches Application_Error.
                        Session["CurrentProject"] = projectRepository.GetById(long.Parse(pId));
                    }
                    else
                    {
                        Session["CurrentProject"] = null;
                    }
                }
            }

        }
        protected void Session_Start(object sender, EventArgs e)
        {
            // Adding ApplicationId to the cookie name keeps the language choices of separate
            // deployments apart.
            string cookieName = "PMSLanguage" + ConfigurationReader.Get("ApplicationId");
            if (Request.Cookies[cookieName] == null)
            {
                String lang = ConfigurationReader.Get("DefaultCulture");
                Thread.CurrentThread.CurrentCulture = new CultureInfo(lang, false);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang, false);


                HttpCookie lCookie = new HttpCookie(cookieName);
                lCookie.Values.Add("lang", lang);
                lCookie.Expires = DateTime.MaxValue;
                Response.AppendCookie(lCookie);

                Session["lang"] = lang;
            }
            else
            {
                String cookieLang = Request.Cookies[cookieName].Values["lang"];
                try
                {
                    // This only validates the cookie value. An unknown culture name throws
                    // ArgumentException. A cookie without "lang" gives null, which throws
                    // ArgumentNullException; that type derives from ArgumentException, so it is
                    // caught too. Both cases fall back to the configured default culture.
                    new CultureInfo(cookieLang, true);
                }
                catch (ArgumentException)
                {
                    cookieLang = ConfigurationReader.Get("DefaultCulture");
                }
                Session["lang"] = cookieLang;
                Thread.CurrentThread.CurrentCulture = new CultureInfo(Session["lang"].ToString(), true);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Session["lang"].ToString(), true);
            }
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

            try
            {
                String aPath = HttpContext.Current.Request.Url.PathAndQuery;


                // The length guard keeps both Substring start indexes non-negative.
                if (aPath.Length > 14)
                {
                    try
                    {
                        // Example: "/Login.aspx?ReturnUrl=%2f" ends with the 14-character
                        // "?ReturnUrl=%2f". Its last "/" is the leading one, so the split yields
                        // "Login.aspx" and "ReturnUrl=%2f", and the request is redirected. A path
                        // with only AspxAutoDetectCookieSupport in its last query part is not
                        // redirected.
                        if (aPath.Substring(aPath.Length - 14) == "?ReturnUrl=%2f" || aPath.Substring(aPath.Length - 11) == "?ReturnUrl=" || aPath.Contains("AspxAutoDetectCookieSupport"))
                        {
                            try
                            {
                                String[] split = aPath.Substring(aPath.LastIndexOf("/") + 1).Split('?');
                                if (split[split.Length - 1].Contains("ReturnUrl"))
                                {
                                    // Passing false together with CompleteRequest ends the
                                    // pipeline without aborting the thread.
                                    Response.Redirect("~/Login.aspx", false);
                                    Context.ApplicationInstance.CompleteRequest();
                                }
                            }
                            catch (Exception exception)
                            {
                                Logger.LogException(exception);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.LogException(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Server.ClearError is not called, so ASP.NET's normal error handling still runs after
        /// ELMAH logs the error.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            ErrorSignal.FromCurrentContext().Raise(Server.GetLastError());


        }

        protected void Session_End(object sender, EventArgs e)
        {
            // Code that runs when a session ends. 
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer 
            // or SQLServer, the event is not raised.

        }

        protected void Application_End(object sender, EventArgs e)
        {
            //  Code that runs on application shutdown

        }

    }
}
