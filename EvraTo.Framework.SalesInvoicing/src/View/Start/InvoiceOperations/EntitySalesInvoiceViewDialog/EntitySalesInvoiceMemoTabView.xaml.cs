/*
 * Code-behind for the invoice memo tab; the constructor loads the XAML-defined layout, and the
 * class adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    /// <summary>
    /// Interaction logic for EntitySalesInvoiceMemoTabView.xaml
    /// </summary>
    public partial class EntitySalesInvoiceMemoTabView
    {
        public EntitySalesInvoiceMemoTabView()
        {
            // InitializeComponent is generated from the XAML and creates the named elements, so
            // any code that uses them belongs after this call.
            this.InitializeComponent();
        }
    }
}
