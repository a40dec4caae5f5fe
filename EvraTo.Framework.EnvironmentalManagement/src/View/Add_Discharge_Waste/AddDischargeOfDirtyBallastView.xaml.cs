namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    using System.Windows.Controls;

    /// <summary>
    /// Add Discharge Ballast View
    /// </summary>
    public partial class AddDischargeOfDirtyBallastView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddDischargeOfDirtyBallastView"/> class.
        /// </summary>
        public AddDischargeOfDirtyBallastView()
        {
            // Loads the XAML; the named controls are null until this call runs, so any setup
            // touching them must follow it.
            this.InitializeComponent();
        }
    }
}
