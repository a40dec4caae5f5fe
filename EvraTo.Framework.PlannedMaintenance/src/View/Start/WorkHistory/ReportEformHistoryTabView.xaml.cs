using Unity;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for ReportEformHistoryTabView.xaml
    /// </summary>
    public partial class ReportEformHistoryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportEformHistoryTabView"/> class.
        /// </summary>
        public ReportEformHistoryTabView()
        {
            // InitializeComponent builds the toolbar and the embedded ChromiumWebBrowser from the
            // XAML. Code that uses the browser field must run after this call, or the field is
            // still null.
            this.InitializeComponent();
        }
    }

}
