/*
 * Code-behind that keeps two search fields in step with the product grid's built-in
 * search-as-you-type box. When a binding updates either field, their texts are combined into that
 * box. Clearing the fields with the button, or emptying the box, resets both fields. Expanding a
 * tree item on demand also selects it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddFromCatalogueView.xaml
    /// </summary>
    public partial class AddFromCatalogueView : UserControl
    {
        /// <summary>
        /// initialize control
        /// </summary>
        public AddFromCatalogueView()
        {
            InitializeComponent();
        }

        private void TreeViewSection_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The node that raised load-on-demand is marked selected, so expanding a section also
            // makes it the selection.
            if ((eventArgs as RoutedEventArgs)?.OriginalSource is Telerik.Windows.Controls.RadTreeViewItem item)
                item.IsSelected = true;
        }

        private void TextBlockFullTextSearchText_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Blank event to ensure that the full text search text box is called for data binding!
        }

        private void TextBoxBelvitoSearchPartName_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            SetFullTextSearchText();
        }

        private void TextBoxBelvitoSearchMakerRefNo_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            SetFullTextSearchText();
        }

        private void SetFullTextSearchText()
        {
            // The box is found by name in the grid's visual tree; if the grid's template has not
            // created it yet, the method does nothing.
            var searchBoxTextBox = GridViewBelvitoProductList.ChildrenOfType<TextBox>().FirstOrDefault(x => x.Name == "PART_SearchAsYouTypeTextBox");

            if (searchBoxTextBox != null)
            {
                var fullTextSearchText = string.Empty;

                if (!string.IsNullOrWhiteSpace(TextBoxBelvitoSearchPartName.Text))
                {
                    fullTextSearchText += TextBoxBelvitoSearchPartName.Text;
                }

                // The separator is added only when both fields have text. For example, "Filter"
                // and "A12" give "Filter + A12", "A12" alone gives "A12", and two blank fields
                // give an empty string. Text that is only whitespace counts as blank.
                if (!string.IsNullOrWhiteSpace(fullTextSearchText) && !string.IsNullOrWhiteSpace(TextBoxBelvitoSearchMakerRefNo.Text))
                {
                    fullTextSearchText += " + ";
                }

                if (!string.IsNullOrWhiteSpace(TextBoxBelvitoSearchMakerRefNo.Text))
                {
                    fullTextSearchText += TextBoxBelvitoSearchMakerRefNo.Text;
                }

                searchBoxTextBox.Text = fullTextSearchText;
            }
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            TextBoxBelvitoSearchPartName.Text = null;
            TextBoxBelvitoSearchMakerRefNo.Text = null;
        }

        private void PART_SearchAsYouTypeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sync blank fields with the updated blank search box text
            var searchBox = GridViewBelvitoProductList.ChildrenOfType<TextBox>().FirstOrDefault(x => x.Name == "PART_SearchAsYouTypeTextBox");

            // Only a blank box clears the fields; other edits to the box leave them unchanged.
            if (searchBox != null && string.IsNullOrWhiteSpace(searchBox.Text))
            {
                TextBoxBelvitoSearchPartName.Text = null;
                TextBoxBelvitoSearchMakerRefNo.Text = null;
            }
        }
    }
}
