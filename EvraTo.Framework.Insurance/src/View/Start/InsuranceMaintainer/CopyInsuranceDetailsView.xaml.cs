using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// View class to Copy Insurance Details
    /// </summary>
    public partial class CopyInsuranceDetailsView : UserControl
    {
        /// <summary>
        /// View class to Copy Insurance Details
        /// </summary>
        public CopyInsuranceDetailsView()
        {
            // Builds the named controls from the XAML, so the Save and Cancel buttons and both
            // check boxes exist only after this call returns.
            InitializeComponent();
        }        
    }
}
