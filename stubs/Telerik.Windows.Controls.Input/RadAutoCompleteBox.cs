// Stand-in for Telerik UI for WPF's RadAutoCompleteBox: an editable box that narrows its items to those matching the typed text.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadAutoCompleteBox : ComboBox
    {
        /// <summary>
        /// SelectionMode is only stored here, and its default, Multiple, changes nothing: as a
        /// ComboBox this box keeps a single SelectedItem, while Telerik's box in Multiple mode
        /// keeps several selected items.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(nameof(SelectionMode), typeof(AutoCompleteSelectionMode), typeof(RadAutoCompleteBox), new PropertyMetadata(AutoCompleteSelectionMode.Multiple));

        public AutoCompleteSelectionMode SelectionMode
        {
            get { return (AutoCompleteSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public static readonly DependencyProperty DropDownItemTemplateProperty =
            DependencyProperty.Register(nameof(DropDownItemTemplate), typeof(DataTemplate), typeof(RadAutoCompleteBox), new PropertyMetadata(null, OnDropDownItemTemplateChanged));

        public DataTemplate DropDownItemTemplate
        {
            get { return (DataTemplate)GetValue(DropDownItemTemplateProperty); }
            set { SetValue(DropDownItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty TextSearchModeProperty =
            DependencyProperty.Register(nameof(TextSearchMode), typeof(TextSearchMode), typeof(RadAutoCompleteBox), new PropertyMetadata(TextSearchMode.StartsWith));

        public TextSearchMode TextSearchMode
        {
            get { return (TextSearchMode)GetValue(TextSearchModeProperty); }
            set { SetValue(TextSearchModeProperty, value); }
        }

        public static readonly DependencyProperty TextSearchPathProperty =
            DependencyProperty.Register(nameof(TextSearchPath), typeof(string), typeof(RadAutoCompleteBox), new PropertyMetadata(null));

        public string TextSearchPath
        {
            get { return (string)GetValue(TextSearchPathProperty); }
            set { SetValue(TextSearchPathProperty, value); }
        }

        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadAutoCompleteBox), new PropertyMetadata(null));

        public object WatermarkContent
        {
            get { return (object)GetValue(WatermarkContentProperty); }
            set { SetValue(WatermarkContentProperty, value); }
        }

        public RadAutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            StaysOpenOnEdit = true;
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(OnTextChanged));
        }

        private static void OnDropDownItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadAutoCompleteBox)d).ItemTemplate = (DataTemplate)e.NewValue;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string text = Text ?? string.Empty;
            if (!Items.CanFilter)
            {
                return;
            }

            if (SelectedItem != null && string.Equals(ItemText(SelectedItem), text, StringComparison.CurrentCulture))
            {
                Items.Filter = null;
                return;
            }

            Items.Filter = text.Length == 0 ? null : new Predicate<object>(item => Matches(ItemText(item), text));
            if (text.Length > 0 && IsKeyboardFocusWithin && !Items.IsEmpty)
            {
                IsDropDownOpen = true;
            }
        }

        private string ItemText(object item)
        {
            string path = TextSearchPath ?? DisplayMemberPath;
            object value = item;
            if (item != null && !string.IsNullOrEmpty(path))
            {
                var property = item.GetType().GetProperty(path);
                value = property == null ? null : property.GetValue(item, null);
            }

            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private bool Matches(string candidate, string text)
        {
            switch (TextSearchMode)
            {
                case TextSearchMode.Contains:
                    return candidate.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case TextSearchMode.ContainsCaseSensitive:
                    return candidate.IndexOf(text, StringComparison.CurrentCulture) >= 0;
                case TextSearchMode.StartsWithCaseSensitive:
                    return candidate.StartsWith(text, StringComparison.CurrentCulture);
                default:
                    return candidate.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
