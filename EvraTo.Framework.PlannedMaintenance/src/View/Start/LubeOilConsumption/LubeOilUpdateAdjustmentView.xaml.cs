namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LubeOilUpdateAdjustmentView.xaml
    /// </summary>
    public partial class LubeOilUpdateAdjustmentView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public LubeOilUpdateAdjustmentView()
        {
            // InitializeComponent loads the XAML and wires the named elements; it must run before
            // any code touches them, or those fields are still null.
            this.InitializeComponent();
        }
    }
}
