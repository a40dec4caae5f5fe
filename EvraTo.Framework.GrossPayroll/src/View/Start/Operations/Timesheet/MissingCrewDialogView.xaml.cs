/*
 * WPF code-behind for a UserControl whose only work is loading its paired XAML markup when it is
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Interaction logic for MissingCrewDialogView.xaml
    /// </summary>
    public partial class MissingCrewDialogView : UserControl
    {
        #region Constructor
        public MissingCrewDialogView()
        {
            // The generated InitializeComponent builds the elements declared in the XAML; without
            // it the control would stay empty.
            InitializeComponent();
        }
        #endregion
    }
}
