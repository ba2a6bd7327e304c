/*
 * Plain data holder carrying what is needed to display one alteration with its project and
 * priority details; the task number and both dates are optional, and it has no behaviour.
 */
using System;

namespace Repository
{
    public class AlterationDisplay
    {
        public long Id { get; set; }

        public string AlterationName { get; set; }

        public string ProjectName { get; set; }

        public long ProjectId { get; set; }

        public int? Task { get; set; }

        public string PriorityName { get; set; }

        public string PriorityTitle { get; set; }

        public DateTime? ResolveUntil { get; set; }

        public bool IsClosed { get; set; }

        public DateTime? DueDate { get; set; }
    }
}
