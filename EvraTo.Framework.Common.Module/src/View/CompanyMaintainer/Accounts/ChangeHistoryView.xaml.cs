/*
 * WPF code-behind for a user control; the class adds no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for ChangeHistoryView.xaml
    /// </summary>
    public partial class ChangeHistoryView : UserControl
    {
        public ChangeHistoryView()
        {
            // Without this call the XAML markup is never loaded, so the control would show
            // nothing.
            InitializeComponent();
        }
    }
}
