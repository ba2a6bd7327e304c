/*
 * Two property-only classes that each hold one risk row for display. The fields are an id, risk
 * and project names, a nullable influence level with its name and title, an optional resolve-by
 * date, a closed flag and a user id. Neither class has logic, and the second repeats every field
 * of the first and adds a username.
 */
using System;

namespace Repository
{
    public class RiskDisplay
    {
        public long Id
        {
            get;
            set;
        }
        public string RiskName
        {
            get;
            set;
        }
        public string ProjectName
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so a risk without an influence level holds null instead of zero.
        /// </summary>
        public int? Influence
        {
            get;
            set;
        }
        public string InfluenceName
        {
            get;
            set;
        }
        public string InfluenceTitle
        {
            get;
            set;
        }
        /// <summary>
        /// Null when no resolve-by date is set.
        /// </summary>
        public DateTime? ResolveUntil
        {
            get;
            set;
        }
        public bool IsClosed
        {
            get;
            set;
        }
        public long UserId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Does not derive from RiskDisplay, so neither type can stand in for the other.
    /// </summary>
    public class RiskDisplayDojo
    {
        public long Id
        {
            get;
            set;
        }
        public string RiskName
        {
            get;
            set;
        }
        public string ProjectName
        {
            get;
            set;
        }
        public int? Influence
        {
            get;
            set;
        }
        public string InfluenceName
        {
            get;
            set;
        }
        public string InfluenceTitle
        {
            get;
            set;
        }
        public DateTime? ResolveUntil
        {
            get;
            set;
        }
        public bool IsClosed
        {
            get;
            set;
        }
        public long UserId
        {
            get;
            set;
        }
        /// <summary>
        /// The only member that RiskDisplay lacks.
        /// </summary>
        public string username
        {
            get;
            set;
        }
    }
}
