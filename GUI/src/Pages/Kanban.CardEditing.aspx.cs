/*
 * Handles the Kanban page's editing actions: saving a card's activity, assigning users to it,
 * deleting it and removing a resource. SaveActivityModal parses and checks the submitted values,
 * then creates or updates the activity inside a TransactionScope. In the same scope it stores an
 * in-app Message for the project's users and, for existing activities, may send email. A newly
 * created activity is then placed at the top of its board cell. AddUserActivityModal links new
 * users and notifies each of them. DeleteAktivityModal deletes an activity only when it has no
 * children and the session user has the delete permission. Results return through
 * AjaxData.Message.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Services;
using Utilities.Net;

namespace GUI.Pages
{
	public partial class Kanban : BasePage
	{
		#region AjaxMethods
		/// <summary>
		/// Creates a new activity or updates an existing one from the modal's values. The column
		/// and row names give the board cell for a new card. Checking problems collect in Message
		/// and stop the save. On success Message is Common_SaveSuccess followed by "|" and the
		/// activity id. For example, id 42 gives "…|42".
		/// </summary>
		[WebMethod]
		public static AjaxData SaveActivityModal(ActivityDto activity,string column,string row)
		{
			AjaxData toReturn = new AjaxData();
			ActivityRepository _activityRepository = new ActivityRepository();
			UserRepository _userRepository = new UserRepository();
			ProjectRepository _projectRepository = new ProjectRepository();
			MailSettingsRepository _mailsettingRepository = new MailSettingsRepository();
			KanbanRepository _kanbanRepository = new KanbanRepository();
			// These flags are passed to the MessageHelper body builders and shape the notification
			// text.
			bool hasBeenNotified = false;
			bool closed = false;
			bool warningProgress = false, passed = false, messageFlagForNewActivity = false;
			toReturn.Message = "";
			Activity activityFind = new Activity();
			Project project = new Project();
			long activityId = 0;
			long longprojectId = 0;
			long usId = 0;
			#region Provere i konvertovanja za vrednosti pre snimanja u bazu
			// A project id that does not parse becomes 0. The lookup below then finds no project,
			// and the check reports that a project must be selected.
			if (activity.projectId.ToString() != "")
			{
				try
				{
					longprojectId = Convert.ToInt64(activity.projectId);
				}
				catch
				{
					longprojectId = 0;
				}
			}
			project = _projectRepository.GetById(longprojectId);


			if (activity.actId.ToString() != "")
			{
				try
				{
					activityId = Convert.ToInt64(activity.actId);
				}
				catch
				{
					activityId = 0;
				}
			}
			// hdField carries the "has been notified" flag. The acting user's id is parsed in the
			// same block and becomes usId. That id is used as UpdatedBy and is excluded from the
			// in-app recipients.
			if (activity.hdField != null || activity.hdField != "")
			{
				try
				{
					hasBeenNotified = Convert.ToBoolean(activity.hdField);
				}
				catch
				{
					hasBeenNotified = false;
				}
				if (activity.user.ToString() != "")
				{
					try
					{
						usId = Convert.ToInt64(activity.user);
					}
					catch
					{
						usId = 0;
					}
				}
			}

			User currentUser = _userRepository.GetById(usId);
			DateTime? startDate = null;
			DateTime? endDate = null;
			DateTime? solveDate = null;
			// Dates must be exactly "yyyy-MM-dd" in the invariant culture. Any other text silently
			// becomes null and is replaced by a default further down.
			if (activity.startDate != null && activity.startDate.ToString() != "")
			{
				try
				{
					startDate = DateTime.ParseExact(activity.startDate.ToString(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				}
				catch
				{
					startDate = null;
				}
			}
			else { startDate = (DateTime?)null; }
			if (activity.endDate != null && activity.endDate.ToString() != "")
			{
				try
				{
					endDate = DateTime.ParseExact(activity.endDate.ToString(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				}
				catch
				{
					endDate = null;
				}
			}
			else { endDate = (DateTime?)null; }
			if (activity.cString != null && activity.cString != "")
			{
				try
				{
					solveDate = DateTime.ParseExact(activity.cString, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				}
				catch
				{
					solveDate = (DateTime?)null;
				}
			}
			else { solveDate = null; }
			#endregion
			activityFind = _activityRepository.GetById(activityId);
			#region Provera
			// Each check adds ";" plus a message, so two failures produce ";first;second" in
			// Message.
			if (project != null && project.Id > 0)
			{
				// Comparing two nullable dates gives true only when both have values and the
				// project starts later. A missing activity start passes this check.
				if (project.StartDate > startDate)
				{
					if (project.StartDate.HasValue)
					{
						toReturn.Message += ";" + Resources.ProjectManagementUI.Error_ActivityStartDateLesserThanProjects + project.StartDate.Value.ToShortDateString();
					}
					else
					{
						toReturn.Message += ";" + Resources.ProjectManagementUI.Error_ProjectStartDateMissing;
					}
				}
			}
			else
			{
				toReturn.Message += ";" + Resources.ProjectManagementUI.Error_ProjectMustBeSelected;
			}


			// GetById returning null means a new activity is being created. The flag set here
			// controls the ordinal numbering, the board placement and the notification wording.
			if (activityFind == null)
			{
				activityFind = new Activity();
				activityFind.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				activityFind.UpdatedBy = currentUser.Id;
				messageFlagForNewActivity = true;
				warningProgress = false;
			}
			else

			{
				// Editing an existing activity requires the user to be on it or to hold a
				// permission. The check lives in BusinessLogicHelper.
				if (!BusinessLogicHelper.IsUserOnActivityOrHaveAPermission(activityFind, currentUser))
				{
					toReturn.Message += ";" + Resources.ProjectManagementUI.Error_PermissionForActivityEdit;
				}
				messageFlagForNewActivity = false;

			}

			#endregion

			// Any message gathered so far aborts the call before any field is changed or saved.
			if (toReturn.Message != "")
			{
				toReturn.Passed = false;
				return toReturn;
			}

			activityFind.DateUpdated = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			activityFind.UpdatedBy = currentUser.Id;
			activityFind.Name = activity.name;
			activityFind.ProjectId = project.Id;
			activityFind.Description = activity.description;
			// A missing start defaults to now. A missing end defaults to 30 days from now.
			activityFind.StartDate = startDate ?? DateTime.Now;
			activityFind.EndDate = endDate ?? DateTime.Now.AddDays(30);
			activityFind.SolveDate = solveDate ?? (DateTime?)null;
			activityFind.Price = Convert.ToDecimal(activity.price);
			activityFind.CurrencyId = long.Parse(activity.currency);
			activityFind.WorkingFund = Convert.ToDecimal(activity.workingHours);

			if (Convert.ToBoolean(activity.isMilestone)) //milestone
			{
				activityFind.IsMilestone = true;
				passed = true;
			}
			else
			{
				activityFind.IsMilestone = false;
				passed = false;
			}
			// A milestone is given a zero-length span: its start is moved onto its end date.
			if (passed)
			{
				startDate = activityFind.EndDate;
				activityFind.StartDate = startDate ?? activityFind.EndDate;
			}
			if (activity.progress.ToString() != "")
			{
				#region replace point from progress
				if (activity.progress.ToString().Contains("."))
				{
					activity.progress.ToString().Replace(".", ",");
				}
				else
				{
					activity.progress.ToString().Replace(",", ".");
				}
				#endregion
				// Progress is converted straight to an integer percentage. An empty value stores
				// null instead.
				activityFind.Progress = Convert.ToInt32(activity.progress);
			}
			else
			{
				activityFind.Progress = null;
			}

			if (Convert.ToBoolean(activity.closed))
			{
				activityFind.IsClosed = true;
			}
			else
			{
				activityFind.IsClosed = false;
			}

			// A closed activity always gets a solve date, either the one given or now. A solve
			// date supplied without the closed flag also closes the activity. With neither,
			// SolveDate is cleared.
			if (activityFind.IsClosed == true) activityFind.SolveDate = solveDate ?? DateTime.Now;
			else if (solveDate.HasValue)
			{
				activityFind.SolveDate = solveDate ?? DateTime.Now;
				activityFind.IsClosed = true;
			}
			else
				activityFind.SolveDate = null;

			if (activityFind.SolveDate != null && activityFind.IsClosed)
			{
				closed = true;
			}
			else
			{
				closed = false;
			}

			// The progress warning is set only when the client says a notification was already
			// shown and the activity is neither closed nor given a solve date.
			if (hasBeenNotified)
			{
				if (!(Convert.ToBoolean(activity.closed)) && !(solveDate.HasValue))
				{
					warningProgress = true;
				}
				else
				{
					warningProgress = false;
				}
			}

			// The auto-complete value holds the parent id. An empty value or "0" makes the
			// activity top-level.
			if ((activity.autoValue != null && activity.autoValue != "" && activity.autoValue != "0") && Convert.ToInt32(activity.autoValue) != 0)
			{
				activityFind.ParentId = long.Parse(activity.autoValue);

			}
			else
			{
				activityFind.ParentId = null;
			}
			if (!(String.IsNullOrEmpty(activity.priority.ToString())))
			{
				activityFind.PriorityId = Convert.ToInt64(activity.priority);
			}
			else
				activityFind.PriorityId = null;


			// Closing forces progress to 100, overriding any value set above.
			if (activityFind.IsClosed)
			{
				activityFind.Progress = 100;
			}
			if (activity.estimatedHours.ToString() != "")
			{
				activityFind.EstimatedTimeHours = Convert.ToInt32(activity.estimatedHours);
			}
			else
			{
				activityFind.EstimatedTimeHours = null;
			}

			#region ordinalna numeracija aktivnosti
			// Only new activities get an ordinal number. A top-level one gets the count of
			// top-level activities in the project plus one, and a child gets the next number under
			// its parent. Edits keep their existing ordinal.
			if (messageFlagForNewActivity && activityFind.ParentId == null)
			{
				var activityNumberTopLevel = _activityRepository.GetNumberOfActivitiesOfTheSameLevel(activityFind.ProjectId, true);
				activityFind.OrdinalNumber = Convert.ToInt32(activityNumberTopLevel + 1);
			}
			else if (messageFlagForNewActivity)
			{
				activityFind.OrdinalNumber = Convert.ToInt32(_activityRepository.GetNextOrdinalNumber(activityFind.ParentId ?? 0));
			}
			#endregion

			bool result = false;

			// The activity save and the in-app message records are written inside one scope. They
			// are committed together only if Complete is reached.
			using (TransactionScope scope = new TransactionScope())
			{
				try
				{
					// A new activity is inserted through GenericRepository, which is given the
					// current user. An existing one is committed through _activityRepository, the
					// same instance that loaded activityFind.
					if (activityId == 0)
					{
						var genericRepository = new GenericRepository<Activity>(currentUser);
						result = genericRepository.Save(activityFind);
					}
					else
					{
						_activityRepository.Save();
						result = true;
					}


					// Updates of existing activities post a message that links to Activity.aspx
					// with Notified=true. They can also email the users chosen in notificationDto.
					if (activityId > 0)
					{
						List<User> users = _userRepository.GetAllActiveByProjectId(activityFind.ProjectId);
						var message = new Message();
						message.ProjectId = activityFind.ProjectId;
						message.Type = (int)MessageType.Info;
						message.Title = project.Name + " - " + activityFind.Name;
						message.Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activityFind.Id.ToString() + "&Notified=true";
						message.Comment = activity.notificationDto.message.ToString();
						message.MessagePriority = (int)MessagePriority.Priority;
						var body = MessageHelper.GetActivityDetailedBody(currentUser.Name, message.Url, activityFind.Name, activity.notificationDto.message.ToString(), closed, messageFlagForNewActivity, passed, warningProgress);
						message.Body = body;
						var repository = new GenericRepository<Message>(currentUser);
						repository.Save(message);

						// Every active project user except the acting user (usId) gets an unread
						// MessageUser row for the message.
						foreach (User user in users)
						{
							if (user.Id != usId)
							{
								GenericRepository<MessageUser> repositoryMessageUsers = new GenericRepository<MessageUser>(currentUser);
								repositoryMessageUsers.Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = user.Id });
							}
						}
						// Email goes only to the user ids chosen in notificationDto. Ids whose
						// user is not found are skipped.
						var userids = activity.notificationDto.usersDto.Select(u => u.ToString()).ToArray();
						if (userids != null && userids.Length > 0)
						{
							var messageForSend = new Message
							{
								ProjectId = activityFind.ProjectId,
								Type = (int)MessageType.Info,
								Title = project.Name + " - " + activityFind.Name,
								Comment = activity.notificationDto.message.ToString(),
								MessagePriority = (int)MessagePriority.Priority,
								Body = MessageHelper.GetActivityDetailedBodyMessage(currentUser.Name, message.Url, activityFind.Name, activity.notificationDto.message.ToString(), closed, messageFlagForNewActivity, passed, warningProgress)
							};
							var bodyM = messageForSend.Body;
							var titleM = messageForSend.Title;


							// The addresses are kept both as a list for EMail.Send and as a
							// comma-joined string for MailService. The trailing comma is trimmed
							// when the request is built.
							List<string> usersToSend = new List<string>();
							string stringMail = "";
							for (int i = 0; i < userids.Length; i++)
							{
								if (!string.IsNullOrEmpty(userids[i]))
								{
									var us = int.Parse(userids[i]);
									User userSend = _userRepository.GetById(us);
									if (userSend != null)
									{
										usersToSend.Add(userSend.Email);
										stringMail += userSend.Email + ",";

									}
								}

							}
							// Mail failures are logged and swallowed here. A mail error therefore
							// does not prevent scope.Complete and does not roll back the saved
							// activity.
							try
							{
								if (usersToSend.Count > 0)
								{
									var mailSetting = _mailsettingRepository.GetActive();
									MailSettingsclass mailsettings = new MailSettingsclass
									{
										Host = mailSetting.mailServer,
										Port = Convert.ToInt32(mailSetting.mailPort),
										DisplayName = mailSetting.DisplayName,
										Mail = mailSetting.mailFrom,
										Username = mailSetting.mailUsername,
										Password = mailSetting.mailPassword,
										SSL = mailSetting.protocol
									};
									var mailrequest = new MailRequest
									{
										ToEmail = stringMail.TrimEnd(','),
										Subject = titleM,

										Body = bodyM
									};
									// Mail is sent only when the active settings are marked
									// validated, either through the web service or directly
									// through EMail.Send.
									if (mailSetting.IsMailValidated)
									{
										if (mailSetting.useWebService)
										{
											MailService.SendEmail(mailrequest, mailsettings);
										}
										else
										{
											EMail.Send(usersToSend, titleM, bodyM, mailsettings);
										}
									}
								}
							}
							catch (Exception ex)
							{
								Utilities.IO.Logger.LogException(ex);
							}
						}
					}
					else
					{

						// New activities only get the in-app message. It has no Url, and no email
						// is sent.
						List<User> users = _userRepository.GetAllActiveByProjectId(activityFind.ProjectId);
						var message = new Message();
						message.ProjectId = activityFind.ProjectId;
						message.Type = (int)MessageType.Info;
						message.Title = project.Name + " - " + activityFind.Name;
						message.Comment = activity.notificationDto.message.ToString();
						message.MessagePriority = (int)MessagePriority.Priority;
						var body = MessageHelper.GetActivityDetailedBody(currentUser.Name, message.Url, activityFind.Name, activity.notificationDto.message.ToString(), closed, messageFlagForNewActivity, passed, warningProgress);
						message.Body = body;
						var repository = new GenericRepository<Message>(currentUser);
						repository.Save(message);

						foreach (User user in users)
						{
							if (user.Id != usId)
							{
								GenericRepository<MessageUser> repositoryMessageUsers = new GenericRepository<MessageUser>(currentUser);
								repositoryMessageUsers.Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = user.Id });
							}
						}
					}


					// Commits everything saved inside the scope.
					scope.Complete();
				}
				catch (Exception ex)
				{
					// On any failure the exception text goes into Message. The result checks
					// further down then replace it with Common_Error, so the client never sees the
					// raw exception.
					scope.Dispose();
					Utilities.IO.Logger.LogException(ex);
					toReturn.Message = ex.ToString();
				}
			}
			// A new card is placed on the board unless it was created in "backlog". This runs
			// after the transaction scope has ended.
			if (messageFlagForNewActivity && column!= "backlog")
			{
				KanbanColumn kanbanCol = _kanbanRepository.GetColumnByName(column);
				KanbanRow kanbanRow = _kanbanRepository.GetRowByName(row);

				KanbanProjectActivity kanbanActivity = new KanbanProjectActivity();
				kanbanActivity.ProjectId = activityFind.ProjectId;
				kanbanActivity.ActivityId = activityFind.Id;
				kanbanActivity.ColumnId = kanbanCol.Id;
				kanbanActivity.RowId = kanbanRow.Id;
				kanbanActivity.DateCreated = DateTime.Now;
				kanbanActivity.CreatedBy = activityFind.CreatedBy;
				kanbanActivity.LastUpdatedBy = activityFind.UpdatedBy;
				kanbanActivity.LastUpdatedDate = activityFind.DateUpdated;
				kanbanActivity.OrdinalNumber = 1;

				// Cards already in the target column/row cell move down by one, and the new card
				// takes ordinal 1. For example, existing ordinals 1 and 2 become 2 and 3.
				List<KanbanProjectActivity> kanbanActivities = _kanbanRepository.GetAllKanbanActivitiesForProjectColumnRows(activityFind.ProjectId, kanbanCol.Id, kanbanRow.Id);
				if (kanbanActivities.Count > 0)
				{
					foreach (KanbanProjectActivity kanban in kanbanActivities)
					{
						int num = (int)kanban.OrdinalNumber;
						kanban.OrdinalNumber = num + 1;
						SaveWithTransaction(kanban);
					}
					SaveWithTransaction(kanbanActivity);
				}
				else
				{

					SaveWithTransaction(kanbanActivity);
				}
			}
			// result is true only when the save inside the scope finished. Any collected message
			// turns the outcome into Common_Error.
			if ((toReturn.Message == "") && (result))
			{
				toReturn.Passed = true;
				toReturn.Message = Resources.ProjectManagementUI.Common_SaveSuccess +"|"+activityFind.Id;
			}
			else if ((toReturn.Message != "") && (result))
			{
				toReturn.Passed = false;
				toReturn.Message = Resources.ProjectManagementUI.Common_Error;
			}
			else
			{
				toReturn.Passed = false;
				toReturn.Message = Resources.ProjectManagementUI.Common_Error;
			}

			return toReturn;
		}

		/// <summary>
		/// Adds users to an activity and notifies each newly added user in the app and by email.
		/// The parameter is "ids;currentUserId;activityId", with user ids joined by '-'. For
		/// example, "5-7;3;42" adds users 5 and 7 to activity 42 on behalf of user 3.
		/// </summary>
		[WebMethod]
		public static AjaxData AddUserActivityModal(string useri)
		{
			AjaxData toReturn = new AjaxData();
			ActivityRepository _activityRepository = new ActivityRepository();
			UserRepository _userRepository = new UserRepository();
			MailSettingsRepository _mailsettingRepository = new MailSettingsRepository();
			Activity foundAct = new Activity();

			ProjectRepository _projectRepository = new ProjectRepository();
			long puserId = 0;
			toReturn.Message = "";
			string[] userIds = useri.Split(';');
			string[] users = userIds[0].Split('-');
			// Message is preset to this text. It stays as the reply unless at least one user is
			// added below.
			if (userIds[0] != null || users.Length == 0)
			{

				toReturn.Message = "Nemate usera za dodavanje!";
			}
			if (userIds[1] != null && userIds[1] != "")
			{
				try
				{
					puserId = Convert.ToInt64(userIds[1]);
				}
				catch
				{
					puserId = 0;
				}
			}
			// The acting user is only taken from the second segment. A missing or unparsable value
			// becomes id 0.
			User currentUser = _userRepository.GetById(puserId);
			foundAct = _activityRepository.GetById(long.Parse(userIds[2]));

			Activity activityFind = _activityRepository.GetById(long.Parse(userIds[2]));
			bool flagForMailSend = false;
			try
			{
				foreach (string userStr in users)
				{
					bool flagForSave = false;
					if (!string.IsNullOrEmpty(userStr))
					{

						// Users already linked to the activity are skipped, so sending the same id
						// again adds nothing.
						foreach (ActivityUser uss in activityFind.ActivityUsers)
						{
							if (userStr == uss.UserId.ToString())
							{
								flagForSave = true;
							}
						}
						if (!flagForSave)
						{
							var activityUsers = new ActivityUser();
							activityUsers.UserId = long.Parse(userStr);
							activityUsers.ActivityId = activityFind.Id;

							var repository = new GenericRepository<ActivityUser>(currentUser);
							repository.Save(activityUsers);
							User us = _userRepository.GetById(activityUsers.UserId);
							var message = new Message();
							message.ProjectId = activityFind.ProjectId;
							message.Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activityFind.Id.ToString() + "&Notified=true";
							message.Type = (int)MessageType.Info;
							message.Title = activityFind.Name;
							message.MessagePriority = (int)MessagePriority.Priority;
							message.Body = MessageHelper.GetNotificationBody(currentUser.Name, Resources.ProjectManagementUI.Activity_AddedYouOnActivity, message.Url, foundAct.Name, "");
							var repositoryMessage = new GenericRepository<Message>(currentUser);
							repositoryMessage.Save(message);
							// The unread MessageUser row is skipped when the added user is the
							// acting user object.
							if (us != currentUser)
							{
								GenericRepository<MessageUser> repositoryMessageUsers = new GenericRepository<MessageUser>(currentUser);
								repositoryMessageUsers.Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = activityUsers.UserId });
							}

							// The emailed message links to the activity without the Notified flag
							// that the in-app message carries.
							var messageMailSend = new Message();
							messageMailSend.ProjectId = activityFind.ProjectId;
							messageMailSend.Url = URL.GetVirtualPathFull() + "/Pages/Activity.aspx?aid=" + activityFind.Id.ToString();
							messageMailSend.Type = (int)MessageType.Info;
							messageMailSend.Title = activityFind.Name;
							messageMailSend.MessagePriority = (int)MessagePriority.Priority;
							messageMailSend.Body = MessageHelper.GetMessageBody(currentUser.Name, Resources.ProjectManagementUI.Activity_AddedYouOnActivity, messageMailSend.Url, foundAct.Name, activityFind.Name);
							var body = messageMailSend.Body;

							var title = messageMailSend.Title;
							List<string> usersToSend = new List<string>();
							string stringMail = "";
							if (us != null)
							{
								usersToSend.Add(us.Email);
								stringMail = us.Email + ",";

							}
							// Mail errors for one user are logged and do not stop the remaining
							// users from being added.
							try
							{
								var mailSetting = _mailsettingRepository.GetActive();



								MailSettingsclass mailsettings = new MailSettingsclass
								{
									Host = mailSetting.mailServer,
									Port = Convert.ToInt32(mailSetting.mailPort),
									DisplayName = mailSetting.DisplayName,
									Mail = mailSetting.mailFrom,
									Username = mailSetting.mailUsername,
									Password = mailSetting.mailPassword,
									SSL = mailSetting.protocol
								};
								var mailrequest = new MailRequest
								{
									ToEmail = stringMail.TrimEnd(','),
									Subject = title,

									Body = body
								};
								if (mailSetting.IsMailValidated)
								{
									if (mailSetting.useWebService)
									{
										MailService.SendEmail(mailrequest, mailsettings);
									}
									else
									{
										EMail.Send(usersToSend, title, body, mailsettings);
									}
								}
							}
							catch (Exception ex)
							{
								Utilities.IO.Logger.LogException(ex);
							}
							flagForMailSend = true;

						}
					}
				}
				// Passed turns true only when at least one new user was linked. The reply is then
				// Common_Info and Common_SaveSuccess joined by ';'.
				if (flagForMailSend)
				{
					foundAct = _activityRepository.GetById(foundAct.Id);
					foundAct = _activityRepository.GetById(foundAct.Id);
					toReturn.Passed = true;
					toReturn.Message = Resources.ProjectManagementUI.Common_Info + ";" + Resources.ProjectManagementUI.Common_SaveSuccess;
				}

			}
			catch (Exception ex)
			{
				// Any other failure is logged. The call then returns whatever Message holds, with
				// Passed left at its default.
				Utilities.IO.Logger.LogException(ex);
			}


			return toReturn;
		}
		/// <summary>
		/// Deletes an activity through the repository, marking it Canceled. It only does so when
		/// the session user has ActivityDelete on its project and the activity has no children.
		/// Otherwise it returns an empty Message, and only Message tells success from failure.
		/// </summary>
		[WebMethod(EnableSession = true)]
		public static AjaxData DeleteAktivityModal(string data)
		{
			AjaxData toReturn = new AjaxData();
			ActivityRepository _activityRepository = new ActivityRepository();
			UserRepository _userRepository = new UserRepository();
			ProjectRepository _projectRepository = new ProjectRepository();
			toReturn.Message = "";

			Activity activityFind = new Activity();
			Project project = new Project();
			long activityId = 0;
			long longprojectId = 0;
			long usId = 0;
			// The data is positional and ';'-separated: index 0 is the activity id, index 11 the
			// project id and index 16 a user id. Fewer than 17 segments makes the indexing throw.
			string[] dataArray = data.Split(';');
			#region Provere i konvertovanja za vrednosti pre snimanja u bazu
			if (dataArray[11] != null || dataArray[11] != "")
			{
				try
				{
					longprojectId = Convert.ToInt64(dataArray[11]);
				}
				catch
				{
					longprojectId = 0;
				}
			}

			project = _projectRepository.GetById(longprojectId);

			if (dataArray[0] != null || dataArray[0] != "")
			{
				try
				{
					activityId = Convert.ToInt64(dataArray[0]);
				}
				catch
				{
					activityId = 0;
				}
			}

			if (dataArray[16] != null || dataArray[16] != "")
			{
				try
				{
					usId = Convert.ToInt64(dataArray[16]);
				}
				catch
				{
					usId = 0;
				}
			}
			// The session user replaces the id parsed from index 16. Notifications and the
			// permission check therefore always use the logged-in user.
			usId = GetSessionUser().Id;
			User currentUser = _userRepository.GetById(usId);
			activityFind = _activityRepository.GetById(activityId);
			#endregion
			if (activityFind == null || !SessionUserHasPermission(activityFind.ProjectId, PermissionConstants.ActivityDelete))
				return toReturn;

			var childActivities = _activityRepository.GetChildActivities(activityId);

			// An activity with children is left untouched.
			if (childActivities.Count <= 0)
			{
				var result = _activityRepository.DeleteActivity(activityId, (int)ActivityStatus.Canceled, true);
				List<User> users = _userRepository.GetAllActiveByProjectId(activityFind.ProjectId);
				var message = new Message();
				message.ProjectId = activityFind.ProjectId;
				message.Type = (int)MessageType.Info;
				message.Title = project.Name + " - " + activityFind.Name;
				message.Url = "";
				message.MessagePriority = (int)MessagePriority.Priority;
				message.Body = MessageHelper.GetNotificationBody(currentUser.Name, Resources.ProjectManagementUI.Activity_Deleted, message.Url, activityFind.Name, "");
				var repository = new GenericRepository<Message>(currentUser);
				repository.Save(message);
				// Every active project user except the deleter gets an unread copy of the deletion
				// notice. The notice has an empty Url because the activity no longer opens.
				foreach (User user in users)
				{
					if (user.Id != usId)
					{
						GenericRepository<MessageUser> repositoryMessageUsers = new GenericRepository<MessageUser>(currentUser);
						repositoryMessageUsers.Save(new MessageUser { IsRead = false, MessageId = message.Id, UserId = user.Id });
					}
				}
				// The card's board placement is removed only when a Kanban entry exists for the
				// activity.
				var kanbanRep = new KanbanRepository();
				var findKan =kanbanRep.GetKanbanActivityForColumn(activityId);
				if (findKan != null)
				{
					kanbanRep.DeleteActivity(activityId);
				}
				if (!result)
				{
					toReturn.Message = Resources.ProjectManagementUI.Common_SaveError;
				}

				else
				{
					toReturn.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
				}
				
			}


			
			return toReturn;
		}

		/// <summary>
		/// Deactivates one activity resource, whose id is the first ';'-separated segment. A
		/// non-numeric id is passed on as 0.
		/// </summary>
		[WebMethod]
		public static AjaxData DeleteResourceFromActivity(string data)
		{
			AjaxData toReturn = new AjaxData();
			ActivityRepository _activityRepository = new ActivityRepository();
			ActivityResourceRepository _activityResourceRepository = new ActivityResourceRepository();
			UserRepository _userRepository = new UserRepository();
			ProjectRepository _projectRepository = new ProjectRepository();
			toReturn.Message = "";

			Activity activityFind = new Activity();
			Project project = new Project();
			long activityResourceId = 0;
			string[] dataArray = data.Split(';');
			#region Provere i konvertovanja za vrednosti pre snimanja u bazu
			if (dataArray[0] != null || dataArray[0] != "")
			{
				try
				{
					activityResourceId = Convert.ToInt64(dataArray[0]);
				}
				catch
				{
					activityResourceId = 0;
				}
			}

			// Any exception from Deactivate is caught and reported as Common_SaveError with Passed
			// = false.
			try
			{
				_activityResourceRepository.Deactivate(activityResourceId);
				toReturn.Passed = true;
				toReturn.Message = Resources.ProjectManagementUI.Common_SaveSuccess;
			}
			catch
			{
				toReturn.Passed = false;
				toReturn.Message = Resources.ProjectManagementUI.Common_SaveError;
			}
			#endregion

            return toReturn;
        }


		#endregion
	}

}
