namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ViewLubeOilSupplyOrderLinesDialogView.xaml
    /// </summary>
    public partial class ViewLubeOilSupplyOrderLinesDialogView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ViewLubeOilSupplyOrderLinesDialogView()
        {
            // InitializeComponent builds the order-line grid and its column headers; those named
            // fields stay null until this call completes.
            this.InitializeComponent();
        }
    }
}
