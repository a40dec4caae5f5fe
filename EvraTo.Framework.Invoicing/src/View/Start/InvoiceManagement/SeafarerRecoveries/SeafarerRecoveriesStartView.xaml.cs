/*
 * Code-behind for a WPF user control. It adds no behavior beyond building the visual tree from the
 * matching XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// Interaction logic for SeafarerRecoveriesStartView.xaml
    /// </summary>
    public partial class SeafarerRecoveriesStartView : UserControl
    {
        public SeafarerRecoveriesStartView()
        {
            // The generated InitializeComponent call loads the markup, so named elements exist
            // only after it returns.
            this.InitializeComponent();
        }
    }
}
