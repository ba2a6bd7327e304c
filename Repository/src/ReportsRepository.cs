/*
 * Reads report data and filter lists through one shared Entity Framework context. Three methods
 * pass their filter arguments to query methods on the context and return the rows as lists. One
 * method works out a currency symbol from a project or from the default currency. The rest return
 * rows whose DeactivationDate is null, and two of those narrow the rows to one user's projects. No
 * call depends on another, and the only shared state is the context field.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Repository
{
    public class ReportsRepository
    {
        /// <summary>
        /// One context is created per repository instance and used by every method, so all queries
        /// from the same instance go through it.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        public List<GetProjectResourcesChart_Result> GetProjectResources(long? projectCategoryId, int? yearFrom, int? yearTo, long? statusId, string language)
        {
            try
            {
                // ToList runs the query inside the try, so any database error is raised here
                // rather than later when the caller enumerates; the catch then rethrows it
                // unchanged.
                return entities.GetProjectResourcesChart(projectCategoryId, yearFrom, yearTo, statusId, language).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        public List<GetActivityAmountsByYearAndProject_Result> GetActivityAmountsByYearAndProject(long? projectId, int? year)
        {
            try
            {
                return entities.GetActivityAmountsByYearAndProject(projectId, year).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Each null argument is passed through as null to the context method.
        /// </summary>
        public List<GetFinanceReview_Result> GetFinanceReview(long? projectId, long? orgUnit, long? categoryId, int? yearFrom, int? yearTo)
        {
            try
            {
                // The context method takes its arguments in a different order from this method's
                // parameters (orgUnit, categoryId, projectId), so keep this mapping if either
                // signature changes.
                return entities.GetFinanceReview(orgUnit, categoryId, projectId, yearFrom, yearTo).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Example: with projectId null, the first project with no DeactivationDate and not
        /// archived is used; if it has a CurrencyId, that currency's Symbol is returned, otherwise
        /// the Symbol of the currency flagged IsDefault.
        /// </summary>
        public string GetDefaultCurrency(long? projectId = null)
        {
            Project project = null;
            if (projectId.HasValue)
            {
                // When an id is given, the project is found by id alone, without checking whether
                // it is deactivated or archived.
                project = entities.Projects.Where(p => p.Id == projectId.Value).FirstOrDefault();
            }
            else
            {
                project = entities.Projects.Where(p => p.DeactivationDate == null && p.IsArchived == false).FirstOrDefault();
            }

            // The symbol stays at this initial value when no project matches or no currency row is
            // found.
            string currencySymbol = "";
            if (project != null)
            {
                // If CurrencyId points to a missing currency row, the method does not fall back to
                // the default currency.
                if (project.CurrencyId != null)
                {
                    var currency = entities.Currencies.Where(c => c.Id == project.CurrencyId.Value).FirstOrDefault();
                    if (currency != null)
                        currencySymbol = currency.Symbol;
                }
                else
                {
                    var currency = entities.Currencies.Where(c => c.IsDefault == true).FirstOrDefault();
                    if (currency != null)
                        currencySymbol = currency.Symbol;
                }
            }
            return currencySymbol;
        }
        /// <summary>
        /// Like the other parameter lists below, this returns only rows whose DeactivationDate is
        /// null, with no further filtering or ordering.
        /// </summary>
        public List<ProjectStatus> GetProjectStatusParam()
        {
            try
            {
                return entities.ProjectStatuses.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<ProjectCategory> GetProjectCategoryParam()
        {
            try
            {
                return entities.ProjectCategories.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<ProjectInAccordanceWith> GetProjectAccordanceParam()
        {
            try
            {
                return entities.ProjectInAccordanceWiths.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<Project> GetProjectParam()
        {
            try
            {
                // This list still includes archived projects, unlike GetProjectParamForUser.
                return entities.Projects.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<Project> GetProjectParamForUser(long userId)
        {
            try
            {
                // The inner join keeps only projects with at least one UserProjects row, even when
                // the user is the creator. For example, a project created by user 5 with rows for
                // users 7 and 8 matches twice for user 5, and Distinct keeps one copy.
                return (from p in entities.Projects
                        join up in entities.UserProjects on p.Id equals up.ProjectId
                        where (up.UserId == userId || p.CreatedBy == userId) && !p.IsArchived && p.DeactivationDate == null
                        select p).Distinct().ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<OrganizationUnit> GetOrganizationUnitParam()
        {
            try
            {
                return entities.OrganizationUnits.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only rows with no DeactivationDate are returned, whatever project they belong to.
        /// </summary>
        public List<ProjectUser> GetProjectUserParam()
        {
            try
            {
                return entities.ProjectUsers.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns users with no DeactivationDate.
        /// </summary>
        public List<User> GetUserParam()
        {
            try
            {
                return entities.Users.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<ExpenseType> GetExpenceTypeParam()
        {
            try
            {
                return entities.ExpenseTypes.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// No user filter is applied here; GetProjectAppliedForUser narrows the same rows to one
        /// user.
        /// </summary>
        public List<ProjectApplied> GetProjectApplied()
        {
            try
            {
                return entities.ProjectApplieds.Where(p => p.DeactivationDate == null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Each ProjectApplied Id is matched against UserProjects.ProjectId, so a row needs a
        /// UserProjects entry with the same id to be returned.
        /// </summary>
        public List<ProjectApplied> GetProjectAppliedForUser(long userId)
        {
            try
            {
                // Distinct removes the repeats produced by several matching UserProjects rows.
                // Unlike GetProjectParamForUser, there is no archive filter here.
                return (from p in entities.ProjectApplieds
                        join up in entities.UserProjects on p.Id equals up.ProjectId
                        where (up.UserId == userId || p.CreatedBy == userId) && p.DeactivationDate == null
                        select p).Distinct().ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
