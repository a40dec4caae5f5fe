/*
 * Lets the user pick a storage location for a vessel and publishes the choice as the default
 * location. Refresh builds the location lookup for the vessel id it receives. The lookup's
 * selection callback re-evaluates whether Select can run. Select sends the chosen lookup item
 * through the MVVM Light messenger under the DefaultLocation token and closes the dialog.
 */
#region using

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Linq;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Interface;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class SetDefaultLocationViewModel : BaseNavigationViewModel
    {
        private LocationLookupControlViewModel _locationLookup;
        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(SelectLocation, CanSelectLocation));
            }
        }

        /// <summary>
        /// Select stays disabled until the lookup exists and has a selected item.
        /// </summary>
        private bool CanSelectLocation()
        {
            return LocationLookup != null && LocationLookup.SelectedItem != null;
        }

        /// <summary>
        /// Only recipients registered with the DefaultLocation token receive the item. The dialog
        /// then closes as a successful save.
        /// </summary>
        private void SelectLocation()
        {
            Messenger.Default.Send(LocationLookup.SelectedItem, Constant.DefaultLocation);
            CloseAfterSave();
        }

        /// <summary>
        /// Design-time constructor: creates a lookup with a sample selected location for the
        /// designer.
        /// </summary>
        public SetDefaultLocationViewModel() : base("Set Default Location", "Set Default Location", null)
        {
            if (IsInDesignMode)
            {
                LocationLookup = new LocationLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GLAS00000007", null);
                LocationLookup.SelectedItem = new BaseScrollItem<Lookup>
                {
                    Entity = new Lookup()
                    { 
                        Description = "Mumbai",
                        Identifier = "MUM0001"
                    }
                };

            }
        }

        /// <summary>
        /// The parameter is expected to be the vessel id string. A non-null value of another type
        /// reaches the lookup as a null vessel id. A null parameter leaves the current lookup in
        /// place.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var vesselId = parameter as string;

                // The callback runs on every selection change and refreshes the command's
                // CanExecute, so the Select button follows the lookup.
                LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, (BaseScrollItem<Lookup> selectedItem) =>
                {
                    if (SelectCommand != null)
                    {
                        SelectCommand.RaiseCanExecuteChanged();
                    }
                });
            }
        }

        /// <summary>
        /// Clears the backing fields directly, so no property-change notification is raised while
        /// the dialog is torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }

            _selectCommand = null;

            base.Cleanup();
        }
    }
}
