namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System;

    /// <summary>
    /// Rounds work and rest times outward to half-hour marks, start down and end up, so a recorded
    /// period never shrinks.
    /// </summary>
    public static class WorkAndRestDateCalculator
    {
        /// <summary>
        /// Get the Start date.
        /// </summary>
        /// <param name="source">The date to process.</param>
        /// <returns>Formatted date.</returns>
        public static DateTime GetStartDate(DateTime source)
        {
            //// Strip out the seconds.
            var sourceformatted = new DateTime(source.Date.Year, source.Date.Month, source.Date.Day, source.TimeOfDay.Hours, source.TimeOfDay.Minutes, 0);

            //// Round down the start time.
            return SubtractMinutesFromStartTime(sourceformatted);
        }

        /// <summary>
        /// Get the Completed date.
        /// </summary>
        /// <param name="source">The date to process.</param>
        /// <returns>Formatted date.</returns>
        public static DateTime GetCompletedDate(DateTime source)
        {
            //// Strip out the seconds.
            var sourceformatted = new DateTime(source.Date.Year, source.Date.Month, source.Date.Day, source.TimeOfDay.Hours, source.TimeOfDay.Minutes, 0);

            //// Do the rounup for EndTime
            return AddMinutesToEndTime(sourceformatted);
        }

        /// <summary>
        /// Round down the start time.
        /// </summary>
        /// <param name="startTime">The start date.</param>
        /// <returns>Formatted start date.</returns>
        private static DateTime SubtractMinutesFromStartTime(DateTime startTime)
        {
            // Minutes already on :00 or :30 are left as they are.
            if (startTime.Minute != 0 && startTime.Minute != 30)
            {
                var i = startTime.Minute;

                // Maps minutes 31–59 onto 1–29 so the subtraction lands on :30 rather than :00;
                // for example 10:47 becomes 10:30 and 10:12 becomes 10:00.
                if (i > 30)
                {
                    i -= 30;
                }

                if (i > 0)
                {
                    startTime = startTime.AddMinutes(-i);
                }
            }

            return startTime;
        }

        /// <summary>
        /// Roundup the endtime.
        /// </summary>
        /// <param name="endTime">The end date.</param>
        /// <returns>Formatted end date.</returns>
        private static DateTime AddMinutesToEndTime(DateTime endTime)
        {
            if (endTime.Minute != 0 && endTime.Minute != 30)
            {
                var i = endTime.Minute;

                // Distance to the next half-hour mark; for example 10:12 gains 18 minutes to reach
                // 10:30, and 10:47 gains 13 to reach 11:00, which can roll over into the next day.
                i = (i > 30 ? 60 : 30) - i;

                if (i > 0)
                {
                    endTime = endTime.AddMinutes(i);
                }
            }

            return endTime;
        }

        /// <summary>
        /// Calculate total hours.
        /// </summary>
        /// <param name="startTime">The start date.</param>
        /// <param name="completionTime">The complete date.</param>
        /// <returns>The total hour.</returns>
        public static decimal? GetTotalHours(DateTime startTime, DateTime completionTime)
        {
            // A completion time before the start gives a negative span, and the rounding below
            // then works toward zero.
            var time = completionTime - startTime;

            var i = Convert.ToDecimal(time.TotalHours);

            // The cast truncates toward zero, so ix keeps the whole hours and j keeps the
            // fractional part.
            var ix = (int)i;

            var j = i - ix;

            i = ix;

            // Any leftover fraction counts as exactly half an hour; for example 2.1 h and 2.9 h
            // both give 2.5.
            if (j > 0)
            {
                i = i + 0.5m;
            }

            // A zero total is returned as null, so callers see "no hours" rather than 0.
            if (i != 0)
            {
                return i;
            }

            return null;
        }
    }
}
