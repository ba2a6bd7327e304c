using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repository
{
    /// <summary>
    /// One context lives for the whole repository, so projects kept in the session can still load
    /// their navigation properties later, and AddUserProject/DeleteUserProject wait for Save.
    /// </summary>
    public class ProjectRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public Project GetById(long id)
        {
            return entities.Projects.Include(p => p.UserProjects).Include(p => p.Currency).Where(o => o.Id == id).FirstOrDefault();
        }

        public List<Project> GetAllProjects()
        {
            return entities.Projects.ToList();
        }

        public List<Project> GetAllActive()
        {
            return entities.Projects.Where(o => o.DeactivationDate == null).ToList();
        }

        public List<Project> GetAllActiveByCurrency(long currencyId)
        {
            return entities.Projects.Where(o => o.CurrencyId == currencyId && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Projects the user is linked to through UserProjects; a user with several links to the
        /// same project gets it once.
        /// </summary>
        public List<Project> GetAllActiveByUser(long userId)
        {
            return entities.Projects.Join(entities.UserProjects, p => p.Id, up => up.ProjectId, (p, up) => new { p, up })
                .Where(h => h.up.UserId == userId && h.p.DeactivationDate == null)
                .Select(h => h.p)
                .Distinct()
                .ToList();
        }

        public bool GetUserBelongsProjectById(long userId, long projectId)
        {
            return GetUserProjectById(userId, projectId) != null;
        }

        public UserProject GetUserProjectById(long userId, long projectId)
        {
            return entities.UserProjects.Where(o => o.UserId == userId && o.ProjectId == projectId).FirstOrDefault();
        }

        public UserProject GetUserRoleInProjectByUserId(long userId, long projectId)
        {
            return entities.UserProjects.Include(o => o.Role).Where(o => o.UserId == userId && o.ProjectId == projectId).FirstOrDefault();
        }

        public UserProject GetUserProjectByUPId(long id)
        {
            return entities.UserProjects.Where(o => o.Id == id).FirstOrDefault();
        }

        public void AddUserProject(UserProject userProject)
        {
            entities.UserProjects.AddObject(userProject);
        }

        /// <summary>
        /// Only marks the link for deletion; Save writes it. No match passes null to DeleteObject.
        /// </summary>
        public void DeleteUserProject(long userId, long projectId)
        {
            entities.UserProjects.DeleteObject(GetUserProjectById(userId, projectId));
        }

        public void Save()
        {
            entities.SaveChanges();
        }

        public ProjectSetting GetSettingById(long id)
        {
            return entities.ProjectSettings.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// The settings row belongs to the user who created it (CreatedBy). Note the argument order:
        /// project first, then user, as all callers pass them.
        /// </summary>
        public ProjectSetting GetSettingByUserAndProjectId(long projectId, long userId)
        {
            return entities.ProjectSettings.Where(o => o.ProjectId == projectId && o.CreatedBy == userId && o.DeactivationDate == null).FirstOrDefault();
        }

        /// <summary>
        /// Gives a user added to a project a settings row of his own, with every section visible,
        /// unless he already has one. Saves at once, also the changes already pending on this
        /// repository (ProjectUsers changes a member's role and relies on this save).
        /// </summary>
        public void SaveDefaultProjectSettingIfMissing(long projectId, long userId)
        {
            if (GetSettingByUserAndProjectId(projectId, userId) != null)
            {
                entities.SaveChanges();
                return;
            }
            ProjectSetting setting = new ProjectSetting();
            setting.ProjectId = projectId;
            setting.CreatedBy = userId;
            setting.DateCreated = DateTime.Now;
            setting.DashbordVisible = true;
            setting.BasicDataVisible = true;
            setting.TeamMembersVisible = true;
            setting.CalendarVisible = true;
            setting.LocationsVisible = true;
            setting.ProjectAppliedVisible = true;
            setting.ProjectUsersVisible = true;
            setting.BudgetVisible = true;
            setting.DemographicDataVisible = true;
            setting.DocumentsVisible = true;
            setting.LogframeVisible = false;
            setting.ActivitiesVisible = false;
            setting.ProjectOverviewVisible = true;
            setting.ReportsView = true;
            setting.BudgetInAnotherCurrencyVisible = true;
            setting.RecalculatedCostsVisible = true;
            setting.DefaultActivityView = 1;
            entities.ProjectSettings.AddObject(setting);
            entities.SaveChanges();
        }

        public Language GetLanguageCode(string code)
        {
            return entities.Languages.Where(o => o.Code == code).FirstOrDefault();
        }

        public Language GetLanguageCodeById(long id)
        {
            return entities.Languages.Where(o => o.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Active documents of the project (the argument is the project id).
        /// </summary>
        public List<ProjectDocument> GetDocumentsById(long projectId)
        {
            return entities.ProjectDocuments.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// Soft delete, saved at once; an unknown id still saves pending changes.
        /// </summary>
        public void DeactivateDocument(long id)
        {
            var document = entities.ProjectDocuments.Where(o => o.Id == id).FirstOrDefault();
            if (document != null)
            {
                document.DeactivationDate = DateTime.Now;
            }
            entities.SaveChanges();
        }

        public List<ProjectGoalsTree> GetGoalsTreesByProjectId(long projectId)
        {
            return entities.ProjectGoalsTrees.Where(o => o.ProjectId == projectId).OrderByDescending(o => o.Id).ToList();
        }

        /// <summary>
        /// Newest upload of the project, assuming ids grow as rows are inserted; null when none.
        /// </summary>
        public ProjectGoalsTree GetLatestGoalsTreeById(long projectId)
        {
            return entities.ProjectGoalsTrees.Where(o => o.ProjectId == projectId).OrderByDescending(o => o.Id).FirstOrDefault();
        }

        public List<ProjectProblemTree> GetProblemTreesByProjectId(long projectId)
        {
            return entities.ProjectProblemTrees.Where(o => o.ProjectId == projectId).OrderByDescending(o => o.Id).ToList();
        }

        public ProjectProblemTree GetLatestProblemTreeById(long projectId)
        {
            return entities.ProjectProblemTrees.Where(o => o.ProjectId == projectId).OrderByDescending(o => o.Id).FirstOrDefault();
        }

        public List<Resource> GetAllActiveResource()
        {
            return entities.Resources.Where(o => o.DeactivationDate == null).ToList();
        }

        public List<Resource> GetAllActiveResourceFilter(string filter)
        {
            return entities.Resources.Where(o => o.DeactivationDate == null && o.ResourceName.Contains(filter)).ToList();
        }

        public Resource GetResourceById(long id)
        {
            return entities.Resources.Where(o => o.Id == id).FirstOrDefault();
        }

        public List<ResourceTypeLocalized> GetAllActiveResourceType(string language)
        {
            return entities.ResourceTypeLocalizeds.Join(entities.ResourceTypes, l => l.ParentId, t => t.Id, (l, t) => new { l, t })
                .Where(h => h.l.LanguageCode == language && h.t.DeactivationDate == null)
                .Select(h => h.l)
                .ToList();
        }

        public ResourceTypeLocalized GetResourceTypeByIdLocalized(string language, long resourceTypeId)
        {
            return entities.ResourceTypeLocalizeds.Where(o => o.ParentId == resourceTypeId && o.LanguageCode == language).FirstOrDefault();
        }

        public List<ResourceMesurmentUnit> GetAllResourceMesurmentUnit()
        {
            return entities.ResourceMesurmentUnits.Where(o => o.DeactivationDate == null).ToList();
        }

        /// <summary>
        /// The project's resources as grid rows, with the resource type named in the language and
        /// the measurement unit given by its code. RealAmount is left 0 for the caller to fill.
        /// </summary>
        public IEnumerable<ProjectResourceType> GetActiveResourceByProjectId(string language, long projectId)
        {
            return GetProjectResourceRows(language, projectId, null).Select(h => ToResourceType(h)).ToList();
        }

        public ProjectResourceType GetActiveResourceById(string language, long projectId, long projectResourceId)
        {
            return GetProjectResourceRows(language, projectId, projectResourceId).Select(h => ToResourceType(h)).FirstOrDefault();
        }

        /// <summary>
        /// Project resources whose resource name contains the filter, the unit named in the language.
        /// </summary>
        public IEnumerable<ProjectResourceNamed> GetActiveResourceByProjectIdFilter(string filter, long projectId, string language)
        {
            return GetProjectResourceRows(language, projectId, null)
                .Where(h => h.Resource.ResourceName != null && h.Resource.ResourceName.IndexOf(filter ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(h => ToResourceNamed(h, language))
                .ToList();
        }

        public ProjectResourceNamed GetProjectResourceByIdNameLocalized(long projectResourceId, string language)
        {
            var projectResource = entities.projectresources.Where(o => o.Id == projectResourceId).FirstOrDefault();
            if (projectResource == null)
            {
                return null;
            }
            return GetProjectResourceRows(language, projectResource.ProjectId, projectResourceId).Select(h => ToResourceNamed(h, language)).FirstOrDefault();
        }

        /// <summary>
        /// Amount of one project resource used by the active activities of the project.
        /// </summary>
        public decimal? GetAllActiveResourcesForActivityAmmount(long projectId, long projectResourceId)
        {
            return GetActiveActivityResources(projectId).Where(o => o.ProjectResourceId == projectResourceId).Sum(o => o.Amount);
        }

        /// <summary>
        /// Real resource cost of the project: the cost of every resource on its active activities.
        /// </summary>
        public decimal? GetAllActiveResourcesForActivityCostByPid(long projectId)
        {
            return GetActiveActivityResources(projectId).Sum(o => o.Cost);
        }

        /// <summary>
        /// Planned resource cost of the project: unit cost times planned amount of each resource.
        /// </summary>
        public decimal? GetActivePlanedResourceCostByProjectId(long projectId)
        {
            return entities.projectresources.Where(o => o.ProjectId == projectId).ToList().Sum(o => (decimal?)(o.Cost * o.PlanedAmount));
        }

        public IEnumerable<ProjectWithProgres> GetAllProjectsArchived(string language)
        {
            return GetProjectsWithProgres(language).Where(p => p.Project.IsArchived).Select(p => p.Row).ToList();
        }

        /// <summary>
        /// Active, not archived projects whose activities are all done (progress 100).
        /// </summary>
        public IEnumerable<ProjectWithProgres> GetAllProjectsActiveDone(string language)
        {
            return GetProjectsWithProgres(language).Where(p => !p.Project.IsArchived && p.Row.progress >= 100).Select(p => p.Row).ToList();
        }

        /// <summary>
        /// Active, not archived projects still in progress and not past their end date.
        /// </summary>
        public IEnumerable<ProjectWithProgres> GetAllWorkingProjects(string language)
        {
            return GetProjectsWithProgres(language).Where(p => !p.Project.IsArchived && p.Row.progress < 100 && !IsLate(p.Project)).Select(p => p.Row).ToList();
        }

        /// <summary>
        /// Active, not archived projects past their end date and not done.
        /// </summary>
        public IEnumerable<ProjectWithProgres> GetAllLateProjects(string language)
        {
            return GetProjectsWithProgres(language).Where(p => !p.Project.IsArchived && p.Row.progress < 100 && IsLate(p.Project)).Select(p => p.Row).ToList();
        }

        static bool IsLate(Project project)
        {
            return project.EndDate.HasValue && project.EndDate.Value.Date < DateTime.Now.Date;
        }

        class ProjectRow
        {
            public Project Project;
            public ProjectWithProgres Row;
        }

        /// <summary>
        /// Every active project with its progress: the average progress of its active activities
        /// (0 when it has none). The priority is named in the language, the archived flag by the
        /// Common_Yes/Common_No lexical items.
        /// </summary>
        List<ProjectRow> GetProjectsWithProgres(string language)
        {
            var projects = entities.Projects.Where(o => o.DeactivationDate == null).ToList();
            var activities = entities.Activities.Where(o => o.DeactivationDate == null && o.Project.DeactivationDate == null).ToList();
            var managers = entities.Users.ToList().ToDictionary(u => u.Id, u => u.Name);
            var priorities = entities.ProjectPriorityLocalizeds.Where(o => o.LanguageCode == language).ToList();

            List<ProjectRow> rows = new List<ProjectRow>();
            foreach (Project project in projects)
            {
                var projectActivities = activities.Where(a => a.ProjectId == project.Id).ToList();
                var priority = priorities.FirstOrDefault(o => o.PriorityId == project.PriorityId);
                string manager;
                rows.Add(new ProjectRow
                {
                    Project = project,
                    Row = new ProjectWithProgres
                    {
                        id = project.Id,
                        projectnumber = project.ProjectNumber,
                        name = project.Name,
                        projectmanager = project.ManagerId.HasValue && managers.TryGetValue(project.ManagerId.Value, out manager) ? manager : "",
                        StartDate = project.StartDate,
                        EndDate = project.EndDate,
                        archived = Utilities.Text.String.GetLexicalItem(project.IsArchived ? "Common_Yes" : "Common_No"),
                        priority = priority != null ? priority.Name : "",
                        progress = projectActivities.Count > 0 ? (int)Math.Round(projectActivities.Average(a => (double)(a.Progress ?? 0))) : 0
                    }
                });
            }
            return rows;
        }

        /// <summary>
        /// Active resources on the active activities of the project, read into memory.
        /// </summary>
        List<ActivityResource> GetActiveActivityResources(long projectId)
        {
            return entities.ActivityResources.Join(entities.Activities, ar => ar.ActivityId, a => a.Id, (ar, a) => new { ar, a })
                .Where(h => h.a.ProjectId == projectId && h.a.DeactivationDate == null && h.ar.DeactivationDate == null)
                .Select(h => h.ar)
                .ToList();
        }

        class ProjectResourceRow
        {
            public projectresource ProjectResource;
            public Resource Resource;
            public ResourceTypeLocalized ResourceType;
            public ResourceMesurmentUnit Unit;
        }

        /// <summary>
        /// Project resources (one or all of a project) with their resource, localized type and
        /// measurement unit, read into memory.
        /// </summary>
        List<ProjectResourceRow> GetProjectResourceRows(string language, long projectId, long? projectResourceId)
        {
            var projectResources = entities.projectresources.Where(o => o.ProjectId == projectId).OrderBy(o => o.Id).ToList();
            if (projectResourceId.HasValue)
            {
                projectResources = projectResources.Where(o => o.Id == projectResourceId.Value).ToList();
            }
            var resources = entities.Resources.ToList();
            var types = entities.ResourceTypeLocalizeds.Where(o => o.LanguageCode == language).ToList();
            var units = entities.ResourceMesurmentUnits.ToList();

            return projectResources.Select(pr => new ProjectResourceRow
            {
                ProjectResource = pr,
                Resource = resources.FirstOrDefault(r => r.Id == pr.ResourceId),
                ResourceType = types.FirstOrDefault(t => t.ParentId == pr.ResourceTypeId),
                Unit = units.FirstOrDefault(u => u.Id == pr.ValueProjectResource)
            })
            .Where(h => h.Resource != null)
            .ToList();
        }

        static ProjectResourceType ToResourceType(ProjectResourceRow h)
        {
            return new ProjectResourceType
            {
                id = h.ProjectResource.Id,
                projectid = h.ProjectResource.ProjectId,
                resourceid = h.ProjectResource.ResourceId,
                resourcename = h.Resource.ResourceName,
                resourcetypeid = h.ProjectResource.ResourceTypeId,
                resourcetypenamelocalized = h.ResourceType != null ? h.ResourceType.Name : "",
                value = h.ProjectResource.ValueProjectResource,
                valuecode = h.Unit != null ? h.Unit.Code : "",
                cost = h.ProjectResource.Cost,
                PlanedAmount = h.ProjectResource.PlanedAmount
            };
        }

        ProjectResourceNamed ToResourceNamed(ProjectResourceRow h, string language)
        {
            var unitName = entities.ResourceMesurmentUnitLocalizeds.Where(o => o.ParentId == h.ProjectResource.ValueProjectResource && o.LanguageCode == language).FirstOrDefault();
            return new ProjectResourceNamed
            {
                id = h.ProjectResource.Id,
                projectid = h.ProjectResource.ProjectId,
                resourceid = h.ProjectResource.ResourceId,
                resourcename = h.Resource.ResourceName,
                resourcetypeid = h.ProjectResource.ResourceTypeId,
                resourcetypenamelocalized = h.ResourceType != null ? h.ResourceType.Name : "",
                value = h.ProjectResource.ValueProjectResource,
                resourcevaluenamelocalized = unitName != null ? unitName.NameLocalized : (h.Unit != null ? h.Unit.Code : ""),
                cost = h.ProjectResource.Cost,
                PlanedAmount = h.ProjectResource.PlanedAmount
            };
        }
    }
}
