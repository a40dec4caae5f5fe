/*
 * Setting UpdateDataContextOnLoadFor to a resource key on a FrameworkElement makes that element
 * copy its own DataContext to the FrameworkElement found under that key, right away and again
 * whenever its DataContext changes.
 */
using System.Windows;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper
{
    public static class UIHelper
    {
        public static readonly DependencyProperty UpdateDataContextOnLoadForProperty = DependencyProperty.RegisterAttached("UpdateDataContextOnLoadFor", typeof(string), typeof(UIHelper), new PropertyMetadata(string.Empty, OnUpdateDataContextOnLoadForChanged));

        public static string GetUpdateDataContextOnLoadFor(DependencyObject obj)
        {
            return (string)obj.GetValue(UpdateDataContextOnLoadForProperty);
        }

        public static void SetUpdateDataContextOnLoadFor(DependencyObject obj, string value)
        {
            obj.SetValue(UpdateDataContextOnLoadForProperty, value);
        }

        private static void OnUpdateDataContextOnLoadForChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            // Blank keys, including the empty default, and sources that are not FrameworkElements
            // are ignored.
            if (eventArg.NewValue != null && eventArg.NewValue is string && !string.IsNullOrWhiteSpace((eventArg.NewValue as string))
                && source != null && source is FrameworkElement)
            {
                FrameworkElement actSource = source as FrameworkElement;
                if (actSource != null)
                {
                    DependencyPropertyChangedEventHandler loadHandler = null;
                    loadHandler = (s, arg) =>
                    {
                        // The key is looked up from the element on every run; if no resource or a
                        // non-FrameworkElement is found, nothing happens.
                        object resource = (source as FrameworkElement).TryFindResource((eventArg.NewValue as string));
                        if (resource != null && resource is FrameworkElement)
                        {
                            FrameworkElement resourceElement = resource as FrameworkElement;
                            resourceElement.DataContext = actSource.DataContext;
                        }
                    };

                    // Running the handler once before subscribing copies the current DataContext
                    // immediately; the handler keeps the key from this change's arguments for
                    // later DataContextChanged events.
                    loadHandler(null, new DependencyPropertyChangedEventArgs());
                    actSource.DataContextChanged += loadHandler;
                }
            }
        }
    }
}
