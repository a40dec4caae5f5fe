/*
 * WPF user control code-behind with no logic of its own beyond building the control from its XAML
 * markup.
 */
using EvraTo.Framework.Common;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Interaction logic for AllocateAccountDialogView.xaml
    /// </summary>
    public partial class AllocateAccountDialogView :UserControl
    {
        public AllocateAccountDialogView()
        {
            // Builds the control's visual content from its XAML markup.
            InitializeComponent();
        }
    }
}
