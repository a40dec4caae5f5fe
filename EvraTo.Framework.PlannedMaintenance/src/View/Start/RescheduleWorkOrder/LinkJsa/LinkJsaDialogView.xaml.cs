namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.LinkJsa
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LinkJsaDialogView.xaml
    /// </summary>
    public partial class LinkJsaDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkJsaDialogView"/> class
        /// </summary>
        public LinkJsaDialogView()
        {
            // Loads the XAML and assigns the named elements such as BusyIndicator and the grid
            // columns, so nothing may touch them before this call.
            this.InitializeComponent();
        }
    }
}
