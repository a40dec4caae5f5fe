using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.MeasuringEquipment
{
    /// <summary>
    /// Interaction logic for AddEditMeasuringEquipmentView.xaml
    /// </summary>
    public partial class AddEditMeasuringEquipmentView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditMeasuringEquipmentView"/> class.
        /// </summary>
        public AddEditMeasuringEquipmentView()
        {
            // Creates the equipment name, applied-to combo box and description fields. Any code
            // touching TextBoxEquipmentName or ComboBoxAdditionalColumns must run after this line.
            InitializeComponent();
        }

        #endregion
    }
}
