using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Hands a created view model its navigation context and parameter, and sets a view's data
    /// context. View models are reached by convention: a writable NavigationContext property of type
    /// <see cref="INavigationContext"/>, a writable Parameter property, and a RefreshAsync(object) or
    /// Refresh(object) method that loads the view model for the parameter.
    /// </summary>
    public static class ViewModelBinder
    {
        /// <summary>
        /// Gives <paramref name="viewModel"/> its context and parameter and starts its refresh.
        /// </summary>
        public static void Attach(object viewModel, INavigationContext navigationContext, object parameter)
        {
            if (viewModel == null)
            {
                return;
            }

            var type = viewModel.GetType();
            var contextProperty = type.GetProperty("NavigationContext", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (navigationContext != null && contextProperty != null && contextProperty.CanWrite && contextProperty.PropertyType.IsAssignableFrom(navigationContext.GetType()))
            {
                contextProperty.SetValue(viewModel, navigationContext);
            }

            var parameterProperty = type.GetProperty("Parameter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (parameter != null && parameterProperty != null && parameterProperty.CanWrite && parameterProperty.PropertyType.IsInstanceOfType(parameter))
            {
                parameterProperty.SetValue(viewModel, parameter);
            }

            var refreshAsync = type.GetMethod("RefreshAsync", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(object) }, null);
            if (refreshAsync != null)
            {
                if (refreshAsync.Invoke(viewModel, new[] { parameter }) is Task task)
                {
                    task.ContinueWith(t => GC.KeepAlive(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                }

                return;
            }

            var refresh = type.GetMethod("Refresh", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(object) }, null);
            refresh?.Invoke(viewModel, new[] { parameter });
        }

        /// <summary>
        /// Sets the data context of a WPF view.
        /// </summary>
        public static void SetDataContext(object view, object viewModel)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }
        }

        /// <summary>
        /// Gets the data context of a WPF view, or null.
        /// </summary>
        public static object GetDataContext(object view)
        {
            return (view as FrameworkElement)?.DataContext;
        }
    }
}
