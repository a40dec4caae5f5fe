/*
 * Code-behind for a WPF user control; the constructor loads its XAML and adds no behaviour of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CoveredPorts
{
    /// <summary>
    /// Interaction logic for CompanyMaitainerCommonCoveredPortsView.xaml
    /// </summary>
    public partial class CompanyMaitainerCommonCoveredPortsView : UserControl
    {
        public CompanyMaitainerCommonCoveredPortsView()
        {
            this.InitializeComponent();
        }
    }
}
