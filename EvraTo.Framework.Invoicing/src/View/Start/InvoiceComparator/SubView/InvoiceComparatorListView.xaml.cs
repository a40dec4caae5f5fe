/*
 * Builds the list view from XAML and handles two events: a search click that removes any grouping
 * from the invoice grid, and a key filter that swallows Backspace.
 */
using CommonServiceLocator;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    /// <summary>
    /// Interaction logic for InvoiceComparatorListView.xaml
    /// </summary>
    public partial class InvoiceComparatorListView
    {
        public InvoiceComparatorListView()
        {
            InitializeComponent();
        }
       
        private void ButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            // Resolves the grid by its x:Name within this view's name scope.
            var gridViewInvoiceList = (RadGridView)FindName("GridViewInvoiceList");
            // Removes any grouping applied to the grid, so the search results show ungrouped.
            gridViewInvoiceList.GroupDescriptors.Clear();
        }

        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling Backspace in the tunneling preview phase stops it reaching the focused
            // element.
            if (e.Key == System.Windows.Input.Key.Back)
            {
                e.Handled = true;
            }
        }
    }
}
