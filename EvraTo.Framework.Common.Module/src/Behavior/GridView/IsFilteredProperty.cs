using System.Windows;

namespace EvraTo.Framework.Common.Module.Behavior.GridView
{
    /// <summary>
    /// Attached flag marking a grid column whose rows take part in the view's filtering.
    /// </summary>
    public static class IsFilteredProperty
    {
        public static readonly DependencyProperty IsSetProperty = DependencyProperty.RegisterAttached(
            "IsSet",
            typeof(bool),
            typeof(IsFilteredProperty),
            new PropertyMetadata(false));

        public static bool GetIsSet(DependencyObject element)
        {
            return (bool)element.GetValue(IsSetProperty);
        }

        public static void SetIsSet(DependencyObject element, bool value)
        {
            element.SetValue(IsSetProperty, value);
        }
    }
}
