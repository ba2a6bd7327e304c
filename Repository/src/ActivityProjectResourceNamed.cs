/*
 * Holds one row linking an activity, a project and a resource, with the resource's type and value,
 * their localized names, and a cost and a project cost. It has no behavior, only settable
 * properties.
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
    public class ActivityProjectResourceNamed
    {
        public long id { get; set; }
        public long projectid { get; set; }
        public long resourceid { get; set; }
        public long activityid { get; set; }
        public string resourcename { get; set; }
        public long resourcetypeid { get; set; }
        public string resourcetypenamelocalized { get; set; }
        public long projectresourceid { get; set; }
        public string resourcedescription { get; set; }
        /// <summary>
        /// The only nullable number here, so a missing amount stays distinct from zero.
        /// </summary>
        public decimal? amount { get; set; }
        public long value { get; set; }
        public string resourcevaluenamelocalized { get; set; }
        public decimal cost { get; set; }
        public decimal projectcost { get; set; }
    }
}
