/*
 * Keeps the editable list of stock locations for one vessel inventory item. Each
 * VesselInventoryLocation is wrapped in a row view model and matched to a condition entry fetched
 * from the vessel service. The first constructor calls the base Refresh, and RefreshItems awaits
 * the condition list before building rows so each row can receive its matching condition. The
 * second constructor builds rows at once, without a vessel id or condition. Creating, validating,
 * refreshing and confirmed deletes go through RaiseValueChanged, which re-queries the delete
 * command and notifies the owner. Only zero-quantity rows can be deleted, and StockDetailCount
 * counts rows not flagged Deleted.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using DefaultNavigation = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonStockDetailCollectionViewModel : BaseEditableCollection<VesselInventoryLocationViewModel>
    {
        /// <summary>
        /// Callback run by RaiseValueChanged after create, validate, refresh and a confirmed
        /// delete; Cleanup sets it to null.
        /// </summary>
        public Action OnValueChanged;

        private string _vesselId;
        private List<VesselInventoryLocation> _vesselInventoryLocation;
        private string _vesselInventoryId;
        private bool _isInViewMode;
        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        private LocationLookupControlViewModel _locationLookup;
        /// <summary>
        /// Number of rows whose Deleted is null or false, recomputed by UpdateCount.
        /// </summary>
        private int _stockDetailCount;
        private RelayCommand _adjustStockCommand;
        private RelayCommand _deleteStockLocationCommand;
        public RelayCommand AdjustStockCommand
        {
            get
            {
                // Created on first access and reused; after Cleanup sets the field to null, the
                // next access creates a new command.
                return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(NavigateAdjustStock));
            }
        }

        public RelayCommand DeleteStockLocationCommand
        {
            get
            {
                // Enablement comes from CanDeleteStockLocation and is re-evaluated whenever
                // RaiseCommandChanges runs.
                return _deleteStockLocationCommand ?? (_deleteStockLocationCommand = new RelayCommand(DeleteStockLocation, CanDeleteStockLocation));
            }
        }
        /// <summary>
        /// When true, ValidateItem rejects a second active row with the same condition and
        /// location; only the second constructor can set it to false.
        /// </summary>
        private bool _validateSpares = true;

        #region Ctor

        /// <summary>
        /// The vessel id goes into every row built in RefreshItems and Create, and the inventory id
        /// is passed on by NavigateAdjustStock.
        /// </summary>
        public CommonStockDetailCollectionViewModel(INavigationContext context, string vesselId, string vesselInventoryId, List<VesselInventoryLocation> vesselInventoryLocation)
            : base(context)
        {
            _vesselId = vesselId;
            _vesselInventoryId = vesselInventoryId;
            _vesselInventoryLocation = vesselInventoryLocation;
            Refresh();
        }
        /// <summary>
        /// Rows are built straight from the list, with no condition lookup, so _vesselId,
        /// _vesselInventoryId and ConditionList stay null here.
        /// </summary>
        public CommonStockDetailCollectionViewModel(INavigationContext context, List<VesselInventoryLocation> vesselInventoryLocation, bool validateSpares = true)
            : base(context)
        {
            _validateSpares = validateSpares;
            _vesselInventoryLocation = vesselInventoryLocation;
            this.AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, base.NavigationContext)));
        }
        public CommonStockDetailCollectionViewModel()
            : base(DefaultNavigation.NavigationContext.DesignContext())
        {
            // Sample rows and conditions exist only in design mode; at runtime this constructor
            // leaves the collection empty.
            if (base.IsInDesignMode)
            {
                this.ConditionList = new List<MaintenanceAttributeLookupViewModel>()
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup() {AttributeName="New",AttributeId="SYST00000004"},DefaultNavigation.NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup() {AttributeName="Reconditoned",AttributeId="SYST00000005"},DefaultNavigation.NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup() {AttributeName="Written Off",AttributeId="SYST00000006"},DefaultNavigation.NavigationContext.DesignContext())
                };
                this.Add(new VesselInventoryLocationViewModel(new VesselInventoryLocation() { MlaId = "1", Quantity = 1, PltId = "CPSS00000145", LocationName = "Box no M 19", VivId = "1", }, DefaultNavigation.NavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup() { AttributeName = "New", AttributeId = "SYST00000004" }, DefaultNavigation.NavigationContext.DesignContext())));
                this.Add(new VesselInventoryLocationViewModel(new VesselInventoryLocation() { MlaId = "2", Quantity = 2, PltId = "CPSS00000144", LocationName = "BOX NO M-20", VivId = "2", }, DefaultNavigation.NavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup() { AttributeName = "Reconditoned", AttributeId = "SYST00000005" }, DefaultNavigation.NavigationContext.DesignContext())));
            }
        }
        #endregion
        /// <summary>
        /// The row's dirty flag is cleared before the base restores its old values.
        /// </summary>
        protected override void Cancel(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.ClearIsDirty();
            }
            base.Cancel(item, oldValues);
        }
        #region Override
        public override object Create()
        {
            RaiseValueChanged();
            // New rows default to the New condition key.
            VesselInventoryLocation newItem = new VesselInventoryLocation() { MlaId = InventoryLocationConditionType.New.GetKeyValue<InventoryLocationConditionType>() };
            // The matching condition entry is attached only if ConditionList has loaded; otherwise
            // the row gets a null condition.
            return new VesselInventoryLocationViewModel(newItem, base.NavigationContext, _vesselId, this.ConditionList == null || string.IsNullOrWhiteSpace(newItem.MlaId) ? null : this.ConditionList.FirstOrDefault(y => y.AttributeId == newItem.MlaId));
        }

        protected override bool ValidateItem(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            RaiseValueChanged();
            bool isValid = true;
            // A null item yields false without calling Validate, because the && stops early.
            isValid = isValid && item != null && item.Validate();
            if (_validateSpares)
            {
                // The count includes the item itself, so one match is allowed. For example, two
                // active rows with condition New at the same PltId give sameCount 2, which makes
                // the item invalid and shows the warning.
                int sameCount = Items.Count(x => x.MlaId == item.MlaId && x.PltId == item.PltId && (x.Deleted == null || x.Deleted == false));
                isValid = isValid && sameCount <= 1;
                if (sameCount > 1)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Location with same condition is already added.");
                }
            }
            return isValid;
        }
        public async override Task RefreshItems(CancellationToken token)
        {
            // Awaited first so the rows built below can find their condition in ConditionList.
            await GetConditionList();
            if (_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // A row whose MlaId matches no condition entry gets a null condition.
                this.AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, base.NavigationContext, _vesselId, this.ConditionList == null ? null : this.ConditionList.FirstOrDefault(y => y.AttributeId == x.MlaId))));
            }
            // The count is updated before owners are notified, so they see the new total.
            UpdateCount();
            RaiseValueChanged();
        }
        protected override void RaiseCommandChanges()
        {
            if (DeleteStockLocationCommand != null)
            {
                DeleteStockLocationCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetConditionList()
        {
            AddIsBusy();
            // The previous token is released before a new one is created for this fetch.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {
                // A cancelled call is swallowed and leaves conditionData null, so ConditionList
                // keeps its previous value.
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.Condition }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs in finally so the busy marker added above is removed even when the call
                // throws or is cancelled.
                RemoveIsBusy();
            }
            // A null or empty result keeps the existing ConditionList instead of clearing it.
            if (conditionData != null && conditionData.Any())
            {
                this.ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, base.NavigationContext)).ToList();
            }
        }

        #endregion
        private void RaiseValueChanged()
        {
            this.RaiseCommandChanges();
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
        private void NavigateAdjustStock()
        {
            // All row entities are passed, including rows flagged Deleted, together with this
            // collection's ID as parent.
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                ParentId = this.ID,
                VesselInventoryId = _vesselInventoryId,
                LocationDetails = this.Items.Select(x => x.Entity).ToList()
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAdjustStock(base.NavigationContext, parameter);
        }
        private void UpdateCount()
        {
            if (this.Items != null)
            {
                // A null Deleted counts as not deleted, matching the rule in ValidateItem.
                _stockDetailCount = this.Items.Count(x => x.Deleted == null || x.Deleted == false);
                this.RaisePropertyChanged(() => StockDetailCount);
            }
        }
        private bool CanDeleteStockLocation()
        {
            // Deleting requires the module security permission, a selected row and view mode being
            // off.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BEAE1403-1024-4678-A1AC-01C2F14898BD").Permission && this.SelectedItem != null && !_isInViewMode;
        }

        private void DeleteStockLocation()
        {
            if (this.SelectedItem != null)
            {
                // A positive quantity gives an alert and exactly zero asks for confirmation; a
                // negative quantity does nothing.
                if (this.SelectedItem.Quantity > 0)
                {
                    VMService.DialogService.Alert("Only zero stock locations can be deleted.");
                }
                else if (this.SelectedItem.Quantity == 0)
                {
                    VMService.DialogService.Confirm("Do you want to delete this zero stock location record?", (delete) => ConfirmDelete(delete));
                }
            }
        }

        private void ConfirmDelete(bool? delete)
        {
            // Convert.ToBoolean returns false for null, so a dismissed dialog is treated as no.
            if (Convert.ToBoolean(delete))
            {
                if (this.SelectedItem != null)
                {
                    // A row with a PilId stays in the collection flagged Deleted, which drops it
                    // from the count and duplicate checks; a row without one is removed outright.
                    if (!string.IsNullOrWhiteSpace(this.SelectedItem.PilId))
                    {
                        this.SelectedItem.Deleted = true;
                    }
                    else
                    {
                        this.Remove(this.SelectedItem);
                    }
                }
                // Runs after any confirmed answer, even if the selection was cleared meanwhile.
                UpdateCount();
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// Releases the commands, condition list, callback and location lookup, then hands over to
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_adjustStockCommand != null)
            {
                _adjustStockCommand = null;
            }
            if (this.ConditionList != null)
            {
                this.ConditionList.Clear();
                this.ConditionList = null;
            }
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            if (LocationLookup != null)
            {
                LocationLookup.CleanupItems();
                LocationLookup.Clear();
                LocationLookup.Cleanup();
                LocationLookup = null;
            }
            _deleteStockLocationCommand = null;
            base.Cleanup();
        }

        public string VesselInventoryId
        {
            get { return _vesselInventoryId; }
            set
            {
                _vesselInventoryId = value;
                RaisePropertyChanged(() => VesselInventoryId);
            }
        }

        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set
            {
                _conditionList = value;
                RaisePropertyChanged(() => ConditionList);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        /// <summary>
        /// The setter replaces the value directly; UpdateCount overwrites it on the next refresh or
        /// delete.
        /// </summary>
        public int StockDetailCount
        {
            get { return _stockDetailCount; }
            set
            {
                _stockDetailCount = value;
                RaisePropertyChanged(() => StockDetailCount);
            }
        }
    }
}
