namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LubeOilSetupPendingAlertView.xaml
    /// </summary>
    public partial class LubeOilSetupPendingAlertView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public LubeOilSetupPendingAlertView()
        {
            // InitializeComponent builds the alert icon, note and setup button; until it runs,
            // those named fields are null.
            this.InitializeComponent();
        }
    }
}
