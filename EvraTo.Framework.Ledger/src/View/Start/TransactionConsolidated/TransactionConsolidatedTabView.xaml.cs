/*
 * Code-behind for a user control whose content comes only from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace EvraTo.Framework.Ledger.View.Start.TransactionConsolidated
{
    public partial class TransactionConsolidatedTabView : UserControl
    {
        public TransactionConsolidatedTabView()
        {
            // Generated method that parses the markup and connects any named elements to fields.
            InitializeComponent();
        }
    }
}
