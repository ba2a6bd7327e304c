/*
 * Shows one risk's notes and adds or deletes them. Page_Load loads the risk from the riskId query
 * value and turns away a missing or deactivated risk; it then checks view permission and enables
 * saving only for editors. RefreshData fills the files field before binding the repeater, whose
 * rows call Files to build each note's links from that field. BtnSaveClick stores the note, then
 * writes each upload into the configured risk documents folder with a row pointing at the note,
 * and rebinds. DeleteUpdate is a static page method that removes a note only for its author.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI.WebControls;
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;
using Utilities.Config;

namespace GUI.Pages
{
    /// <summary>
    /// Notes tab of a risk (?pid&amp;riskId), named by RiskNavigation: the risk's notes, newest first, with their files
    /// (RiskRepository.GetUpdatesById, GetUpdateDocumentsById); a note is added with its files and removed with them
    /// (RiskRepository.DeleteRiskUpdate).
    /// </summary>
    public partial class RiskUpdates : BasePage
    {
        protected GUI.Controls.RiskNavigation RiskNavigation;
        protected TextBox txtUpdate;
        protected RadAsyncUpload radAsyncUpload;
        protected Button btnSave;
        protected Repeater rptUpdates;
        private readonly RiskRepository repo = new RiskRepository();
        /// <summary>
        /// Loaded by RefreshData in the same request that binds the repeater; Files reads it and
        /// does not load it itself.
        /// </summary>
        private List<RiskDocumentNote> files;
        private string folderVirtualPath;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or unparsable riskId is looked up as 0 through GetValueOrDefault.
            currentRisk = repo.GetById(GuiHelpers.ParseToLong(Request.QueryString["riskId"]).GetValueOrDefault());
            if (currentRisk == null || currentRisk.DeactivationDate != null)
            {
                RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProccesDeactivated + "&deacproc=1");
                return;
            }
            // Set on every request, post-backs included, because both BtnSaveClick and Files build
            // paths from it.
            folderVirtualPath = getVirtualPath() + ConfigurationReader.Get("RiskDocumentsPath");
            CheckPagePermission(Permissions, PermissionConstants.ProjectRiskView + "," + PermissionConstants.ProjectViewAll);
            // A viewer without the edit permission still sees the notes but cannot save one.
            btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.ProjectRiskEdit);
            if (!IsPostBack)
            {
                RefreshData();
            }
        }

        protected void BtnSaveClick(object source, EventArgs e)
        {
            var update = new RiskUpdate { RiskId = currentRisk.Id, RiskUpdate1 = txtUpdate.Text, CreatedBy = LoggedUser.Id, DateCreated = DateTime.Now };
            // The note is saved before its files so that each file row can carry update.Id.
            new GenericRepository<RiskUpdate>(LoggedUser).Save(update);
            // CreateDirectory does nothing when the folder already exists, so the first upload
            // creates it.
            Directory.CreateDirectory(Server.MapPath(folderVirtualPath));
            foreach (UploadedFile file in radAsyncUpload.UploadedFiles)
            {
                // The random prefix keeps two uploads with the same name apart. For example, "site
                // plan.pdf" is stored as the prefix plus "site_plan.pdf", while DocumentName keeps
                // the uploaded name for display.
                string fileName = Utilities.Text.String.Random(null, 10) + file.GetName().Replace(" ", "_");
                file.SaveAs(Server.MapPath(folderVirtualPath) + "/" + fileName);
                new GenericRepository<RiskDocumentNote>(LoggedUser).Save(new RiskDocumentNote { RiskUpdateId = update.Id, FileName = fileName, DocumentName = file.FileName, DateCreated = DateTime.Now, CreatedBy = LoggedUser.Id });
            }
            txtUpdate.Text = string.Empty;
            RefreshData();
            ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess);
        }

        /// <summary>Links to the files of one note.</summary>
        protected string Files(long updateId)
        {
            // The stored name is URL-path-encoded and the display name HTML-encoded; each link is
            // followed by a space, and a note without files yields an empty string.
            return string.Concat(files.Where(f => f.RiskUpdateId == updateId).Select(f => "<a href='" + folderVirtualPath + HttpUtility.UrlPathEncode(f.FileName) + "' target='_blank'>" + HttpUtility.HtmlEncode(f.DocumentName) + "</a> "));
        }

        private void RefreshData()
        {
            // This must come before DataBind, because binding calls Files for each row and Files
            // reads this list.
            files = repo.GetUpdateDocumentsById(currentRisk.Id);
            rptUpdates.DataSource = repo.GetUpdatesById(currentRisk.Id);
            rptUpdates.DataBind();
        }

        [WebMethod(EnableSession = true)]
        public static AjaxInfo DeleteUpdate(string updateId)
        {
            long? id = GuiHelpers.ParseToLong(updateId);
            // An unparsable id gives null here, so the call is refused the same way as an unknown
            // note.
            RiskUpdate update = id.HasValue ? new GenericRepository<RiskUpdate>().GetById(id.Value) : null;
            if (update == null || !IsSessionUserAuthor(update.CreatedBy))
            {
                return new AjaxInfo { Passed = false, Message = "Not Saved" };
            }
            RiskRepository.DeleteRiskUpdate(id.Value);
            return new AjaxInfo { Passed = true, Message = "Saved" };
        }
    }
}
