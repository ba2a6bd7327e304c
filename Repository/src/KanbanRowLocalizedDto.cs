/*
 * Plain data holder for one row: parent id, name, description, type, Boja and two integer
 * positions.
 */
using System;
using System.Data.Objects.SqlClient;
using Utilities;

namespace Repository
{
    public class KanbanRowLocalizedDto
    {
        public long ParentId { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public int RowIndex { get; set; }
        public int RowOrdinalNumber { get; set; }
        public string Type { get; set; }
        public string Boja { get; set; }
    }
}
