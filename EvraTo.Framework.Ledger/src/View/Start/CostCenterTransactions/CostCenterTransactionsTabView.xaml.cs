/*
 * Code-behind for a WPF tab view with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.CostCenterTransactions
{
    /// <summary>
    /// Interaction logic for CostCenterTransactionsTabView.xaml
    /// </summary>
    public partial class CostCenterTransactionsTabView 
    {
        public CostCenterTransactionsTabView()
        {
            // Builds the element tree from XAML; constructor code that uses named elements belongs
            // after this call.
            InitializeComponent();
        }
    }
}
