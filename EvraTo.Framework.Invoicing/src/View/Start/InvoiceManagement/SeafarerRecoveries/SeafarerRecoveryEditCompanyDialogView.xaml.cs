/*
 * Partial class pairing a WPF user control with its XAML; construction just loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveryEditCompanyDialogView : UserControl
    {
        public SeafarerRecoveryEditCompanyDialogView()
        {
            InitializeComponent();
        }
    }
}
