/*
 * Manages project budgets through its own Entity Framework context. It lists the active budgets
 * for a currency and soft-deletes a budget by stamping its DeactivationDate. Delete saves at once
 * and returns true when the budget was found and false otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Repository.Helpers;
using Utilities.Config;
using ProjectManagement.Model.EntityDataModel;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Utilities.IO;

namespace Repository
{
    public class BudgetRepository
    {
        private ProjectManagementEntities entities = new ProjectManagementEntities();


        public List<ProjectBudget> GetAllActiveByCurrency(long currencyId)
        {
            return entities.ProjectBudgets.Where(b => b.DeactivationDate == null && b.CurrencyId == currencyId).ToList();
        }

        public bool Delete(long budgetId)
        {
            bool result = false;

            // Matches by id regardless of the current DeactivationDate, so deleting an already
            // deactivated budget still returns true and overwrites its date with the current time.
            var budget = entities.ProjectBudgets.Where(b => b.Id == budgetId).FirstOrDefault();
            if (budget != null)
            {
                budget.DeactivationDate = DateTime.Now;
                result = true;
                Save();
            }
            else
            {
                result = false;
            }

            return result;
        }

        public void Save()
        {
            // Commits every pending change in this repository's context, not only budget
            // deactivations.
            entities.SaveChanges();
        }
    }

}
