using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.ComponentRequests
{
    /// <summary>
    /// Interaction logic for PendingComponentDialogView.xaml
    /// </summary>
    public partial class PendingComponentDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PendingComponentDialogView"/> class.
        /// </summary>
        public PendingComponentDialogView()
        {
            // Creates the tab control and cancel button declared in the XAML. Code touching
            // TabControlItems must run after this call.
            this.InitializeComponent();
        }
    }
}
