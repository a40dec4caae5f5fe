/*
 * A tab item whose HeaderText is copied into Header by a change callback, as long as Header is
 * still empty or a text.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A tab whose header is a text (HeaderText).
    /// </summary>
    public class VTabItem : TabItem
    {
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
            "HeaderText",
            typeof(string),
            typeof(VTabItem),
            new PropertyMetadata(default(string), OnHeaderTextChanged));

        /// <summary>
        /// Header text of the tab.
        /// </summary>
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        private static void OnHeaderTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (VTabItem)d;
            // A header that is not a string, such as an element set in XAML, is kept, and
            // HeaderText then has no visible effect. A null header or a string header is replaced.
            if (item.Header == null || item.Header is string)
            {
                item.Header = e.NewValue;
            }
        }
    }
}
