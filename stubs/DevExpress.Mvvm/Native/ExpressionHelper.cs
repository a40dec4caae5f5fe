// Stand-in for the DevExpress MVVM library's ExpressionHelper: reads property names from lambda expressions.
using System;
using System.Linq.Expressions;

namespace DevExpress.Mvvm.Native
{
    public static class ExpressionHelper
    {
        /// <summary>
        /// The name of the property the expression reads, e.g. "Title" for x => x.Title.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            Expression body = expression.Body;
            UnaryExpression unary = body as UnaryExpression;
            if (unary != null && unary.NodeType == ExpressionType.Convert)
                body = unary.Operand;
            MemberExpression member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression must read a property.", nameof(expression));
            return member.Member.Name;
        }
    }
}
