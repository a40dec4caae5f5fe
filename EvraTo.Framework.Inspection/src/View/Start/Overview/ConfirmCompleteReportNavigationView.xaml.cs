/*
 * WPF user control with no behavior in code; everything it shows is declared in its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for ConfirmCompleteReportNavigationView.xaml
    /// </summary>
    public partial class ConfirmCompleteReportNavigationView : UserControl
    {
        public ConfirmCompleteReportNavigationView()
        {
            // Without this call the control renders empty, because the markup is never loaded.
            InitializeComponent();
        }
    }
}
