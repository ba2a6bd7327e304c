/*
 * Shows the HTML-encoded name of the alteration whose id is in the alterationId query value as the
 * master page's title.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public partial class AlterationMaster : System.Web.UI.MasterPage
    {
       private AlterationRepository repo = new AlterationRepository();      
        private  ProjectManagement.Model.EntityDataModel.Alteration alter = new ProjectManagement.Model.EntityDataModel.Alteration();
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!string.IsNullOrEmpty(Request.QueryString["alterationId"]))
            {                
                // Without alterationId the label keeps its markup text, and an unknown id empties
                // it.
                alter = repo.GetById(long.Parse(Request.QueryString["alterationId"]));
                lblTitle.Text = alter != null ? HttpUtility.HtmlEncode(alter.Name) : "";
            }            
        }
    }
}
