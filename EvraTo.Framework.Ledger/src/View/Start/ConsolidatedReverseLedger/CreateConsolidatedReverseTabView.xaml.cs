/*
 * Tab view code-behind that adds no behaviour beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.ConsolidatedReverseLedger
{
    public partial class CreateConsolidatedReverseTabView
    {
        public CreateConsolidatedReverseTabView()
        {
            InitializeComponent();
        }
    }
}
