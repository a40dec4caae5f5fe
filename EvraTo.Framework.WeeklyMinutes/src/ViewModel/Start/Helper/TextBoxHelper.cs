/*
 * Defines an attached bool property, IsSpaceWrap, for TextBox controls. When the property changes,
 * its callback subscribes a TextChanged handler on the box. From then on, every edit rewrites each
 * ordinary space as a non-breaking space and puts the caret back where it was.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel.Start.Helper
{
    public class TextBoxHelper
    {
        public static readonly DependencyProperty IsSpaceWrapProperty = DependencyProperty.RegisterAttached("IsSpaceWrap", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false, SetSpaceWrap));

        public static bool GetIsSpaceWrap(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSpaceWrapProperty);
        }

        public static void SetIsSpaceWrap(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSpaceWrapProperty, value);
        }

        private static void SetSpaceWrap(DependencyObject d, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (d is TextBox container)
            {
                container.TextChanged += TextBox_TextChanged;
            }
        }

        private static void TextBox_TextChanged(object sender, TextChangedEventArgs eventArgs)
        {
            var source = sender as TextBox;
            var cursor = source.CaretIndex;
            source.Text = source.Text.Replace(" ", "\u00A0");
            source.CaretIndex = cursor;
        }
    }
}
