using System.Windows;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for MapHOBGroupVesselRulesDialogView.xaml
    /// </summary>
    public partial class MapHOBGroupVesselRulesDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MapHOBGroupVesselRulesDialogView"/> class.
        /// </summary>
        public MapHOBGroupVesselRulesDialogView()
        {
            // Creates the rules grid and the save and cancel buttons from XAML; the named fields
            // stay null until this call completes.
            InitializeComponent();
        }
        #endregion
    }
}
