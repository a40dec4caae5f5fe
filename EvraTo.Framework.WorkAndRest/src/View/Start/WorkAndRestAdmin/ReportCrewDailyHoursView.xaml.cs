using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// ReportCrewDailyHoursView is the view interface for the Work&Rest Report Crew Daily Hours.
    /// </summary>
    public partial class ReportCrewDailyHoursView : UserControl
    {
        #region Constructor(s)

        /// <summary>
        /// Creates an instance of ReportCrewDailyHoursView.
        /// </summary>
        public ReportCrewDailyHoursView()
        {
            // Creates the vessel, from-date, department and rank controls and the Print and Cancel
            // buttons; any code touching them must come after this call.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
