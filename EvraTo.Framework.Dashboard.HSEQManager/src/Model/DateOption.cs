/*
 * Pairs a display label with a DateTime; both are set by the constructor and can still be changed
 * afterwards.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    public class DateOption
    {
        public DateOption(string label, DateTime range)
        {
            Label = label;
            Range = range;
        }
        public string Label { get; set; }
        public DateTime Range { get; set; }
    }
}
