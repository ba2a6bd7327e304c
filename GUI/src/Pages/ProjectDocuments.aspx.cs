/*
 * Lists a project's documents in a grid and lets the user upload new files and remove listed ones.
 * Page_Load takes the project from session and checks the user's access to it. On the first
 * request it makes sure the configured upload folder exists, clears the form and binds the grid.
 * Uploads are written to disk and each one gets a ProjectDocument record. Removal is a two-pass
 * exchange: the first Delete command asks for confirmation, and a second Delete command, sent when
 * the hidden field hdnDeletePitanje holds "Pitao", deactivates the record.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Web.UI;
using Utilities.Config;
using Utilities.IO;
namespace GUI.Pages
{
	using System.Web.UI;
	using ProjectManagement.Model.Constants;
	using EntityDataModel = ProjectManagement.Model.EntityDataModel.ProjectManagementEntities;

	public partial class ProjectDocuments : GUI.Shared.BasePage
	{
		ProjectRepository repo = new ProjectRepository();
		private ProjectManagementEntities entities = new EntityDataModel();
		/// <summary>
		/// Holds the grid row index between registering the client script and showing the
		/// confirmation, and is cleared after a deactivation.
		/// </summary>
		private string Zabrisanje = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			var projToBeDisplayed = Session["CurrentProject"] as Project;
			if (projToBeDisplayed != null)
			{
				currentProject = projToBeDisplayed;
				// The membership check runs only for a project with a positive Id.
				if (currentProject.Id > 0)
				{
					var userbelong = repo.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
					if (!userbelong && currentProject.IsPrivate)
					{
						RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectIsPrivate);
					}
					else if (!userbelong && LoggedUser.RoleId == (int)EnumUserType.TeamMember)
					{
						RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
					}
				}
			}

			if (currentProject == null) { Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable)); RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected); }
			if (!this.Page.IsPostBack)
			{
				if (projToBeDisplayed != null)
				{
					currentProject = projToBeDisplayed;
					// The configured folder is appended to the virtual root and mapped to a
					// physical path, both here and on save.
					string destinationPath = getVirtualPath() + ConfigurationReader.Get("ProjectDocumentsPath");
					if (!Directory.Exists(Server.MapPath(destinationPath)))
					{
						Directory.CreateDirectory(Server.MapPath(destinationPath));
					}
					ResetForm();
				}
				else { RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected); }
			}

			ManagePermissions();
		}

		protected void BtnSaveClick(object source, EventArgs e)
		{
			//Get the folder for upload
			long projectID = ((Project)Session["CurrentProject"]).Id;
			string destinationPath = getVirtualPath() + ConfigurationReader.Get("ProjectDocumentsPath");
			try
			{
				//Iterate the uploaded files array and save each file on the server
				if (docUpload.UploadedFiles != null)
				{
					foreach (UploadedFile file in docUpload.UploadedFiles)
					{
						ProjectDocument projDocument = new ProjectDocument();
						// Each stored name is the value returned by
						// Utilities.Text.String.Random(null, 10) with the original name appended
						// and its spaces replaced by underscores, so "my doc.pdf" ends in
						// "my_doc.pdf". The prefix keeps uploads with the same name apart.
						string fileName = Utilities.Text.String.Random(null, 10) + Path.GetFileName(file.FileName).Replace(" ", "_");
						// The mapped folder and the file name are joined with no separator in
						// between, so the configured path must end with one.
						File.WriteAllBytes(string.Format("{0}{1}", Server.MapPath(destinationPath), fileName), StreamHelper.ReadFully(file.InputStream));
						projDocument.CreatedBy = LoggedUser.Id;
						projDocument.ProjectId = projectID;
						projDocument.Description = txtDescription.Text;
						// FileName stores the name on disk, while DocumentName keeps the name as
						// it was uploaded. Every file in one upload gets the same description.
						projDocument.FileName = fileName;
						projDocument.DocumentName = file.FileName;
						GenericRepository<ProjectDocument> RepoProjectDocument = new GenericRepository<ProjectDocument>(LoggedUser);
						RepoProjectDocument.Save(projDocument);
					}

					ShowPopup(Resources.ProjectManagementUI.Common_SaveSuccess, false);
					ResetForm();
				}
				else
				{
					ShowPopup(Resources.ProjectManagementUI.Error_DocNotSeleted, true);
				}
			}
			catch (Exception ex)
			{
				Utilities.IO.Logger.LogException(ex);
				// Any failure while writing a file or saving a record sends the user to the error
				// page, and documents saved before the failure stay saved.
				RedirectToErrorPage(Resources.ProjectManagementUI.Error_DocUploadFail);
			}
		}


		protected void BtnNewClick(object source, EventArgs e)
		{
			ResetForm();
		}
		void RefreshData()
		{

			var lstDoc = repo.GetDocumentsById(currentProject.Id);
			if (lstDoc != null)
			{
				grdDocuments.DataSource = lstDoc;
				grdDocuments.DataBind();
			}
		}
		private void ResetForm()
		{
			txtDescription.Text = "";

			RefreshData();
		}
		/// <summary>
		/// On the first pass the row index is sent to the client function updateRowId and a
		/// RadConfirm dialog is shown with the callback confirmCallBackFn. On the second pass that
		/// row's document is deactivated.
		/// </summary>
		protected void grdDocuments_ItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e)
		{
			if (e.CommandName == "Delete")
			{
				if (hdnDeletePitanje.Value != "Pitao")
				{
					Zabrisanje = e.Item.ItemIndex.ToString();
					ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
					RadWindowManager1.RadConfirm(Resources.ProjectManagementUI.Common_DeletingConfirm, "confirmCallBackFn", 300, 200, null, Resources.ProjectManagementUI.Common_Deleting);
				}

				else
				{
					if (hdnDeletePitanje.Value == "Pitao")
					{
						if (e.Item is GridDataItem)
						{
							var dataItem = e.Item as GridDataItem;
							// Reads the "Id" data key of the clicked row by its item index.
							var ProjectDocumentID = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];


							repo.DeactivateDocument(ProjectDocumentID);

							Zabrisanje = string.Empty;
							ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript", "updateRowId('" + Zabrisanje + "');", true);
							// Sends "Nece" to updatePitanjeId after the deactivation, so the
							// hidden field no longer holds "Pitao".
							ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "Myscript1", "updatePitanjeId('Nece');", true);

							RefreshData();
						}
					}
				}
			}
		}
		protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{

			var lstDoc = repo.GetDocumentsById(currentProject.Id);
			// An empty list leaves DataSource unset, while RefreshData binds any list that is not
			// null.
			if (lstDoc != null && lstDoc.Count > 0)
			{
				grdDocuments.DataSource = lstDoc;
			}
		}
		private void ManagePermissions()
		{
			long currentRoleId = 0;

			var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
			var projectOwner = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
			List<Permission> currentPermissions = new List<Permission>();
			// Role resolution is the same as on the activities page: membership role first, then
			// the global Admin role, and otherwise role Id 4.
			if (userProject != null)
			{
				currentRoleId = userProject.RoleId;
			}
			else if (LoggedUser.RoleId == (long)ERole.Admin)
			{
				currentRoleId = LoggedUser.RoleId;
			}
			else { currentRoleId = 4; }

			currentPermissions = new RolePermissionRepository().GetRolePermissions(currentRoleId);
			btnSave.Enabled = GUI.Helpers.GuiHelpers.UserHasPermissions(currentPermissions, PermissionConstants.ProjectDocumentsEdit);
			btnNew.Enabled = GUI.Helpers.GuiHelpers.UserHasPermissions(currentPermissions, PermissionConstants.ProjectDocumentsNew);
			// The delete column's state depends on either the ProjectDocumentsDelete or the
			// ProjectEditAll permission, which are passed joined by a comma.
			GUI.Helpers.GuiHelpers.SetGridColumnState(grdDocuments.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, currentPermissions, PermissionConstants.ProjectDocumentsDelete + "," + PermissionConstants.ProjectEditAll);
			CheckPagePermission(currentPermissions, PermissionConstants.ProjectDocumentsView + "," + PermissionConstants.ProjectViewAll);

		}
	}
}
