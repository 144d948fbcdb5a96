/*
 * Mutable holder for one calendar entry. Its constructor copies all nine arguments unchanged into
 * the same-named public properties, and every property can still be set afterwards.
 */
using System;

namespace Elojegyzes.Models
{
    public class CalendarView
    {
        /// <summary>
        /// Each argument is stored as given. No relation between day, FirstMonth and EndMonth is
        /// computed or enforced here.
        /// </summary>
        public CalendarView(int nap, DateTime day, string dayName, string info, DateTime FirstMonth, DateTime EndMonth, string Tipus, decimal id, string hova)
        {
            this.nap = nap;
            this.day = day;
            this.dayName = dayName;
            this.info = info;
            this.FirstMonth = FirstMonth;
            this.EndMonth = EndMonth;
            this.Tipus = Tipus;
            this.id = id;
            this.hova = hova;
        }

        public int nap { get; set; }
        public DateTime day { get; set; }
        public string dayName { get; set; }
        public string info { get; set; }
        /// <summary>
        /// The two month bounds are plain DateTime values taken straight from the caller.
        /// </summary>
        public DateTime FirstMonth { get; set; }
        public DateTime EndMonth { get; set; }
        public string Tipus { get; set; }
        public decimal id { get; set; }
        public string hova { get; set; }

    }

}
