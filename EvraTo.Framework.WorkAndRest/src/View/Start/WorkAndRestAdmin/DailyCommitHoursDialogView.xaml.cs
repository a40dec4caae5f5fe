using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// DailyCommitHoursDialogView is the view interface for the Work&Rest Daily Commit Hours.
    /// This view is responsible for displaying a daily report grid (24-hour)
    /// and a variance report grid.
    /// </summary>
    public partial class DailyCommitHoursDialogView : UserControl
    {
        #region Constructor(s)

        /// <summary>
        /// Creates an instance of DailyCommitHoursDialogView.
        /// </summary>
        public DailyCommitHoursDialogView()
        {
            // InitializeComponent loads the XAML and assigns the named fields, including the hour
            // columns 00 to 23 of both grids, so those fields stay null until it has run.
            InitializeComponent();
        }

        #endregion Constructor(s)
    }
}
