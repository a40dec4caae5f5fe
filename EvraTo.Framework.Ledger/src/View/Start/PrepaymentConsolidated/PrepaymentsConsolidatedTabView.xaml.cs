/*
 * Code-behind for a WPF user control whose content comes entirely from the paired XAML.
 */
namespace EvraTo.Framework.Ledger.View.Start.PrepaymentConsolidated
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for PrepaymentsConsolidatedTabView.xaml
    /// </summary>
    public partial class PrepaymentsConsolidatedTabView : UserControl
    {
        public PrepaymentsConsolidatedTabView()
        {
            // Loads the XAML markup into this instance; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
