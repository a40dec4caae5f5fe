using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for JSAPossibleScenariosDialogView.xaml
    /// </summary>
    public partial class JSAPossibleScenariosDialogView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public JSAPossibleScenariosDialogView()
        {
            // Loads the XAML, which wraps the scenario grid in BusyIndicator, so the grid and
            // buttons are only reachable after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
