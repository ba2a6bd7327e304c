/*
 * Sets the master page's title label from the query string. An aid value loads that activity
 * through the repository and shows its HTML-encoded name; with no aid, the localized new-activity
 * text is shown.
 */
namespace GUI
{
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using Resources;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class ActivityMaster : System.Web.UI.MasterPage
    {
        ActivityRepository repo = new ActivityRepository();
        ProjectManagement.Model.EntityDataModel.Activity activity = new ProjectManagement.Model.EntityDataModel.Activity();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["aid"]))
            {
                // A non-numeric aid makes long.Parse throw. An id with no matching activity leaves
                // activity null, which empties the title.
                activity = repo.GetById(long.Parse(Request.QueryString["aid"]));
                lblTitle.Text = activity != null ? HttpUtility.HtmlEncode(activity.Name) : "";

            }
            else
                lblTitle.Text = ProjectManagementUI.UI_NewActivity;
        }
    }
}
