/*
 * Code-behind for a WPF user control that loads its XAML and supplies a handler that discards
 * Backspace key presses.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityInvoiceComparatorListView.xaml
    /// </summary>
    public partial class EntityInvoiceComparatorListView : UserControl
    {
        public EntityInvoiceComparatorListView()
        {
            InitializeComponent();
        }

        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                // Setting Handled stops further processing of Backspace; every other key passes
                // through unchanged.
                e.Handled = true;
            }
        }
    }
}
