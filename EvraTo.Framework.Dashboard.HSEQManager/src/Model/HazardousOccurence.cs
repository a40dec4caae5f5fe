/*
 * Holds one dated category row of open and closed counts. Total is computed from them, while
 * Percentage is stored separately.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    public class HazardousOccurence
    {
        public DateTime Date { get; set; }
        public string Category { get; set; }
        public int Open { get; set; }
        public int Closed { get; set; }
        public int Total
        {
            get { return Open + Closed; }
        }

        public int Percentage { get; set; }
    }
}
