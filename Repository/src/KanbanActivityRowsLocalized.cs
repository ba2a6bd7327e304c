/*
 * Plain data holder with an id and two text values, row and type; it has no logic.
 */
using System.Linq.Expressions;
using System.Transactions;
using Utilities;
using Newtonsoft.Json;

namespace Repository
{
    public class KanbanActivityRowsLocalized
    {
        public long id { get; set; }
        public string row { get; set; }
        public string type { get; set; }        
    }
}
