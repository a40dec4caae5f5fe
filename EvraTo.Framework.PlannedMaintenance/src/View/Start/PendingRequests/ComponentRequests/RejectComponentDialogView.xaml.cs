using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.ComponentRequests
{
    /// <summary>
    /// Interaction logic for RejectComponentDialogView.xaml
    /// </summary>
    public partial class RejectComponentDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RejectComponentDialogView"/> class.
        /// </summary>
        public RejectComponentDialogView()
        {
            // Creates the comments box and both buttons from the XAML. TextBoxComments cannot be
            // read or set until this runs.
            this.InitializeComponent();
        }


    }
}
