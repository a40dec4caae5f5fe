namespace EvraTo.Framework.SalesInvoicing.Model
{
    using System;

    /// <summary>
    /// handle the getting date calculation
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Gets the next day occurance based on the parameter.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="dayOfWeek">The day of week.</param>
        /// <param name="weekDayOccurrence">The week day occurance.</param>
        /// <returns>Next available day</returns>
        public static DateTime NextDayOfWeekOccurance(this DateTime date, DayOfWeek dayOfWeek, int weekDayOccurrence)
        {
            // Occurrences are counted from the given date, not from the start of the month. If the
            // wanted day is earlier in the week than the date, it first falls in the following
            // week, which is why a full seven days is added per occurrence. Example: from a
            // Wednesday (3) asking for Monday (1), occurrence 1: 7 + 1 - 3 = 5 days ahead. Asking
            // for Friday (5), occurrence 2: 7 + 5 - 3 = 9 days ahead. If the wanted day equals the
            // date's own weekday and occurrence is 1, the offset is 0 and the date itself is
            // returned.
            var nextPotentialDate = date.AddDays(
                (dayOfWeek < date.DayOfWeek ? 7 * weekDayOccurrence : 7 * (weekDayOccurrence - 1)) + (int)dayOfWeek - (int)date.DayOfWeek);

            //Check whether the date falls in teh same after the addition like for the 5th day of the week it goes to the other month hence change will be required.
            if (weekDayOccurrence > 4 && nextPotentialDate.Month != date.Month)
            {
                // This only runs for an occurrence above 4 when the result has spilled into
                // another month. It steps back exactly one week, once, to the previous occurrence
                // of the same weekday.
                nextPotentialDate = nextPotentialDate.AddDays(-7);
            }

            // The time of day in the input is kept, because only AddDays is applied to it.
            return nextPotentialDate;
        }

        /// <summary>
        /// Gets the next day based on the parameter.
        /// </summary>
        public static DateTime NextDayOfWeek(this DateTime date, DayOfWeek dayOfWeek)
        {
            // Subtracting two DayOfWeek values gives an int, with Sunday as 0. If the wanted day
            // is the date's own weekday, the offset is 0 and the same date comes back. Example:
            // from a Wednesday (3) asking for Monday (1): 7 + 1 - 3 = 5 days ahead.
            return date.AddDays((dayOfWeek < date.DayOfWeek ? 7 : 0) + dayOfWeek - date.DayOfWeek);
        }
    }
}
