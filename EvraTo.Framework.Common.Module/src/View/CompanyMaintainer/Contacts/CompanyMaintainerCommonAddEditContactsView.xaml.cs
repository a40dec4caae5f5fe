/*
 * WPF user control code-behind whose only work is loading its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Contacts
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditContactsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditContactsView : UserControl
    {
        public CompanyMaintainerCommonAddEditContactsView()
        {
            // Must run in the constructor so the generated fields for named elements get assigned
            // before anything uses them.
            this.InitializeComponent();
        }
    }
}
