/*
 * WPF user control code-behind whose only job is loading the layout declared in its paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory.CBMJobs
{
    /// <summary>
    /// Interaction logic for CbmExternalReportHistoryTabView.xaml
    /// </summary>
    public partial class CbmExternalReportHistoryTabView : UserControl
    {
        #region Constructor

        public CbmExternalReportHistoryTabView()
        {
            // Builds the XAML-defined element tree; named elements stay unset until this call.
            InitializeComponent();
        }
        #endregion
    }
}
