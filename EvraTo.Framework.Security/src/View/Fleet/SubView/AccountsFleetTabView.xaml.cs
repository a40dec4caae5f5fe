/*
 * WPF user control whose only code is the constructor loading AccountsFleetTabView.xaml, so that
 * markup defines everything it shows.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.SubView
{
    /// <summary>
    /// Interaction logic for AccountsFleetTabView.xaml
    /// </summary>
    public partial class AccountsFleetTabView : UserControl
    {
        public AccountsFleetTabView()
        {
            InitializeComponent();
        }
    }
}
