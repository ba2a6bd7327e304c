/*
 * Wraps a single list of resource ids, null until assigned.
 */
using System.Collections.Generic;

namespace GUI.Pages
{
    public class resourceAuto
    {
        public List<int> resourceId { get; set; }
    }
}
