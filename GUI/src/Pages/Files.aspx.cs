/*
 * Shows the documents stored for the current project in a grid. Page_Load loads the documents and
 * checks access: for a positive project id, a user outside the project is sent to an error page if
 * the project is private or the user is a Guest. The data source is assigned on every load, while
 * the grid's NeedDataSource handler does nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Repository;
using Resources;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using GUI.Helpers;

namespace GUI.Pages
{
	public partial class Files : Shared.BasePage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			List<DocumentObject> documentObjects = DocumentRepository.GetByProject(currentProject.Id.ToString());
			if (currentProject.Id > 0)
			{
				bool userBelongsToProject = new ProjectRepository().GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
				if (!userBelongsToProject && currentProject.IsPrivate)
				{
					RedirectToErrorPage(ProjectManagementUI.Error_ProjectIsPrivate);
				}
				else if (!userBelongsToProject && LoggedUser.RoleId == (long)BrineViaRoles.Guest)
				{
					RedirectToErrorPage(ProjectManagementUI.error_invalid_permission);
				}
			}


			// A null result leaves the grid without a data source rather than binding an empty
			// list.
			if (documentObjects != null)
			{
				grdDocuments.DataSource = documentObjects;
			}
		}

		protected void grdDocuments_ItemCommand(object source, GridCommandEventArgs e)
		{
		}

		protected void grdDocuments_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{


		}
	}
}
