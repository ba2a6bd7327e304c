/*
 * Offers a language drop-down only when the Multilingual setting is true. In that case the list is
 * filled from the repository on first load and preselects the session's lang value; otherwise the
 * whole control is hidden.
 */
using GUI.Helpers;
using GUI.Shared;
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities;

namespace GUI.Controls
{
    public class LanguageBox : BaseUserControl
    {
        #region Controls

        protected Literal Literal5;
        protected DropDownList ddlLanguage;

        #endregion

        #region Private fields

        CodeTableRepository repo = new CodeTableRepository();

        #endregion

        #region Protected

        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToBoolean turns a null setting into false, and text other than true or false
            // throws.
            if (Convert.ToBoolean(Utilities.Config.ConfigurationReader.Get("Multilingual")))
            {
                if (!IsPostBack)
                {
                    SetLangCombo();
                }
            }
            else
            {
                Visible = false;
            }
        }
        #endregion

        #region Public methods

         
        /// <summary>
        /// Loads every language and binds it using the Code and Name fields. Because the method is
        /// public, it can also be called outside Page_Load to rebind the list.
        /// </summary>
        public void SetLangCombo()
        {
            var languages = repo.GetAllLanguages();
            GuiHelpers.SetComboData(ddlLanguage, languages, false, "Code", "Name", "");

            // Only a lang value already stored in session changes the selection made by binding.
            if (Session["lang"] != null)
            {
                ddlLanguage.SelectedValue = Session["lang"].ToString();
            }
        }

        #endregion

    }
}
