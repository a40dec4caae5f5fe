// Stand-in for Telerik UI for WPF's StyleManager: the theme of a control (the theme name is kept; the stand-in has one look).
using System.Windows;

namespace Telerik.Windows.Controls
{
    public static class StyleManager
    {
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(string), typeof(StyleManager), new PropertyMetadata(null));

        public static string GetTheme(DependencyObject element)
        {
            return (string)element.GetValue(ThemeProperty);
        }

        public static void SetTheme(DependencyObject element, string value)
        {
            element.SetValue(ThemeProperty, value);
        }
    }
}
