/*
 * Connects each vessel grid's SelectedItems collection to the VesselSettingsViewModel in that
 * grid's DataContext.
 */
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Settings.ViewModel.Vessel;

namespace EvraTo.Framework.Settings.View.Vessel
{
    public partial class VesselSettingsView
    {
        public VesselSettingsView()
        {
            // Must run first, because the grids and their DataContext exist only after the markup
            // loads.
            InitializeComponent();

            ((VesselSettingsViewModel)GridViewAvailableVessels.DataContext).SelectedAvailableItems = GridViewAvailableVessels.SelectedItems;
            ((VesselSettingsViewModel)GridViewExistingVessels.DataContext).SelectedExistingItems = GridViewExistingVessels.SelectedItems;
        }
    }
}
