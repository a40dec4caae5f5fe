/*
 * Code-behind for a WPF view that has no fields or handlers, so everything it shows comes from its
 * XAML markup.
 */
using Unity;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.Reports
{
    /// <summary>
    /// Interaction logic for EntityInvoiceComparatorReportView.xaml
    /// </summary>
    public partial class EntityInvoiceComparatorReportView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityInvoiceComparatorReportView()
        {
            // Loads the XAML markup into this control, and without this call the view would render
            // empty.
            InitializeComponent();
        }

    }
}
