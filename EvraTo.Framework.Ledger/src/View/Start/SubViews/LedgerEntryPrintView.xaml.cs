/*
 * WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    public partial class LedgerEntryPrintView : UserControl
    {
        public LedgerEntryPrintView()
        {
            InitializeComponent();
        }
    }
}
