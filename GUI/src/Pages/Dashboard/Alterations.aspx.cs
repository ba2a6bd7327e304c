/*
 * Lists the logged user's alterations for the dashboard in a Telerik grid, filtered by the type
 * query value, and opens an alteration's page when a row is selected. Each grid row wraps an
 * alteration, so keys and filters go through its Alteration property. Page_Load resets the
 * AlterationBackLink session entry on each request. A Select click then stores this list's URL
 * there before redirecting.
 */
using GUI.Helpers;
using Repository;
using System;
using System.Collections;
using System.Linq;
using System.Web.UI;
using Utilities.Text;
using String = System.String;

namespace GUI.Pages.Dashboard
{
    public partial class Alterations : Shared.BasePage
    {
        private AlterationRepository _repo = new AlterationRepository();


        protected void Page_Load(object sender, EventArgs e)
        {
            Session["AlterationBackLink"] = null;
            Session["AlterationBackLink"] = "/Default.aspx";
            if (!Page.IsPostBack && !String.IsNullOrEmpty(Request.QueryString["type"]))
                GuiHelpers.SetPageTitleToDashboardList(pageTitle, Request.QueryString["type"]);
        }

        protected void grdTaskList_OnItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
        {
            Telerik.Web.UI.GridDataItem dataItem = e.Item as Telerik.Web.UI.GridDataItem;
            if (dataItem != null)
            {
                // The key name is the nested path Alteration.Id. The grid's data key names must
                // list it that way, and its value must be a boxed Int64.
                Int64 alterationId = (Int64)((Hashtable)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex])["Alteration.Id"];

                switch (e.CommandName)
                {
                    // Delete commands are caught here and do nothing.
                    case "Delete":
                        break;

                    case "Select":

                        if (!String.IsNullOrEmpty(Request.QueryString["type"]))
                        {
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Pages/Dashboard/Alterations.aspx?type=" + Request.QueryString["type"];
                        }
                        else
                        {
                            // Unlike the problem and risk lists, a missing type sends the back
                            // link to the default page.
                            Session["AlterationBackLink"] = null;
                            Session["AlterationBackLink"] = "/Default.aspx";
                        }


                        Response.Redirect(String.Format(this.getVirtualPath() + "/Pages/ProjectAlteration.aspx?fromDashboard=true&alterationId={0}", alterationId), false);
                        Context.ApplicationInstance.CompleteRequest();

                        break;
                }
            }
        }

   
        protected void grdList_OnNeedDataSource(Object source, Telerik.Web.UI.GridNeedDataSourceEventArgs e)
        {
            if (LoggedUser == null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_UserNotLoggedIn);
                return;
            }

            // With no type or an unknown one, this list is shown unfiltered, closed alterations
            // included.
            var am = _repo.GetAllAlterationsByUserId(LoggedUser.Id); 
            if (!String.IsNullOrEmpty(Request.QueryString["type"]))
            {
                switch (Request.QueryString["type"])
                {
                    case "today":
                        // A row counts as open unless IsClosed is true.
                        am = am.Where(t => t.Alteration.ResolveUntil.HasValue && t.Alteration.ResolveUntil.Value.Date == DateTime.Now.Date && t.Alteration.IsClosed != true && t.Alteration.IsClosed != true).ToList();
                        break;

                    case "soon":
                        // The strict lower bound leaves out deadlines due today; those belong to
                        // the today case.
                        am = am.Where(t => t.Alteration.ResolveUntil.HasValue && t.Alteration.ResolveUntil.Value.Date <= DateTime.Now.AddDays(7).GetFullDay().Date && ((t.Alteration.ResolveUntil.Value.Date) > DateTime.Now.Date) && t.Alteration.IsClosed != true).ToList();
                        break;

                    case "critical":
                        am = am.Where(t => t.Alteration.ResolveUntil.HasValue && t.Alteration.ResolveUntil.Value.Date < DateTime.Now.Date && t.Alteration.IsClosed != true).ToList();
                        break;

                    case "finished":
                        am = am.Where(t => t.Alteration.IsClosed == true).ToList();
                        break;

                    case "all":
                        // The all case lists open alterations sorted ascending by Priority.
                        am = am.Where(t => t.Alteration.IsClosed != true).OrderBy(t=>t.Alteration.Priority).ToList();
                        break;
                }
            }
            grdList.DataSource = am;
        }
    }
}
