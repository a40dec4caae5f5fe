/*
 * Holds the WPF code-behind for a tab user control, whose only work is loading the layout declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for GrossPayrollOnboardTransactionsTabView.xaml
    /// </summary>
    public partial class GrossPayrollOnboardTransactionsTabView : UserControl
    {
        public GrossPayrollOnboardTransactionsTabView()
        {
            // Builds the control from its XAML markup; named elements defined there exist only
            // after this call.
            InitializeComponent();
        }

    }
}
