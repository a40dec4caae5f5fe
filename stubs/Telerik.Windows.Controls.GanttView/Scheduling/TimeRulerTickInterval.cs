// Stand-in for Telerik UI for WPF's TimeRulerTickInterval: the step of a time ruler's ticks.

namespace Telerik.Windows.Controls.Scheduling
{
    /// <summary>
    /// A fixed set of named singletons with a private constructor, compared by reference; ToString
    /// gives the member name, so Hour prints "Hour".
    /// </summary>
    public class TimeRulerTickInterval
    {
        private TimeRulerTickInterval(string name)
        {
            Name = name;
        }

        public static TimeRulerTickInterval Auto { get; } = new TimeRulerTickInterval(nameof(Auto));

        public static TimeRulerTickInterval FiveteenMinutes { get; } = new TimeRulerTickInterval(nameof(FiveteenMinutes));

        public static TimeRulerTickInterval Hour { get; } = new TimeRulerTickInterval(nameof(Hour));

        public static TimeRulerTickInterval Hours { get; } = new TimeRulerTickInterval(nameof(Hours));

        public static TimeRulerTickInterval Days { get; } = new TimeRulerTickInterval(nameof(Days));

        public static TimeRulerTickInterval Week { get; } = new TimeRulerTickInterval(nameof(Week));

        public static TimeRulerTickInterval Month { get; } = new TimeRulerTickInterval(nameof(Month));

        public static TimeRulerTickInterval Quarter { get; } = new TimeRulerTickInterval(nameof(Quarter));

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
