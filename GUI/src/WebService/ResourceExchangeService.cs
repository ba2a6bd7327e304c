/*
 * Exposes one GET-callable script method that, given a project resource id and a language id,
 * returns that resource's value, cost and localized value name for AJAX callers. The language id
 * is first resolved to a language code, which then drives the localized lookup.
 */
using System;
using GUI.Helpers;
using Repository;
using Resources;
using Telerik.Web.UI;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.UI;
using ProjectManagement.Model.EntityDataModel;

namespace GUI.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ResourceExchangeService : System.Web.Services.WebService
    {
        private ProjectRepository repo;

        public ResourceExchangeService()
        {
            repo = new ProjectRepository();
        }

        /// <summary>
        /// Servis za dobijanje cost-a na osnovu id-a resursa - koristi se za ajax
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(UseHttpGet = true)]
        public AjaxResourceData GetCostValue(long id, string lang)
        {
            AjaxResourceData toReturn = new AjaxResourceData();

            // Convert.ToInt64 throws when lang is not numeric.
            var language = repo.GetLanguageCodeById(Convert.ToInt64(lang));

            var resources = repo.GetProjectResourceByIdNameLocalized(id, language.Code);

            // When no resource matches, an object with empty strings and a cost of 0 is returned
            // instead of null, so the caller always receives all three fields.
            if (resources != null)
            {
                toReturn.Value = resources.value.ToString();
                toReturn.Cost = Convert.ToDouble(resources.cost);
                toReturn.ValueNamed = resources.resourcevaluenamelocalized;
            }
            else
            {
                toReturn.Value = "";
                toReturn.Cost = 0;
                toReturn.ValueNamed = "";
            }


            return toReturn;
        }
    }
}
