/*
 * WPF user control code-behind that adds no logic, so its layout and behaviour come wholly from
 * its XAML markup.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for VesselManagementResponsibilityView.xaml
    /// </summary>
    public partial class VesselManagementResponsibilityView : UserControl
    {
        #region Constructor
        public VesselManagementResponsibilityView()
        {
            // Builds the control's content from the XAML; none of the markup-defined elements
            // exist before this call.
            InitializeComponent();
        }
        #endregion
    }
}
