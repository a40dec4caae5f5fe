/*
 * Builds a WPF user control whose whole content is defined in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary> Code-behind for PendingPushToAPSAllotmentsDialogView.xaml </summary>
    public partial class PendingPushToAPSAllotmentsDialogView : UserControl
    {
        public PendingPushToAPSAllotmentsDialogView()
        {
            // Elements defined in the markup exist only after this call.
            InitializeComponent();
        }
    }
}
