/*
 * WPF code-behind for a UserControl whose constructor only loads the XAML markup that defines
 * everything the control shows.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Interaction logic for TimesheetSelectStatusDialogView.xaml
    /// </summary>
    public partial class TimesheetSelectStatusDialogView : UserControl
    {
        #region Constructor
        public TimesheetSelectStatusDialogView()
        {
            // InitializeComponent is generated from the XAML and builds the element tree,
            // including any named elements.
            InitializeComponent();
        }
        #endregion
    }
}
