using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Names the specialised validation of a view-model property: the rule and the message that go with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class SpecialisedValidationAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="ruleName">The name of the rule.</param>
        /// <param name="messageName">The name of the message shown when the rule fails.</param>
        public SpecialisedValidationAttribute(string ruleName, string messageName)
        {
            RuleName = ruleName;
            MessageName = messageName;
        }

        /// <summary>
        /// Gets the name of the rule.
        /// </summary>
        public string RuleName { get; }

        /// <summary>
        /// Gets the name of the message shown when the rule fails.
        /// </summary>
        public string MessageName { get; }

        /// <summary>
        /// Gets or sets whether the rule is itself given by an attribute rather than by code.
        /// </summary>
        public bool IsAttribute { get; set; }
    }
}
