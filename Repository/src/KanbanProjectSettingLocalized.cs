/*
 * Plain settable data holder for one column setting: ids linking it to a column, project and
 * color, the column's name, description and color text, a hide flag and an ordinal number.
 */
using Utilities;
using System.Data.Objects.SqlClient;

namespace Repository
{
    public class KanbanProjectSettingLocalized
    {
        public long id { get; set; }
        public long columnid { get; set; }
        public string columnname { get; set; }
        public string columndescriptionlocalized { get; set; }
        public long projectid { get; set; }
        public string columncolor { get; set; }
        public string colorname { get; set; }
        public long colorid { get; set; }
        public bool hide { get; set; }
        public int ordinalnumber { get; set; }
    }
}
