using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.Resource.Controls.VSearchComboBox
{
    /// <summary>
    /// A combo box whose items can be searched by typing: only items whose description holds the
    /// typed text are listed. Items that are <see cref="ISearchComboBoxLookUp"/> are ticked on and
    /// off when chosen, and the ticked ones are named in <see cref="SelectedText"/>.
    /// </summary>
    public class VSearchComboBox : ComboBox
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            "SearchText",
            typeof(string),
            typeof(VSearchComboBox),
            new PropertyMetadata(null, OnSearchTextChanged));

        public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register(
            "SelectedText",
            typeof(string),
            typeof(VSearchComboBox),
            new PropertyMetadata(null));

        public VSearchComboBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(OnTextChanged));
        }

        /// <summary>
        /// The text the items are searched with.
        /// </summary>
        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        /// <summary>
        /// The descriptions of the ticked items, comma separated.
        /// </summary>
        public string SelectedText
        {
            get { return (string)GetValue(SelectedTextProperty); }
            set { SetValue(SelectedTextProperty, value); }
        }

        /// <summary>
        /// Tells whether an item matches a search text: its description (or text) holds it.
        /// </summary>
        public static bool Matches(object item, string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return true;
            }

            string description = item is ISearchComboBoxLookUp lookUp ? lookUp.Description : item?.ToString();
            return description != null && description.IndexOf(searchText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is ISearchComboBoxLookUp lookUp)
            {
                lookUp.IsSelected = !lookUp.IsSelected;
                UpdateSelectedText();
            }
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            UpdateSelectedText();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only what the user types searches; a chosen item's text does not.
            if (IsKeyboardFocusWithin && !(SelectedItem != null && Equals(Text, SelectedItem.ToString())))
            {
                SearchText = Text;
            }
        }

        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (VSearchComboBox)d;
            string searchText = (string)e.NewValue;
            comboBox.Items.Filter = string.IsNullOrWhiteSpace(searchText) ? null : new Predicate<object>(item => Matches(item, searchText));
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                comboBox.IsDropDownOpen = true;
            }
        }

        private void UpdateSelectedText()
        {
            var ticked = (ItemsSource ?? Items).OfType<ISearchComboBoxLookUp>().Where(item => item.IsSelected).Select(item => item.Description);
            SelectedText = string.Join(", ", ticked);
        }
    }
}
