/*
 * WPF code-behind for a UserControl that holds no logic and only loads the layout declared in its
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Interaction logic for TimesheetCrewLogsDialogView.xaml
    /// </summary>
    public partial class TimesheetCrewLogsDialogView : UserControl
    {
        #region Constructor
        public TimesheetCrewLogsDialogView()
        {
            // The generated InitializeComponent must be called first, because it creates every
            // element that the XAML declares.
            InitializeComponent();
        }
        #endregion
    }
}
