/*
 * Pairs a display label with a single DateTime. The constructor sets both, but both stay writable
 * through their setters.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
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
