/*
 * Carries one project with its number, name, project manager, optional start and end dates,
 * archived and priority as strings, and an integer progress. It holds data only.
 */
using ProjectManagement.Model.EntityDataModel;
using System;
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
    public class ProjectWithProgres
    {

        public long id { get; set; }

        public string projectnumber { get; set; }

        public string name { get; set; }

        public string projectmanager { get; set; }

        /// <summary>
        /// Nullable, so a project without a date keeps null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string archived { get; set; }

        public string priority { get; set; }

        public int progress { get; set; }
    }
}
