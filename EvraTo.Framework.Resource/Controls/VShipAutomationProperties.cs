/*
 * An attached property that mirrors its value into AutomationProperties.AutomationId: setting it
 * through SetAutomationId or in XAML raises OnAutomationIdChanged, which copies the new value onto
 * the same element.
 */
using System.Windows;
using System.Windows.Automation;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Attached AutomationId for UI automation: sets the element's automation id.
    /// </summary>
    public static class VShipAutomationProperties
    {
        public static readonly DependencyProperty AutomationIdProperty = DependencyProperty.RegisterAttached(
            "AutomationId",
            typeof(string),
            typeof(VShipAutomationProperties),
            new PropertyMetadata(null, OnAutomationIdChanged));

        public static string GetAutomationId(DependencyObject element)
        {
            return (string)element.GetValue(AutomationIdProperty);
        }

        public static void SetAutomationId(DependencyObject element, string value)
        {
            element.SetValue(AutomationIdProperty, value);
        }

        private static void OnAutomationIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value, as when the property is cleared back to its default, is written as an
            // empty string rather than null.
            AutomationProperties.SetAutomationId(d, (string)e.NewValue ?? string.Empty);
        }
    }
}
