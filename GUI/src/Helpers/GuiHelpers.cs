using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using Telerik.Web.UI;

namespace GUI.Helpers
{
    /// <summary>
    /// Helpers the pages share: permission checks, parsing of ids, filling of combo boxes, links and headings.
    /// </summary>
    public static class GuiHelpers
    {
        /// <summary>
        /// True when the user holds at least one of the permissions named in the comma-separated list
        /// (PermissionConstants joined with ","), compared with Permission.Name.
        /// </summary>
        public static bool UserHasPermissions(this List<Permission> userPermissions, string permissions)
        {
            if (userPermissions == null || String.IsNullOrEmpty(permissions))
                return false;

            var names = permissions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim());
            return userPermissions.Any(p => p != null && names.Contains(p.Name));
        }

        /// <summary>
        /// A button is enabled only for a user with one of the permissions.
        /// </summary>
        public static void SetControlState(WebControl control, List<Permission> userPermissions, string permissions)
        {
            control.Enabled = UserHasPermissions(userPermissions, permissions);
        }

        /// <summary>
        /// An HTML element (a menu entry) is shown only to a user with one of the permissions.
        /// </summary>
        public static void SetControlState(HtmlControl control, List<Permission> userPermissions, string permissions)
        {
            control.Visible = UserHasPermissions(userPermissions, permissions);
        }

        /// <summary>
        /// A grid column (delete, select) is shown only to a user with one of the permissions.
        /// </summary>
        public static void SetGridColumnState(GridColumn column, List<Permission> userPermissions, string permissions)
        {
            column.Visible = UserHasPermissions(userPermissions, permissions);
        }

        /// <summary>
        /// The number in the text, or null when the text is empty or not a number.
        /// </summary>
        public static long? ParseToLong(this string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : (long?)null;
        }

        public static int? ParseToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : (int?)null;
        }

        /// <summary>
        /// Sets the query-string parameter name=value of the link, replacing an earlier value of it.
        /// </summary>
        public static void SetLinkParam(HtmlAnchor link, string name, string value)
        {
            string href = link.HRef ?? String.Empty;
            int queryStart = href.IndexOf('?');
            var query = HttpUtility.ParseQueryString(queryStart < 0 ? String.Empty : href.Substring(queryStart + 1));
            query[name] = value;
            link.HRef = (queryStart < 0 ? href : href.Substring(0, queryStart)) + "?" + query;
        }

        /// <summary>
        /// Fills the list with the items' valueField/textField, after an empty "choose" item when addEmpty, and selects
        /// selectedValue when the list has it.
        /// </summary>
        public static void SetComboData(ListControl list, IEnumerable data, bool addEmpty, string valueField, string textField, string selectedValue = "")
        {
            list.DataSource = data;
            list.DataValueField = valueField;
            list.DataTextField = textField;
            list.DataBind();
            if (addEmpty)
                list.Items.Insert(0, new ListItem(Resources.ProjectManagementUI.Common_Choose, String.Empty));
            if (!String.IsNullOrEmpty(selectedValue) && list.Items.FindByValue(selectedValue) != null)
                list.SelectedValue = selectedValue;
        }

        /// <summary>
        /// SetComboData for a RadComboBox; selectFirst selects the first item when no value is given.
        /// </summary>
        public static void SetTelerikComboData(RadComboBox combo, IEnumerable data, bool addEmpty, string valueField, string textField, bool selectFirst = false, string selectedValue = "")
        {
            combo.DataSource = data;
            combo.DataValueField = valueField;
            combo.DataTextField = textField;
            combo.DataBind();
            if (addEmpty)
                combo.Items.Insert(0, new RadComboBoxItem(Resources.ProjectManagementUI.Common_Choose, String.Empty));
            if (!String.IsNullOrEmpty(selectedValue))
                combo.SelectedValue = selectedValue;
            else if (selectFirst && combo.Items.Count > 0)
                combo.SelectedIndex = 0;
        }

        /// <summary>
        /// The priorities (EnumPriority), by id, in the UI language.
        /// </summary>
        public static void SetPriorityComboBox(RadComboBox combo)
        {
            SetTelerikComboData(combo, new GenericRepository<EnumPriority>().GetAll(true), true, "Id", "NameLocalized");
        }

        /// <summary>
        /// The active currencies, by id.
        /// </summary>
        public static void SetCurrencyComboBox(RadComboBox combo)
        {
            SetTelerikComboData(combo, new GenericRepository<Currency>().GetAll(false), true, "Id", "Name");
        }

        /// <summary>
        /// High, medium and low (ids of Repository.Enumerators.Priority and Influence) as Id/Name items.
        /// </summary>
        public static IEnumerable GetHighMediumLowDropDownData()
        {
            return new[]
            {
                new { Id = (long)Enumerators.Priority.High, Name = Resources.ProjectManagementUI.Common_High1 },
                new { Id = (long)Enumerators.Priority.Normal, Name = Resources.ProjectManagementUI.Common_Medium },
                new { Id = (long)Enumerators.Priority.Low, Name = Resources.ProjectManagementUI.Common_Low }
            };
        }

        // English words have no grammatical gender: the same items.
        public static IEnumerable GetHighMediumLowDropDownDataInFemaleGender()
        {
            return GetHighMediumLowDropDownData();
        }

        /// <summary>
        /// Adds the filter of the dashboard list (the page's ?type=: today, soon, late, finished, ...) to its heading.
        /// </summary>
        public static void SetPageTitleToDashboardList(HtmlGenericControl pageTitle, string type)
        {
            SetPageTitleToFilter(pageTitle, type);
        }

        public static void SetPageTitleToProjectDashboardList(HtmlGenericControl pageTitle, string type)
        {
            SetPageTitleToFilter(pageTitle, type);
        }

        public static void SetPageTitleToProjectDojoList(HtmlGenericControl pageTitle, string type)
        {
            SetPageTitleToFilter(pageTitle, type);
        }

        private static void SetPageTitleToFilter(HtmlGenericControl pageTitle, string type)
        {
            string filter = Resources.ProjectManagementUI.ResourceManager.GetString("Dashboard_" + type);
            if (String.IsNullOrEmpty(filter))
                return;
            string title = pageTitle.InnerText.Trim();
            pageTitle.InnerText = title.Length == 0 ? filter : title + " - " + filter;
        }
    }
}
