namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UpdateLubeOilConsumptionAndSupplyView.xaml
    /// </summary>
    public partial class UpdateLubeOilConsumptionAndSupplyView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UpdateLubeOilConsumptionAndSupplyView()
        {
            // InitializeComponent builds the header, messages and bookmark navigator; those named
            // fields stay null until it has run.
            this.InitializeComponent();
        }
    }
}
