/*
 * Carries one resource of a project, with its type, value, localized names and cost, plus two
 * amounts, RealAmount and PlanedAmount. It has no logic, only settable properties.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using Utilities;
using Newtonsoft.Json;

namespace Repository
{
    public class ProjectResourceNamed
    {
        public long id { get; set; }
        public long projectid { get; set; }
        public long resourceid { get; set; }
        public string resourcename { get; set; }
        public long resourcetypeid { get; set; }
        public string resourcetypenamelocalized { get; set; }
        public long value { get; set; }
        public string resourcevaluenamelocalized { get; set; }
        public decimal cost { get; set; }
        /// <summary>
        /// Non-nullable, so an absent amount reads as 0 rather than null.
        /// </summary>
        public decimal RealAmount { get; set; }
        public decimal PlanedAmount { get; set; }
    }
}
