using System;
using System.Globalization;

namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Bounds a date view-model property: the earliest or latest accepted date, made of the given year, month
    /// and day (today's for a part that is not given) at the given hour.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class DateValidationAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets which bound this is.
        /// </summary>
        public DateValidationType Destination { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="YearLimit"/> applies.
        /// </summary>
        public DateLimitType YearLimitType { get; set; }

        /// <summary>
        /// Gets or sets the year of the bound.
        /// </summary>
        public int YearLimit { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="MonthLimit"/> applies.
        /// </summary>
        public DateLimitType MonthLimitType { get; set; }

        /// <summary>
        /// Gets or sets the month of the bound.
        /// </summary>
        public int MonthLimit { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="DayLimit"/> applies.
        /// </summary>
        public DateLimitType DayLimitType { get; set; }

        /// <summary>
        /// Gets or sets the day of the bound (past the month's last day, the last day).
        /// </summary>
        public int DayLimit { get; set; }

        /// <summary>
        /// Gets or sets the hour of the bound (0 the start of the day, 24 its end).
        /// </summary>
        public int SetTime { get; set; }

        /// <summary>
        /// Gets or sets whether the greatest date value (meaning "no end") is accepted.
        /// </summary>
        public bool AllowMaxDate { get; set; }

        /// <summary>
        /// Gets the bound for today.
        /// </summary>
        public DateTime GetBound()
        {
            var today = DateTime.Today;
            var year = YearLimitType == DateLimitType.Limited ? YearLimit : today.Year;
            var month = MonthLimitType == DateLimitType.Limited ? MonthLimit : today.Month;
            var day = DayLimitType == DateLimitType.Limited ? DayLimit : today.Day;
            year = Math.Max(1, Math.Min(9999, year));
            month = Math.Max(1, Math.Min(12, month));
            day = Math.Max(1, Math.Min(DateTime.DaysInMonth(year, month), day));
            var date = new DateTime(year, month, day);
            var hours = Math.Max(0, Math.Min(24, SetTime));
            return hours == 24 ? date.AddDays(1).AddTicks(-1) : date.AddHours(hours);
        }

        /// <summary>
        /// Checks a value and returns the error message, or null when it is within the bound (or empty).
        /// </summary>
        /// <param name="value">The value (a date, or null).</param>
        /// <param name="displayName">The name of the property shown in the message.</param>
        public string GetError(object value, string displayName)
        {
            if (!(value is DateTime))
            {
                return null;
            }

            var date = (DateTime)value;
            if (AllowMaxDate && date.Date == DateTime.MaxValue.Date)
            {
                return null;
            }

            var bound = GetBound();
            if (Destination == DateValidationType.MinimumDate && date < bound)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} must not be before {1:d}.", displayName, bound);
            }

            if (Destination == DateValidationType.MaximumDate && date > bound)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} must not be after {1:d}.", displayName, bound);
            }

            return null;
        }
    }
}
