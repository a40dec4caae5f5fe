/*
 * A dated category count whose Total is derived from Open and Closed, while Percentage is set
 * independently.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class HazardousOccurence
    {
        public DateTime Date { get; set; }

        public string Category { get; set; }

        public int Open { get; set; }

        public int Closed { get; set; }

        public int Total
        {
            get
            {
                // Computed on every read and never stored; for example, 3 open and 5 closed gives
                // 8.
                return (Open + Closed);
            }
        }

        public int Percentage { get; set; }
    }
}
