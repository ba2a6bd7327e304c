/*
 * Loads Expense rows through a context owned by each instance and builds display text for them.
 * The method that builds the display values gets the project from a new ProjectRepository, the
 * currencies from a GenericRepository and the expenses with their currencies from this class. It
 * then sets the display properties to amounts with two decimals, each followed by a currency
 * symbol in parentheses. Most queries leave out deactivated expenses, but GetById and GetAllCosts
 * return them as well.
 */
using System.Collections.Generic;
using System.Linq;
using Repository.Helpers;
using ProjectManagement.Model.EntityDataModel;

namespace Repository
{
    public class ExpenseRepository
    {
        ProjectManagementEntities entities = new ProjectManagementEntities();

        public Expense GetById(long id)
        {
            // Include loads the ExpenseActivities in the same query. The result is null when no
            // row has this id.
            return entities.Expenses.Include(p => p.ExpenseActivities).Where(o => o.Id == id).FirstOrDefault();
        }

        public List<Expense> GetAllActiveByProjectId(long projectId)
        {
            return entities.Expenses.Where(o => o.ProjectId == projectId && o.DeactivationDate == null).ToList();
        }

        public List<Expense> GetAllActiveWithCurrenciesByProjectId(long projectId, bool fetchALternative)
        {
            // True keeps only expenses flagged IsAlternativeCurrency. Both branches include
            // Currency because the formatting code reads item.Currency.Symbol.
            if (fetchALternative == true)
            {
                return entities.Expenses.Include(e => e.Currency).Where(e => e.ProjectId == projectId && e.DeactivationDate == null && e.IsAlternativeCurrency == true).ToList();
            }
            else
            {
                return entities.Expenses.Include(e => e.Currency).Where(e => e.ProjectId == projectId && e.DeactivationDate == null).ToList();
            }
        }

        public List<Expense> GetAllActiveWithCalculatedAlternativeCurrencyValues(long projectId, User user, bool fetchAlternative)
        {
            Project project = new ProjectRepository().GetById(projectId);
            List<Expense> expenses = GetAllActiveWithCurrenciesByProjectId(projectId, fetchAlternative);
            List<Currency> currencies= new GenericRepository<Currency>(user).GetAll();

            // Starts as the project's currency symbol, or empty when the project is not found,
            // which gives text such as "12.50 ()".
            string code = "";
            if(project == null)
            {
                code = "";
            }
            else
            {
                code = project.Currency.Symbol;
            }
            if (expenses != null && expenses.Count > 0)
            {
                foreach (var item in expenses)
                {

                    // When code is replaced by the expense's own symbol, it is not set back, so
                    // later items in the loop use that symbol too.
                    if (item.IsAlternativeCurrency == true && fetchAlternative == true)
                    {
                        code = item.Currency.Symbol;
                    }
                    // The format rounds to two decimals, so a Price of 7.456 with code "$" gives
                    // "7.46 ($)".
                    item.PriceDisplay = string.Format("{0:0.00}", item.Price) + " (" + code + ")";
                    item.PriceByUnitOfMeasureDisplay = string.Format("{0:0.00}", item.PriceByUnitOfMeasure) + " (" + code + ")";
                    item.PriceWithoutTaxDisplay = string.Format("{0:0.00}", item.Price - item.TaxPercentage) + " (" + code + ")";
                    item.TaxAmountDisplay = string.Format("{0:0.00}", item.TaxPercentage) + " (" + code + ")";
                    // Runs even when fetchAlternative is false; the texts then carry the expense's
                    // own symbol.
                    if (item.IsAlternativeCurrency == true)
                    {
                        item.TaxAmountDisplayAlternative = string.Format("{0:0.00}", item.TaxAmountAlternative) + " (" + item.Currency.Symbol + ")";
                        item.PriceAlternativeDisplay = string.Format("{0:0.00}", item.PriceAlternative) + " (" + item.Currency.Symbol + ")";
                        // A missing alternative price or tax counts as 0, so 20 with no tax gives
                        // "20.00" and the symbol.
                        item.PriceWithoutTaxAlternativeDisplay = string.Format("{0:0.00}", (item.PriceAlternative ?? 0) - (item.TaxAmountAlternative ?? 0)) + " (" + item.Currency.Symbol + ")";
                        item.PriceByUnitOfMeasureAlternativeDisplay = string.Format("{0:0.00}", item.PriceByUnitOfMeasureAlternative) + " (" + item.Currency.Symbol + ")";
                    }
                }
            }
           
            // The display properties are set only on the tracked entities in memory, and this
            // class never saves them.
            return expenses;
        }

        private string ChangeCurrency(decimal amount, Currency inCurrency, Currency outCurrency, List<Currency> currencies)
        {
            if (inCurrency.IsDefault == true)
            {
                var amountOut= amount * outCurrency.Rate;
                return amountOut.ToString()+ " (" + outCurrency.Code + ")";
            }
            if(outCurrency.IsDefault == true)
            {
                var amountOut = amount / inCurrency.Rate;
                return amountOut.ToString() + " ("+outCurrency.Code+")";
            }
            var amountOut1 = (amount * outCurrency.Rate) / inCurrency.Rate;
            return amountOut1.ToString() + " (" + outCurrency.Code + ")";          
        }

        public List<Expense> GetAllActive()
        {
            // Also leaves out expenses whose project is archived or deactivated. The filter on
            // Project runs in the database query.
            return entities.Expenses.Where(o => o.DeactivationDate == null && o.Project.IsArchived == false && o.Project.DeactivationDate == null).ToList();
        }

        public List<Expense> GetAllCosts()
        {
            // Returns every expense, including deactivated ones and those of archived projects.
            return entities.Expenses.ToList();
        }
    }
}
