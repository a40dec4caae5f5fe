using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTypeEmissionFactor
{
    /// <summary>
    /// Interaction logic for AddEditFuelTypeEmissionFactorNavigationView.xaml
    /// </summary>
    public partial class AddEditFuelTypeEmissionFactorNavigationView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFuelTypeEmissionFactorNavigationView"/> class.
        /// </summary>
        public AddEditFuelTypeEmissionFactorNavigationView()
        {
            // Creates the fuel origin, type, factor and density inputs. The methodology
            // description sits in its own named panel, so it can be shown or hidden as one unit.
            InitializeComponent();
        }

        #endregion
    }
}
