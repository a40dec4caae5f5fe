/*
 * WPF code-behind for a UserControl with no logic of its own, so its appearance comes entirely
 * from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Interaction logic for RequestForRevisionDialogView.xaml
    /// </summary>
    public partial class RequestForRevisionDialogView : UserControl
    {
        #region Constructor
        public RequestForRevisionDialogView()
        {
            // InitializeComponent, generated from the XAML, creates the element tree and fills the
            // fields for named elements.
            InitializeComponent();
        }
        #endregion
    }
}
