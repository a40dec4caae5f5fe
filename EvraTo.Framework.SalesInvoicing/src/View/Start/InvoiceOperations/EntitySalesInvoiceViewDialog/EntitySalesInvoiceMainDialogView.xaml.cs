/*
 * Code-behind for the main invoice view dialog; its only behaviour is loading the XAML-defined
 * layout when the dialog is constructed.
 */
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    /// <summary>
    /// Interaction logic for EntitySalesInvoiceMainDialogView.xaml
    /// </summary>
    public partial class EntitySalesInvoiceMainDialogView
    {
        public EntitySalesInvoiceMainDialogView()
        {
            // This must run before any named XAML element is used, because this call creates those
            // elements.
            this.InitializeComponent();
        }
    }
}
