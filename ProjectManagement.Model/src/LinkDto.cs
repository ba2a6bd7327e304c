/*
 * Converts between ActivityPreprocess records and a flat id/type/source/target shape through
 * explicit casts in both directions, with ActivityId mapped to source and ReferingActivityId
 * mapped to target.
 */
using System;


namespace ProjectManagement.Model.EntityDataModel
{
    public class LinkDto
    {
        public int id { get; set; }
        public string type { get; set; }
        public int source { get; set; }
        public int target { get; set; }

        public LinkDto()
        {
        }

        public static explicit operator LinkDto(ActivityPreprocess link)
        {
            return new LinkDto
            {
                id = Convert.ToInt32(link.Id),
                type = Convert.ToString(link.PreprocessType),
                source = Convert.ToInt32(link.ActivityId),
                target = Convert.ToInt32(link.ReferingActivityId)
            };
        }

        public static explicit operator ActivityPreprocess(LinkDto link)
        {
            // The type text is parsed back with Convert.ToInt64, so a null type yields 0 and
            // non-numeric text throws FormatException.
            return new ActivityPreprocess
            {
                Id = link.id,
                PreprocessType = Convert.ToInt64(link.type),
                ActivityId = link.source,
                ReferingActivityId = link.target
            };
        }
    }
}
