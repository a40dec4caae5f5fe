/*
 * Code-behind for this view; the constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
#pragma warning disable CS1591

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserMapFleetUserVesselView.xaml
    /// </summary>
    public partial class AddEditUserMapFleetUserVesselView
    {
        public AddEditUserMapFleetUserVesselView()
        {
            InitializeComponent();
        }
    }
}
