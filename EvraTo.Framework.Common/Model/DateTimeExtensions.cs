using System;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// Helpers for dates sent to the services.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The same date and time with no kind (neither local nor UTC), so it is sent as written.
        /// </summary>
        public static DateTime WithoutKind(this DateTime value)
        {
            return DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
        }
    }
}
