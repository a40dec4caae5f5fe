/*
 * Code-behind for a WPF user control whose only work is building the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input.Manipulations;
using System.Windows.Media.Animation;
using EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger;
using EvraTo.Framework.Resource.Helpers.Common;

namespace EvraTo.Framework.Ledger.View.Start.AgentsLedger
{
    /// <summary>
    /// AgentsLedgerStartView.xaml 的交互逻辑
    /// </summary>
    public partial class AgentsLedgerStartView : UserControl
    {
        public AgentsLedgerStartView()
        {
            // Loads the XAML markup; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
