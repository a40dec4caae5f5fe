/*
 * WPF user control whose code-behind only loads its XAML layout and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PreviousYearReversalLedger
{
    // CreatePreviousYearReversalTabView
    public partial class CreatePreviousYearReversalTabView : UserControl
    {
        public CreatePreviousYearReversalTabView()
        {
            InitializeComponent();
        }
    }
}
