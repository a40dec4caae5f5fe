/*
 * WPF code-behind for a user control that does nothing beyond loading the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for BankDetailsIBanView.xaml
    /// </summary>
    public partial class BankDetailsIBanView : UserControl
    {
        public BankDetailsIBanView()
        {
            // Builds the visual tree and named elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
