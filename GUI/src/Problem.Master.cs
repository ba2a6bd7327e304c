using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;

namespace GUI
{
    /// <summary>
    /// Master page for issue pages. When a "problemId" query value is given, the name is
    /// shown as the title.
    /// </summary>
    public class ProblemMaster : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder TitlePlaceHolder;
        protected Literal Literal1;
        protected Label lblTitle;
        protected HtmlButton btnBack;
        protected Literal Literal6;
        protected ContentPlaceHolder InfoPlaceHolder;
        protected Literal Literal2;
        protected Literal ltrCreatedDate;
        protected Literal Literal3;
        protected Literal ltrUser;
        protected Literal Literal4;
        protected Literal ltrNumberOfUsers;
        protected HtmlGenericControl divArchive;
        protected Literal Literal5;
        protected ContentPlaceHolder LeftNavigationPlaceHolder;
        protected ContentPlaceHolder FormPlaceHolder;
        protected ContentPlaceHolder ScriptPlacerholder;

        ProblemRepository repo = new ProblemRepository();
        ProjectManagement.Model.EntityDataModel.Problem probl = new ProjectManagement.Model.EntityDataModel.Problem();


        protected void Page_Load(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(this.Request.QueryString["problemId"]))
            {
                // long.Parse throws on a non-numeric problemId, and nothing here catches it. An id
                // that is not found leaves the title empty.
                probl = repo.GetById(long.Parse(this.Request.QueryString["problemId"]));
                lblTitle.Text = probl != null ? HttpUtility.HtmlEncode(probl.Name) : "";
            }
        }
    }
}
