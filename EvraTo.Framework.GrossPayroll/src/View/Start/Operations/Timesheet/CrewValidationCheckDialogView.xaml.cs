using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// UI code behind file of the CrewValidationCheckDialogView
    /// </summary>
    public partial class CrewValidationCheckDialogView : UserControl
    {
        /// <summary>
        /// Defines CrewValidationCheckDialogView
        /// </summary>
        public CrewValidationCheckDialogView()
        {
            // InitializeComponent must run first; it loads the dialog's XAML content and bindings,
            // so controls accessed before it would still be null.
            this.InitializeComponent();
        }
    }
}
