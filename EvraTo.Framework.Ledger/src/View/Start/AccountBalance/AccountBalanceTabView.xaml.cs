/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input.Manipulations;
using System.Windows.Media.Animation;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;

namespace EvraTo.Framework.Ledger.View.Start.AccountBalance
{
    /// <summary>
    /// AccountBalanceTabView.xaml 的交互逻辑
    /// </summary>
    public partial class AccountBalanceTabView : UserControl
    {
        public AccountBalanceTabView()
        {
            // Without this call the named elements stay null and the control shows nothing.
            InitializeComponent();
        }
    }
}
