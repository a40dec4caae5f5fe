/*
 * WPF user control code-behind that holds no state and no logic; like AllocateAccountDialogView,
 * its constructor only loads the control's XAML markup.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Interaction logic for MultiAllocateAccountDialogView.xaml
    /// </summary>
    public partial class MultiAllocateAccountDialogView :UserControl
    {
        public MultiAllocateAccountDialogView()
        {
            // Loads the XAML content; the constructor does no other setup after it.
            InitializeComponent();
        }
    }
}
