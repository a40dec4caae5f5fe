// Stand-in for the DevExpress MVVM library's ViewModelSource: builds the view model from the given constructor call.
using System;
using System.Linq.Expressions;

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        /// <summary>
        /// Runs the constructor expression and returns the view model it makes. No proxy type is
        /// generated, so the instance is of the declared type.
        /// </summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression)
        {
            if (constructorExpression == null)
                throw new ArgumentNullException(nameof(constructorExpression));
            return constructorExpression.Compile()();
        }
    }
}
