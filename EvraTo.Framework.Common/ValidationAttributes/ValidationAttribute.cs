using System;

namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Marks a view-model property that must have a value; the wrapper adds the rule to its validation rules.
    /// The message is a format whose {0} is the field name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ValidationAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="level">When the rule is checked.</param>
        /// <param name="fieldName">The field name shown in the message.</param>
        /// <param name="message">The message format; {0} is the field name.</param>
        public ValidationAttribute(CustomValidationLevel level, string fieldName, string message)
        {
            Level = level;
            FieldName = fieldName;
            Message = message;
        }

        /// <summary>
        /// Gets when the rule is checked.
        /// </summary>
        public CustomValidationLevel Level { get; }

        /// <summary>
        /// Gets the field name shown in the message.
        /// </summary>
        public string FieldName { get; }

        /// <summary>
        /// Gets the message format; {0} is the field name.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Checks a value and returns the error message, or null when it has a value.
        /// </summary>
        /// <param name="value">The value of the property.</param>
        public string GetError(object value)
        {
            var text = value as string;
            var isMissing = value == null || (text != null && string.IsNullOrWhiteSpace(text));
            return isMissing ? string.Format(Message ?? "{0} is required.", FieldName) : null;
        }
    }
}
