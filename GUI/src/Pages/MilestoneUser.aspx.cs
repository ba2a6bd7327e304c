/*
 * Lists the users assigned to one milestone and lets permitted users add or remove them. Page_Load
 * reads the "pid" and "mid" query values, stores the project and milestone in Session, and checks
 * the milestone's project, project membership and archive state, redirecting to the error page on
 * failure. ManagePermissions then sets the add button and delete column from the caller's role
 * permissions. The grid reloads its users from the milestone on each NeedDataSource. The add and
 * delete handlers change the assignments, save a Message and MessageUser for the affected user,
 * may email that user, and rebind the grid.
 */
using GUI.Helpers;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Utilities.Config;
using Utilities.IO;
using Utilities.Net;
using ProjectManagement.Model.Constants;
using EntityDataModel = ProjectManagement.Model.EntityDataModel.ProjectManagementEntities;

namespace GUI.Pages
{
	public partial class MilestoneUser : GUI.Shared.BasePage
	{
		ProjectRepository repopr = new ProjectRepository();
		private ProjectManagementEntities entities = new EntityDataModel();
		/// <summary>
		/// Each handler reloads the milestone through this repository by the "mid" query value, so
		/// every request that reaches them must carry "mid".
		/// </summary>
		private MilestoneRepository repo = new MilestoneRepository();
		private UserRepository userRepo = new UserRepository();
		private MailSettingsRepository repoMail = new MailSettingsRepository();
		private Project project = new Project();
		private Milestone milestone = new Milestone();

