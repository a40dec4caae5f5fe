/*
 * Backs a WPF dialog control whose whole UI is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for PostToLedgerDialogView.xaml
    /// </summary>
    public partial class PostToLedgerDialogView : UserControl
    {
        public PostToLedgerDialogView()
        {
            // Loads the XAML markup into this instance.
            this.InitializeComponent();
        }
    }
}
