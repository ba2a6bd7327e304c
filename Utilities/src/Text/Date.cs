using System;

namespace Utilities.Text
{
    public static class Date
    {
        /// <summary>
        /// The last moment of the day of d, so that everything due that day compares as before or on it.
        /// </summary>
        public static DateTime GetFullDay(this DateTime d)
        {
            return d.Date.AddDays(1).AddTicks(-1);
        }
    }
}
