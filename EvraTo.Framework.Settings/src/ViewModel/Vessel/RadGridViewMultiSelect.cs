/*
 * A behavior that, once attached to a VGridView, gives the grid's SelectedItems to its
 * VesselSettingsViewModel as the available-vessel selection.
 */
using System.Windows.Interactivity;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Extensions;

namespace EvraTo.Framework.Settings.ViewModel.Vessel
{
    class RadGridViewMultiSelect : Behavior<VGridView>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            ((VesselSettingsViewModel)AssociatedObject.DataContext).SelectedAvailableItems = AssociatedObject.SelectedItems;
        }
    }
}
