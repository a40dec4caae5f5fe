/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined content through
 * InitializeComponent in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceOrderDialogView.xaml
    /// </summary>
    public partial class EntityInvoiceOrderDialogView : UserControl
    {
        public EntityInvoiceOrderDialogView()
        {
            InitializeComponent();
        }
    }
}
