/*
 * Code-behind for a dialog user control that adds no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement.SubViews
{
    public partial class EntityChangeRoutingDialogView : UserControl
    {
        public EntityChangeRoutingDialogView()
        {
            // The generated InitializeComponent must run first, because it creates the dialog's
            // elements from the markup.
            InitializeComponent();
        }
    }
}
