/*
 * Code-behind for the recoveries detail view; the constructor only loads the layout defined in
 * XAML, with no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Interaction logic for RecoveriesDetailView.xaml
    /// </summary>
    public partial class RecoveriesDetailView : UserControl
    {
        public RecoveriesDetailView()
        {
            InitializeComponent();
        }
    }
}
