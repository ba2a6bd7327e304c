/*
 * A master page for risk pages that sets its title label from the risk named by the riskId query
 * value. The name is HTML-encoded, and the title is empty when no risk is found.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Repository;
using ProjectManagement.Model.EntityDataModel;

namespace GUI
{
    public class RiskMaster : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder TitlePlaceHolder;
        protected Literal Literal1;
        protected Label lblTitle;
        protected HtmlButton btnBack;
        protected Literal Literal2;
        protected ContentPlaceHolder InfoPlaceHolder;
        protected Literal Literal3;
        protected Literal ltrCreatedDate;
        protected Literal Literal4;
        protected Literal ltrUser;
        protected Literal Literal5;
        protected Literal ltrNumberOfUsers;
        protected HtmlGenericControl divArchive;
        protected Literal Literal6;
        protected ContentPlaceHolder LeftNavigationPlaceHolder;
        protected ContentPlaceHolder FormPlaceHolder;
        protected ContentPlaceHolder ScriptPlacerholder;

        RiskRepository repo = new RiskRepository();
        ProjectManagement.Model.EntityDataModel.Risk ris = new ProjectManagement.Model.EntityDataModel.Risk();


        protected void Page_Load(object sender, EventArgs e)
        {

            // The title is set only when riskId is present; otherwise it keeps its markup text.
            if (!string.IsNullOrEmpty(this.Request.QueryString["riskId"]))
            {
                // long.Parse throws on a non-numeric riskId, and nothing here catches it.
                ris = repo.GetById(long.Parse(this.Request.QueryString["riskId"]));
                lblTitle.Text = ris != null ? HttpUtility.HtmlEncode(ris.Name) : "";
            }
        }
    }
}
