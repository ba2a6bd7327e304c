/*
 * Plain data holder carrying a single user id.
 */
using Utilities;
using System.Data.Objects.SqlClient;

namespace Repository
{
    public class UserInProjectSettings
    {
        public long userid { get; set; }
    }
}
