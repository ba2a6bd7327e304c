/*
 * Carries one resource of a project with its type, its value as both a number and valuecode, a
 * cost, RealAmount and PlanedAmount. It has only settable properties and no logic.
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
    public class ProjectResourceType
    {
        public long id { get; set; }
        public long projectid { get; set; }
        public long resourceid { get; set; }
        public string resourcename { get; set; }
        public long resourcetypeid { get; set; }
        public string resourcetypenamelocalized { get; set; }
        public long value { get; set; }
        public string valuecode { get; set; }
        public decimal cost { get; set; }
        public decimal RealAmount { get; set; }
        public decimal PlanedAmount { get; set; }
    }
}
