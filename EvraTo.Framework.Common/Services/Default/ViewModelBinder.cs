using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Hands a created view model its navigation context and parameter, and sets a view's data
    /// context. View models are reached by convention: HookContext(INavigationContext) (else a writable
    /// NavigationContext property) takes the context; OnNavigatedTo(object) (else a writable Parameter
    /// property with RefreshAsync(object) or Refresh(object)) loads the view model for the parameter.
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
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (navigationContext != null)
            {
                var hook = type.GetMethod("HookContext", Flags, null, new[] { typeof(INavigationContext) }, null);
                var contextProperty = type.GetProperty("NavigationContext", Flags);
                if (hook != null)
                {
                    hook.Invoke(viewModel, new object[] { navigationContext });
                }
                else if (contextProperty != null && contextProperty.CanWrite && contextProperty.PropertyType.IsAssignableFrom(navigationContext.GetType()))
                {
                    contextProperty.SetValue(viewModel, navigationContext);
                }
            }

            var navigatedTo = type.GetMethod("OnNavigatedTo", Flags, null, new[] { typeof(object) }, null);
            if (navigatedTo != null)
            {
                Observe(navigatedTo.Invoke(viewModel, new[] { parameter }) as Task);
                return;
            }

            // A typed tab or tile hides the base Parameter with its own, so the one that takes the parameter is set.
            var parameterProperty = type.GetProperties(Flags).FirstOrDefault(p => p.Name == "Parameter" && p.CanWrite && p.PropertyType.IsInstanceOfType(parameter));
            if (parameter != null && parameterProperty != null)
            {
                parameterProperty.SetValue(viewModel, parameter);
            }

            var refreshAsync = type.GetMethod("RefreshAsync", Flags, null, new[] { typeof(object) }, null);
            if (refreshAsync != null)
            {
                Observe(refreshAsync.Invoke(viewModel, new[] { parameter }) as Task);
                return;
            }

            var refresh = type.GetMethod("Refresh", Flags, null, new[] { typeof(object) }, null);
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

        private static void Observe(Task task)
        {
            task?.ContinueWith(t => GC.KeepAlive(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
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
