using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A combo box of check boxes; EmptyText shows while nothing is chosen.
    /// </summary>
    public class VCheckComboBox : ComboBox
    {
        public static readonly DependencyProperty EmptyTextProperty = DependencyProperty.Register(
            "EmptyText",
            typeof(string),
            typeof(VCheckComboBox),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Text shown while nothing is chosen.
        /// </summary>
        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(object),
            typeof(VCheckComboBox),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// Caption of the field.
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
    }
}
