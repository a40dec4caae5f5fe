/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for GrossPayrollOverviewTabView.xaml
    /// </summary>
    public partial class GrossPayrollOverviewTabView : UserControl
    {
        public GrossPayrollOverviewTabView()
        {
            // Must run first so named XAML elements exist.
            this.InitializeComponent();
        }
    }
}
