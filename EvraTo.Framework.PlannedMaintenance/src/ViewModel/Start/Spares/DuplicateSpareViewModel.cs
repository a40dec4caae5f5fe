/*
 * Drives the spare details screen used when duplicating a spare. Refresh takes the spare id from a
 * parameter dictionary and starts GetSparesData, which loads the spare and the measurement unit
 * list, builds SharedObject, resolves the unit description and then builds the three tabs around
 * one shared spare object. LoadSpareCommand sends the spare's VivId to listeners on a message
 * token and closes the screen when allowed. Cleanup releases the tabs and then the shared spare.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class DuplicateSpareViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Replaced on every load; the tabs built in the same load share this instance.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;
        public VesselInventoryViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }
        private string _selectedUnit;
        /// <summary>
        /// Description of the spare's measurement unit; it keeps its previous value when the loaded
        /// unit code has no match.
        /// </summary>
        public string SelectedUnit
        {
            get => _selectedUnit;
            set => Set(() => SelectedUnit, ref _selectedUnit, value);
        }
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get => _items;
            private set => Set(() => Items, ref _items, value);
        }
        #endregion

        #region RelayCommand
        private RelayCommand _loadSpareCommand;
        public RelayCommand LoadSpareCommand => _loadSpareCommand ?? (_loadSpareCommand = new RelayCommand(LoadSpare));
        #endregion

        #region Constructor
        public DuplicateSpareViewModel() : base("Spare Details", "Spare Details", null)
        {
            // Design time only: builds the three tabs around an empty sample spare; at run time
            // Items stays null until a refresh loads data.
            if (IsInDesignMode)
            {
                var sharedObject = new VesselInventoryViewModel(new VesselInventory(), NavigationContext.DesignContext());
                var context = NavigationContext.DesignContext();
                Items = new TabCollectionViewModel(context, true,
                    new DuplicateSpareGeneralTabViewModel(context, sharedObject, null),
                    new DuplicateSpareStockTabViewModel(context, sharedObject, null),
                    new DuplicateSpareMappedComponentsTabViewModel(context, sharedObject));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hands the spare to the spare editor on the "DuplicateSpareToken" token, as the find-spare
        /// dialog does, then closes the screen only if it may be closed.
        /// </summary>
        private void LoadSpare()
        {
            // Sends a FindSpareResponseViewModel carrying this spare's VivId.
            Messenger.Default.Send(new FindSpareResponseViewModel(NavigationContext) { VesselInventoryId = SharedObject.VivId }, "DuplicateSpareToken");
            if (CanClose())
            {
                CloseAfterSave();
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// Loads the spare and the unit list under one busy marker. A blank spareId or a
        /// cancellation leaves data null, which falls through to a new empty spare that is not
        /// consumable and is included in the stock report. The tabs are rebuilt either way.
        /// </summary>
        private async Task GetSparesData(string spareId, System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            VesselInventory data = null;
            List<DataServices.Shared.Contracts.Common.Lookup> unitList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(spareId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(spareId, cancelToken);
                    // Fetched only after the spare details; a cancellation here leaves the spare
                    // loaded but the unit list null.
                    unitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after busy is cleared, whether the fetch finished, was cancelled or was
            // skipped.
            if (data != null)
            {
                SharedObject = new VesselInventoryViewModel(data, NavigationContext);
                if (unitList != null && unitList.Any())
                {
                    // Units are matched by Identifier against the spare's MeasurementUnit code;
                    // for example code "M" with an entry Identifier "M", Description "Meter" sets
                    // SelectedUnit to "Meter".
                    if (unitList.Any(x => x.Identifier == SharedObject.MeasurementUnit))
                    {
                        SelectedUnit = unitList.Where(x => x.Identifier == SharedObject.MeasurementUnit).FirstOrDefault().Description;
                    }
                }
            }
            else
            {
                data = new VesselInventory()
                {
                    IsConsumable = false,
                    IncludeInStockReport = true
                };
                SharedObject = new VesselInventoryViewModel(data, NavigationContext);
            }
            // All three tabs receive the same SharedObject and the SelectedUnit resolved above.
            Items = new TabCollectionViewModel(NavigationContext, true,
                    new DuplicateSpareGeneralTabViewModel(NavigationContext, SharedObject, SelectedUnit),
                    new DuplicateSpareStockTabViewModel(NavigationContext, SharedObject, SelectedUnit),
                    new DuplicateSpareMappedComponentsTabViewModel(NavigationContext, SharedObject));
        }

        /// <summary>
        /// Refresh the data
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> parameter triggers a load; any other parameter is
            // ignored.
            if (parameter is Dictionary<string, object> parameters)
            {
                // The dictionary indexer throws when the SelectedSpareIdKey entry is missing; a
                // null value converts to a blank string and loads nothing.
                var selectedSpareId = Convert.ToString(parameters["SelectedSpareIdKey"]);
                if (!string.IsNullOrWhiteSpace(selectedSpareId))
                {
                    var cancelToken = GetCurrentCancellationToken();
                    // Not awaited; Refresh returns while the load runs.
                    _ = GetSparesData(selectedSpareId, cancelToken);
                }
            }
        }
        #endregion

        #region cleanup
        public override void Cleanup()
        {
            // Tabs are cleaned before the shared spare they all read from.
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
