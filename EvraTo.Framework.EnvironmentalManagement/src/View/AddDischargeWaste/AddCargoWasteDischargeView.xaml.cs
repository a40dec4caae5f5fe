using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    /// <summary>
    /// Class for Add Cargo Waste Discharge View.
    /// </summary>
    public partial class AddCargoWasteDischargeView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor of AddCargoWasteDischargeView.
        /// </summary>
        public AddCargoWasteDischargeView()
        {
            // Loads the XAML markup and assigns the named controls; before this call those control
            // fields are still null.
            InitializeComponent();
        }

        #endregion
    }
}
