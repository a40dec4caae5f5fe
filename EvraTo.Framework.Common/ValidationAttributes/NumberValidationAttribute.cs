using System;
using System.Globalization;

namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Validates a numeric view-model property: its sign, its maximum and its number of decimal places.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class NumberValidationAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets which numbers are accepted.
        /// </summary>
        public NumberValidationType Destination { get; set; }

        /// <summary>
        /// Gets or sets whether a special number (no value) is accepted.
        /// </summary>
        public bool AllowSpecialNumber { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="MaxLimit"/> applies.
        /// </summary>
        public NumberLimitType MaxLimitType { get; set; }

        /// <summary>
        /// Gets or sets the greatest accepted value.
        /// </summary>
        public double MaxLimit { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="DecimalPlace"/> applies.
        /// </summary>
        public NumberLimitType DecimalPlaceLimitType { get; set; }

        /// <summary>
        /// Gets or sets the greatest accepted number of decimal places.
        /// </summary>
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Gets or sets the message shown when the value is not accepted.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Checks a value and returns the error message, or null when it is accepted.
        /// </summary>
        /// <param name="value">The value (a number, or null).</param>
        /// <param name="displayName">The name of the property shown in the message.</param>
        public string GetError(object value, string displayName)
        {
            if (value == null)
            {
                return AllowSpecialNumber ? null : Format("{0} is required.", displayName);
            }

            var number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (Destination == NumberValidationType.MustNotBeZeroOrNegative && number <= 0)
            {
                return Format("{0} must be greater than zero.", displayName);
            }

            if (MaxLimitType == NumberLimitType.Limited && (double)number > MaxLimit)
            {
                return Format("{0} must not be greater than " + MaxLimit.ToString(CultureInfo.CurrentCulture) + ".", displayName);
            }

            if (DecimalPlaceLimitType == NumberLimitType.Limited && CountDecimalPlaces(number) > DecimalPlace)
            {
                return Format("{0} must not have more than " + DecimalPlace + " decimal places.", displayName);
            }

            return null;
        }

        private string Format(string defaultMessage, string displayName)
        {
            return string.Format(CultureInfo.CurrentCulture, Message ?? defaultMessage, displayName);
        }

        private static int CountDecimalPlaces(decimal number)
        {
            var text = (number % 1).ToString(CultureInfo.InvariantCulture).TrimEnd('0');
            var point = text.IndexOf('.');
            return point < 0 ? 0 : text.Length - point - 1;
        }
    }
}
