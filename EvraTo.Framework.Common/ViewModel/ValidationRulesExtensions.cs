using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Adds validation rules keyed by a property named in an expression (<c>() => Name</c>).
    /// </summary>
    public static class ValidationRulesExtensions
    {
        /// <summary>
        /// Adds the rule for the property the expression names.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="rules">The rules by property name.</param>
        /// <param name="property">An expression naming the property.</param>
        /// <param name="rule">The rule: the error message, or null when valid.</param>
        public static void Add<T>(this Dictionary<string, Func<string>> rules, Expression<Func<T>> property, Func<string> rule)
        {
            var body = property.Body as MemberExpression ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The expression must name a property.", nameof(property));
            }

            rules.Add(body.Member.Name, rule);
        }
    }
}
