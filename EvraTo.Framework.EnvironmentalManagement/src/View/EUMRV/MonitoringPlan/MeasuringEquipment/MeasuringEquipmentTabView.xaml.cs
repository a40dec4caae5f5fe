using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.MeasuringEquipment
{
    /// <summary>
    /// Interaction logic for MeasuringEquipmentTabView.xaml
    /// </summary>
    public partial class MeasuringEquipmentTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasuringEquipmentTabView"/> class.
        /// </summary>
        public MeasuringEquipmentTabView()
        {
            // Builds three grids, the add, edit and delete path buttons, and an empty context
            // menu. None of them has handlers or items in the markup.
            InitializeComponent();
        }

        #endregion
    }
}
