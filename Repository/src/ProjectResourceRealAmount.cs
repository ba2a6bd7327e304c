/*
 * Pairs a resource id with a RealAmount decimal. It has no logic, only two settable properties.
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
    public class ProjectResourceRealAmount
    {
        public long resourceid { get; set; }
        public decimal RealAmount { get; set; }
    }
}
