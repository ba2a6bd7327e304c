/*
 * Titles the master page with the project named by the pId query value, shown as its HTML-encoded
 * number and name.
 */
using Repository;
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GUI
{
    public partial class ExpenseMaster : System.Web.UI.MasterPage
    {
       private ProjectRepository repo = new ProjectRepository();      
        private   ProjectManagement.Model.EntityDataModel.Project projekat = new ProjectManagement.Model.EntityDataModel.Project();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["pId"]))
            {                
                projekat = repo.GetById(long.Parse(Request.QueryString["pId"]));
                // An unknown id leaves the title as set in markup. For project 12 named Roads, the
                // label reads "12 - Roads".
                if (projekat != null)
                {
                    lblTitle.Text = HttpUtility.HtmlEncode(projekat.ProjectNumber.ToString() + " - " + projekat.Name);
                }
            }
        }
    }
}
