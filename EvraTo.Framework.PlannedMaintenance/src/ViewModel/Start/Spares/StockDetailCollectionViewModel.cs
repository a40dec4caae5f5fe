/*
 * Shows the stock locations of one vessel inventory item as editable rows, with a delete command
 * and a command to navigate to stock adjustment. The first constructor stores the location
 * entities and starts the base Refresh. RefreshItems then loads the condition lookup and the
 * latest stocktake history in parallel and wraps each entity in a row view model. Edits,
 * validation and deletes all pass through RaiseValueChanged, which refreshes command state and
 * then calls the owner's OnValueChanged callback. Cleanup detaches that callback and tears down
 * the lookup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class StockDetailCollectionViewModel : BaseEditableCollection<VesselInventoryLocationViewModel>
    {
        /// <summary>
        /// Single callback that RaiseValueChanged invokes after any create, update, validate,
        /// refresh or delete, so the owner can react to edits in the rows.
        /// </summary>
        public Action OnValueChanged;
        string _vesselId;
        List<VesselInventoryLocation> _vesselInventoryLocation;
        string _vesselInventoryId;
        bool _isInViewMode;
        /// <summary>
        /// Distinct PilId values taken from the supplied locations; it stays null when the list is
        /// null or empty, and then the history request is skipped.
        /// </summary>
        List<string> _pilIds;
        List<InventoryStockVerificationHistoryResponse> _stocktakeHistoryDetails;
        List<MaintenanceAttributeLookupViewModel> _conditionList;
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get
            {
                return _conditionList;
            }
            set
            {
                Set(() => ConditionList, ref _conditionList, value);
            }
        }
        LocationLookupControlViewModel _locationLookup;
        public LocationLookupControlViewModel LocationLookup
        {
            get
            {
                return _locationLookup;
            }
            set
            {
                Set(() => LocationLookup, ref _locationLookup, value);
            }
        }
        int _stockDetailCount;
        /// <summary>
        /// Read-only and changed only by UpdateCount, which counts just the rows not flagged
        /// Deleted.
        /// </summary>
        public int StockDetailCount
        {
            get
            {
                return _stockDetailCount;
            }
        }       
        RelayCommand _adjustStockCommand;
        public RelayCommand AdjustStockCommand
        {
            get
            {
                return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(NavigateAdjustStock));
            }
        }
        RelayCommand _deleteStockLocationCommand;
        public RelayCommand DeleteStockLocationCommand
        {
            get
            {
                return _deleteStockLocationCommand ?? (_deleteStockLocationCommand = new RelayCommand(DeleteStockLocation, CanDeleteStockLocation));
            }
        }
        /// <summary>
        /// Defaults to true; only the second constructor can turn off the duplicate location check
        /// in ValidateItem.
        /// </summary>
        bool _validateSpares = true;

        public StockDetailCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context,
           string vesselId, string vesselInventoryId,
          List<VesselInventoryLocation> vesselInventoryLocation) : base(context)
        {            
            _vesselId = vesselId;
            _vesselInventoryId = vesselInventoryId;
            _vesselInventoryLocation = vesselInventoryLocation;
            if (_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // Distinct() keeps the history request to one entry per location even if several
                // entities share a PilId.
                _pilIds = new List<string>(_vesselInventoryLocation.Select(x => x.PilId).Distinct());
            }
            Refresh();
        }

        public StockDetailCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext context, 
            List<VesselInventoryLocation> vesselInventoryLocation, bool validateSpares, string vesselId = null) : base(context)
        {
            _vesselId = vesselId;
            _validateSpares = validateSpares;
            _vesselInventoryLocation = vesselInventoryLocation;
            AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext, _vesselId, null, false)));           
        }

        public StockDetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                ConditionList = new List<MaintenanceAttributeLookupViewModel>
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "New", AttributeId = "SYST00000004" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "Reconditoned", AttributeId = "SYST00000005" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "Written Off", AttributeId = "SYST00000006" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                };
                Add(new VesselInventoryLocationViewModel(new VesselInventoryLocation { MlaId = "1", Quantity = 1, PltId = "CPSS00000145", LocationName = "Box no M 19", VivId = "1" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "New", AttributeId = "SYST00000004" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()), false));
                Add(new VesselInventoryLocationViewModel(new VesselInventoryLocation { MlaId = "2", Quantity = 2, PltId = "CPSS00000144", LocationName = "BOX NO M-20", VivId = "2" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "Reconditoned", AttributeId = "SYST00000005" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()), false));
            }
        }

        protected override void Cancel(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            // Clears the row's dirty flag before the base class handles the cancel with the old
            // values.
            if (item != null)
            {
                item.ClearIsDirty();
            }           
            base.Cancel(item, oldValues);
        }

        protected override void UpdateItem(VesselInventoryLocationViewModel item)
        {
            // Does not call the base implementation; it only refreshes command state and notifies
            // the owner.
            RaiseValueChanged();
        }

        public override object Create()
        {
            RaiseValueChanged();
            // New rows default to the condition key of InventoryLocationConditionType.New; the
            // matching condition view model is found in ConditionList, or is null if the list has
            // not loaded yet.
            VesselInventoryLocation newItem = new VesselInventoryLocation
            {
                MlaId = InventoryLocationConditionType.New.GetKeyValue()
            };
            return new VesselInventoryLocationViewModel(newItem, NavigationContext, _vesselId, 
                ConditionList != null && !string.IsNullOrWhiteSpace(newItem.MlaId) ? ConditionList.FirstOrDefault(y => y.AttributeId == newItem.MlaId) : null, false);
        }

        protected override bool ValidateItem(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            RaiseValueChanged();
            bool ret = true;
            // Stays false when the item is missing or its own Validate fails, and the duplicate
            // check below cannot make it true again.
            ret = ret && item != null && item.Validate();
            //Validate if Location is linked more than once
            if (_validateSpares)
            {
                // Counts non-deleted rows that share both MlaId and PltId with the item, with a
                // null Deleted counting as present. For example, two live rows with MlaId 1 at
                // PltId A give a count of 2, so validation fails and the error alert is shown,
                // while a second row at PltId A flagged Deleted is left out of the count.
                int count = Items.Count(x => x.MlaId == item.MlaId && x.PltId == item.PltId && (x.Deleted == null || x.Deleted == false));
                ret = ret && count <= 1;
                if (count > 1)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Location with same condition is already added.");
                }
            }
            return ret;
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            // The token parameter is not used: the current cancellation token is released and a
            // fresh one is shared by both fetches below.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Both lookups must finish before rows are built, because each row needs its condition
            // from ConditionList and its history from _stocktakeHistoryDetails.
            await Task.WhenAll(GetConditionList(cancelToken), GetLatestStockVerificationHistoryByLocationIdAsync(cancelToken));
            if (_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // Each entity is matched to a condition by MlaId and to the first history entry
                // with the same PilId; when nothing matches, the row gets null for that value.
                AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext, _vesselId, ConditionList != null ? ConditionList.FirstOrDefault(y => y.AttributeId == x.MlaId) : null, false)
                {
                    LatestStocktakeHistory = _stocktakeHistoryDetails != null && _stocktakeHistoryDetails.Any(y => y.PilId == x.PilId) ? 
                    new InventoryStockVerificationHistoryResponseViewModel(_stocktakeHistoryDetails.FirstOrDefault(y => y.PilId == x.PilId), NavigationContext) : null
                 }));
            }
            UpdateCount();
            RaiseValueChanged();
        }

        protected override void RaiseCommandChanges()
        {
            // Re-evaluates CanDeleteStockLocation so the delete command's enabled state follows
            // selection, view mode and permission.
            if (DeleteStockLocationCommand != null)
            {
                DeleteStockLocationCommand.RaiseCanExecuteChanged();
            }
        }

        async Task GetConditionList(CancellationToken cancelToken)
        {
            // Busy state is added here and removed in finally, so it stays balanced even if the
            // call fails; errors other than cancellation still propagate.
            AddIsBusy();
            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.SYST00000004 }, cancelToken);
            }
            catch(OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled, null or empty result leaves ConditionList as it was.
            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }
        async Task GetLatestStockVerificationHistoryByLocationIdAsync(CancellationToken token)
        {
            InventoryStockVerificationHistoryRequest request = new InventoryStockVerificationHistoryRequest
            {
                VesId = _vesselId,
                VivId = _vesselInventoryId,
                PilIds = _pilIds
            };           
            AddIsBusy();
            try
            {
                // The request is built first but is only sent when an inventory id and at least
                // one PilId exist; otherwise _stocktakeHistoryDetails keeps its previous value,
                // which is null on first load.
                if(!string.IsNullOrWhiteSpace(_vesselInventoryId) && _pilIds != null && _pilIds.Any())
                {
                    _stocktakeHistoryDetails = await VMService.DataService.VesselPMSService.GetLatestInventoryStockVerificationHistoryByLocation(request, token);
                }                
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
           
        }
        void RaiseValueChanged()
        {
            // Command state is refreshed before the owner is notified, so the owner sees
            // up-to-date CanExecute values.
            RaiseCommandChanges();
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
        void NavigateAdjustStock()
        {
            PMSNavigationParameter navigationParam = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselInventoryId = _vesselInventoryId,
                LocationDetails = Items.Select(x => x.Entity).ToList(),
                VesselId = _vesselId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAdjustStock(NavigationContext, navigationParam);
        }
        public void SetViewMode(bool isViewMode)
        {
            _isInViewMode = isViewMode;
            // Raising the command change disables delete while in view mode, because
            // CanDeleteStockLocation checks _isInViewMode.
            RaiseCommandChanges();
        }

        void UpdateCount()
        {
            if (Items != null)
            {
                _stockDetailCount = Items.Count(x => x.Deleted == null || x.Deleted == false);
                RaisePropertyChanged(() => StockDetailCount);
            }
        }
        bool CanDeleteStockLocation()
        {
            // Delete needs the module security permission, a selected row and edit mode; if any
            // one is missing the command is disabled.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BEAE1403-1024-4678-A1AC-01C2F14898BD").Permission
                && SelectedItem != null && !_isInViewMode;
        }
        void DeleteStockLocation()
        {
            if (SelectedItem != null)
            {
                // Only rows with zero quantity reach the confirmation; a positive quantity gets an
                // alert, and a negative quantity matches neither branch, so nothing happens.
                if(SelectedItem.Quantity > 0)
                {
                    VMService.DialogService.Alert("Only zero stock locations can be deleted.");
                }
                else if (SelectedItem.Quantity == 0)
                {
                    VMService.DialogService.Confirm("Do you want to delete this zero stock location record?", ConfirmDelete);
                }
            }
        }

        void ConfirmDelete(bool? delete)
        {
            // Convert.ToBoolean turns a null answer into false, so a dismissed dialog deletes
            // nothing.
            if (Convert.ToBoolean(delete))
            {
                // SelectedItem is checked again because the selection can change between the
                // prompt and this callback.
                if (SelectedItem != null)
                {
                    // Rows that have a PilId are only flagged Deleted, so they stay in Items but
                    // drop out of the count and the duplicate check; rows without a PilId are
                    // removed from the collection.
                    if (!string.IsNullOrWhiteSpace(SelectedItem.PilId))
                    {
                        SelectedItem.Deleted = true;
                    }
                    else 
                    {
                        Remove(SelectedItem);
                    }
                }
                // The count and the owner are updated only after a confirmed delete.
                UpdateCount();
                RaiseValueChanged();
            }
        }
        public override void Cleanup()
        {
            if(_adjustStockCommand != null)
            {
                _adjustStockCommand = null;
            }
            if (ConditionList != null)
            {
                ConditionList.Clear();
                ConditionList = null;
            }
            // Dropping the callback keeps this collection from calling back into its owner after
            // cleanup.
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            if (LocationLookup != null)
            {
                // The lookup's items and contents are cleared before its own Cleanup runs, and
                // then the reference is dropped.
                LocationLookup.CleanupItems();
                LocationLookup.Clear();
                LocationLookup.Cleanup();
                LocationLookup = null;
            }
            _deleteStockLocationCommand = null;
            // Base cleanup runs last, after the local commands, lists and lookup have been
            // released.
            base.Cleanup();
        }
    }
}
