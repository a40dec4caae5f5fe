/*
 * Code-behind for a dialog user control whose content is defined entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement.SubViews
{
    public partial class EntityAllocateAccountDialogView : UserControl
    {
        public EntityAllocateAccountDialogView()
        {
            // This builds the dialog's elements from its markup.
            InitializeComponent();
        }
    }
}
