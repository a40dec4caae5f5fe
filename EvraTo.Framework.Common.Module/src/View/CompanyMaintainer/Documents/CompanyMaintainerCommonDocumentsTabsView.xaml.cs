/*
 * Code-behind for a WPF UserControl that holds no logic of its own beyond loading the markup in
 * its XAML half.
 */
using System.Windows;
using System.Windows.Controls;
 
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonDocumentsTabsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonDocumentsTabsView : UserControl
    {
        public CompanyMaintainerCommonDocumentsTabsView()
        {
            InitializeComponent();
        }
    }
}
