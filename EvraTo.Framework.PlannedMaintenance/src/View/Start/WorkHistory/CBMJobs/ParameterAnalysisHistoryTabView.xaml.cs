/*
 * WPF user control code-behind that only loads its layout from the matching XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory.CBMJobs
{
    /// <summary>
    /// Interaction logic for ParameterAnalysisHistoryTabView.xaml
    /// </summary>
    public partial class ParameterAnalysisHistoryTabView : UserControl
    {
        #region Constructor

        public ParameterAnalysisHistoryTabView()
        {
            // Any code added to this constructor that touches XAML elements must come after this
            // call.
            InitializeComponent();
        }
        #endregion
    }
}
