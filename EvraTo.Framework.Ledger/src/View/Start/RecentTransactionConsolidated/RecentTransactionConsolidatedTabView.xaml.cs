/*
 * WPF code-behind for a tab control whose content comes entirely from its XAML; the constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.RecentTransactionConsolidated
    /// <summary>
    /// Interaction logic for RecentTransactionConsolidatedTabView.xaml
    /// </summary>
{
    public partial class RecentTransactionConsolidatedTabView : UserControl
    {
        public RecentTransactionConsolidatedTabView()
        {
            // Builds the element tree from the compiled XAML; named elements stay null until it
            // returns.
            InitializeComponent();

        }
    }
}
