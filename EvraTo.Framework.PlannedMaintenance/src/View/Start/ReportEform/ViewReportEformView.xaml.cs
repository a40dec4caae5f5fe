/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportEform
{
    /// <summary>
    /// Interaction logic for ViewReportEformView.xaml
    /// </summary>
    public partial class ViewReportEformView : UserControl
    {
        #region Constructor

        public ViewReportEformView()
        {
            // Must run first so the markup's elements and bindings exist.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
