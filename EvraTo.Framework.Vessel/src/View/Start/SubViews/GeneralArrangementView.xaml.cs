/*
 * Code-behind for a user control that marks the list item holding a clicked button as selected,
 * through a handler wired from the markup.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    #region Interaction logic for GeneralArrangementView.xaml

    /// <summary> General Arrangements View </summary>
    public partial class GeneralArrangementView : UserControl
    {
        public GeneralArrangementView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects the ListBoxItem enclosing each RadButton beside the sender in its StackPanel;
        /// other child types are skipped, and a parent that is not a StackPanel does nothing.
        /// </summary>
        private void SetSelectedItem(object sender, RoutedEventArgs eventArgs)
        {
            var source = sender as Button;
            var parentStackPanel = source.Parent as StackPanel;
            if (parentStackPanel != null
                && parentStackPanel.Children != null
                && parentStackPanel.Children.Count > 0)
            {
                foreach (var item in parentStackPanel.Children)
                {
                    var button = item as RadButton;
                    if (button != null)
                    {
                        // Walks up the element tree; null means the button sits outside any list
                        // item, so it is left alone.
                        var parentListBox = ParentOfTypeExtensions.ParentOfType<ListBoxItem>(button);
                        if (parentListBox != null)
                        {
                            parentListBox.IsSelected = true;
                        }
                    }
                }
            }
        }
    }

    #endregion Interaction logic for GeneralArrangementView.xaml
}