		protected void Page_Load(object sender, EventArgs e)
		{
			// The membership checks run only when both ids are present; otherwise only the archive
			// check below applies.
			if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && !string.IsNullOrEmpty(Request.QueryString["mid"]))
			{
				Session["CurrentProject"] = repopr.GetById(Int64.Parse(Request.QueryString["pid"]));


				Session["CurrentMilestone"] = repo.GetById(Int64.Parse(Request.QueryString["mid"]));
				var requestedMilestone = Session["CurrentMilestone"] as Milestone;
				// Rejects a milestone whose ProjectId differs from the requested project, so one
				// project's pid cannot be used to open another project's milestone.
				if (requestedMilestone != null && currentProject != null && requestedMilestone.ProjectId != currentProject.Id)
				{
					RedirectToErrorPage(Resources.ProjectManagementUI.error_invalid_permission);
				}
				if (currentProject.Id > 0)
				{
					var userbelong = repopr.GetUserBelongsProjectById(LoggedUser.Id, currentProject.Id);
					// A non-member of a private project gets the private-project error; a
					// non-member of a public project is refused only when their global role is
					// TeamMember, and other roles pass.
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



			// Archived or deactivated projects are unavailable; the condition is logged as an
			// exception before the redirect.
			if (currentProject == null || currentProject.IsArchived == true || currentProject.DeactivationDate != null)
			{
				Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
				RedirectToErrorPage(Resources.ProjectManagementUI.Error_ProjectMustBeSelected);
			}
			// On the first load "mid" is required; without it the user gets the not-authorized
			// error.
			if (!IsPostBack)
			{
				if (!string.IsNullOrEmpty(Request.QueryString["mid"]))
				{
					milestone = repo.GetById(Int64.Parse(Request.QueryString["mid"]));
				}
				else
				{
					Utilities.IO.Logger.LogException(new Exception(Resources.ProjectManagementUI.error_project_pages_unavailable));
					RedirectToErrorPage(Resources.ProjectManagementUI.Error_NotAuthorizedForThisChange);
				}
			}

			// Runs on postbacks too, so the button and delete column visibility are set on every
			// request.
			ManagePermissions();
		}


		protected void grdProjectUsers_OnItemCommand(object source, GridCommandEventArgs e)
		{
			// Only data rows carry a user key, so header and other items are ignored.
			if (e.Item is GridDataItem)
			{
				var dataItem = e.Item as GridDataItem;
				// The grid is bound to User objects in grdProjectUsers_OnNeedDataSource, so the
				// "Id" key is the user's id.
				var UserId = (long)dataItem.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"];

				if (e.CommandName == "Delete")
				{
					try
					{
						// The removal is saved first, then the milestone is reloaded to read its
						// name for the notification title and body.
						repo.DeleteMilestoneUser(UserId, Int64.Parse(Request.QueryString["mid"]));
						repo.Save();

						var milestones = repo.GetById(Int64.Parse(Request.QueryString["mid"]));

						Message message = new Message();

						message.ProjectId = currentProject.Id;
						message.Url = getVirtualPath() + "/Pages/Project.aspx?pid=" + currentProject.Id.ToString();
						message.Type = (int)EnumMessageTypes.Activity;
						message.Title = currentProject.Name + " - " + milestones.Name;
						message.MessagePriority = (int)Enums.MessagePriority.Medium;
						// The logged-in user's name and the milestone name are HTML-encoded
						// because they are placed in a body that contains markup.
						message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.ProjectManagementUI.Milestone_RemovedYouFromActivity + HttpUtility.HtmlEncode(milestones.Name) + "</b>";
						string svak_posalji_na = message.Body;
						string svak_posalji_na1 = message.Title;
						List<string> sviMailovi = new List<string>();
						string Mailovi = "";

						GenericRepository<Message> MessageRepository = new GenericRepository<Message>(LoggedUser);
						// The Message is saved before the MessageUser is built, because the
						// MessageUser reads message.Id.
						MessageRepository.Save(message);
						var messageUser = new MessageUser
						{
							IsRead = false,
							MessageId = message.Id,
							UserId = UserId
						};
						var mesgRepository = new GenericRepository<MessageUser>(LoggedUser);
						mesgRepository.Save(messageUser);

						// The recipient lists hold at most this one user; if the user is not
						// found, both stay empty.
						User user = userRepo.GetById(UserId);
						if (user != null)
						{
							sviMailovi.Add(user.Email);
							Mailovi = user.Email + ",";
						}

						// Mail errors are caught and logged here, so the saved removal and
						// notification stay in place.
						try
						{
							var activeSetting = repoMail.GetActive();
							var ss = new MailSettingsclass
							{
								Host = activeSetting.mailServer,
								Port = Convert.ToInt32(activeSetting.mailPort),
								DisplayName = activeSetting.DisplayName,
								Mail = activeSetting.mailFrom,
								Username = activeSetting.mailUsername,
								Password = activeSetting.mailPassword,
								SSL = activeSetting.protocol
							};

							var mr = new MailRequest
							{
								ToEmail = Mailovi.TrimEnd(','),
								Subject = svak_posalji_na1,
								Body = svak_posalji_na
							};
							// Mail is sent only when the active setting is validated;
							// useWebService chooses MailService with the MailRequest, otherwise
							// EMail.Send with the address list.
							if (activeSetting.IsMailValidated == true)
							{
								if (activeSetting.useWebService)
								{
									Utilities.Net.MailService.SendEmail(mr, ss);
								}
								else { Utilities.Net.EMail.Send(sviMailovi, svak_posalji_na1, svak_posalji_na, ss); }
							}
						}
						catch (Exception ex)
						{
							Utilities.IO.Logger.LogException(ex);
						}



					}
					catch (Exception ex)
					{
						Utilities.IO.Logger.LogException(ex);
					}
					// Rebinds even after a logged failure, so the grid shows the current stored
					// assignments.
					grdProjectUsers.Rebind();
				}

			}
		}
		protected void grdProjectUsers_OnNeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{

			// Overwrites the milestone field on every rebind; a missing milestone yields an empty
			// list and an empty grid.
			milestone = repo.GetById(Int64.Parse(Request.QueryString["mid"]));

			List<User> users = new List<User>();
			if (milestone != null && milestone.MilestoneUsers != null)
			{

				foreach (var milestoneUser in milestone.MilestoneUsers.ToList())
				{
					users.Add(milestoneUser.User);
				}
			}
			if (users != null)
			{
				grdProjectUsers.DataSource = users;
			}
		}

		protected void btnAddUser_onserverclick(object source, EventArgs e)
		{
			// Nothing to add when the autocomplete box has no entries.
			if (radAddUserAutocomplete.Entries == null || radAddUserAutocomplete.Entries.Count == 0)
				return;

			var milestone = repo.GetById(Int64.Parse(Request.QueryString["mid"]));
			try
			{
				foreach (AutoCompleteBoxEntry entry in radAddUserAutocomplete.Entries)
				{
					bool exists = false;
					// Compares the entry's string value with each assigned UserId, so a user who
					// is already assigned is skipped without a message.
					foreach (ProjectManagement.Model.EntityDataModel.MilestoneUser ms in milestone.MilestoneUsers.ToList<ProjectManagement.Model.EntityDataModel.MilestoneUser>())
					{
						if (entry.Value == ms.UserId.ToString())
						{
							exists = true;
						}
					}

					if (!exists)
					{
						ProjectManagement.Model.EntityDataModel.MilestoneUser msUser = new ProjectManagement.Model.EntityDataModel.MilestoneUser();
						// long.Parse throws on a non-numeric entry value; the outer catch then
						// ends the loop, and entries after it are not processed.
						msUser.UserId = long.Parse(entry.Value);
						msUser.MilestoneId = milestone.Id;
						repo.AddMilestoneUser(msUser);
						// Saved per entry, so users added before a failing entry remain assigned.
						repo.Save();

						Message message = new Message();
						message.ProjectId = currentProject.Id;
						// Unlike the removal notice, this link opens the milestone page itself.
						message.Url = getVirtualPath() + "/Pages/Milestone.aspx?mid=" + milestone.Id.ToString();
						message.Type = (int)EnumMessageTypes.Activity;
						message.Title = milestone.Name;
						message.Body = HttpUtility.HtmlEncode(LoggedUser.Name) + " " + Resources.ProjectManagementUI.Milestone_AddYouOnActivity + HttpUtility.HtmlEncode(milestone.Name) + "</b>";
						message.MessagePriority = (int)Enums.MessagePriority.Medium;
						string svak_posalji_na = message.Body;
						string svak_posalji_na1 = message.Title;
						List<string> sviMailovi = new List<string>();
						string Mailovi = "";


						GenericRepository<Message> MessageRepository = new GenericRepository<Message>(LoggedUser);
						MessageRepository.Save(message);
						var messageUser = new MessageUser
						{
							IsRead = false,
							MessageId = message.Id,
							UserId = msUser.UserId
						};
						var mesgRepository = new GenericRepository<MessageUser>(LoggedUser);
						mesgRepository.Save(messageUser);

						User user = userRepo.GetById(msUser.UserId);
						if (user != null)
						{
							sviMailovi.Add(user.Email);
							Mailovi = user.Email + ",";
						}

						try
						{
							var activeSetting = repoMail.GetActive();
							var ss = new MailSettingsclass
							{
								Host = activeSetting.mailServer,
								Port = Convert.ToInt32(activeSetting.mailPort),
								DisplayName = activeSetting.DisplayName,
								Mail = activeSetting.mailFrom,
								Username = activeSetting.mailUsername,
								Password = activeSetting.mailPassword,
								SSL = activeSetting.protocol
							};

							var mr = new MailRequest
							{
								ToEmail = Mailovi.TrimEnd(','),
								Subject = svak_posalji_na1,
								Body = svak_posalji_na
							};
							if (activeSetting.IsMailValidated == true)
							{
								if (activeSetting.useWebService)
								{
									Utilities.Net.MailService.SendEmail(mr, ss);
								}
								else { Utilities.Net.EMail.Send(sviMailovi, svak_posalji_na1, svak_posalji_na, ss); }
							}
						}
						catch (Exception ex)
						{
							// Only the mail step is covered here; a failure saving the assignment
							// or message falls to the outer catch.
							Utilities.IO.Logger.LogException(ex);
						}
					}

				}

			}
			catch (Exception ex)
			{
				Utilities.IO.Logger.LogException(ex);
			}

			grdProjectUsers.Rebind();

		}

		/// <summary>
		/// Chooses one role id and applies its permissions to the page controls.
		/// </summary>
		private void ManagePermissions()
		{
			long currentRoleId = 0;

			// SingleOrDefault throws if the user has more than one UserProjects row for this
			// project.
			var userProject = entities.UserProjects.Where(p => p.UserId == LoggedUser.Id && p.ProjectId == currentProject.Id).SingleOrDefault();
			var projectOwner = entities.Projects.Where(pr => pr.Id == currentProject.Id).SingleOrDefault();
			List<Permission> currentPermissions = new List<Permission>();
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
			// The two permission constants are passed to UserHasPermissions as one comma-separated
			// string.
			btnAddUser.Visible = GUI.Helpers.GuiHelpers.UserHasPermissions(currentPermissions, PermissionConstants.MilestoneEdit + "," + PermissionConstants.ProjectEditAll);
			GUI.Helpers.GuiHelpers.SetGridColumnState(grdProjectUsers.MasterTableView.GetColumn("DeleteColumn") as GridButtonColumn, currentPermissions, PermissionConstants.MilestoneEdit + "," + PermissionConstants.ProjectEditAll);
			// Checks view access after the edit controls are configured, using the same permission
			// list.
			CheckPagePermission(currentPermissions, PermissionConstants.MilestoneView + "," + PermissionConstants.ProjectViewAll);

		}
	}
}
