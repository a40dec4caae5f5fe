/*
 * Holds the editable list of storage locations for one received item and keeps a running tally of
 * how much of the received quantity has been placed. Construction stores the vessel, the locations
 * and the quantities, then calls Refresh. Refresh loads the condition lookups, matches each
 * location to its condition, subscribes to each location's property changes and adds the rows. A
 * new row, an updated row or any row property change calls the OnValueChanged callback so the
 * owner can re-check its commands. Updates also recompute the allocated and pending totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    public class ItemLocationEditableCollection : BaseEditableCollection<LandingFormItemLocationDetailViewModel>
    {
        private string _veselId;
        private List<LandingFormItemLocationDetailViewModel> _locations;
        /// <summary>
        /// Callback supplied by the owner and invoked through RaiseValueChanged when a row is
        /// created, updated or has a property change.
        /// </summary>
        public Action OnValueChanged;
        private int? _landedQuantity;
        private int? _receivedQuantity;
        private List<MaintenanceAttributeLookup> _conditionList;
        /// <summary>
        /// Sum of ReceivedQuantity across rows, recomputed in GetPendingAllocation; it is
        /// read-only, so changes are announced by explicit notifications there.
        /// </summary>
        private int? _allocatedQuantity;
        /// <summary>
        /// Received quantity minus allocated quantity; it is null when the received quantity is
        /// null, because int? subtraction lifts null.
        /// </summary>
        private int? _pendingAllocation;

        public List<MaintenanceAttributeLookup> ConditionList
        {
            get { return _conditionList; }
            set { Set(() => ConditionList, ref _conditionList, value); }
        }

        public int? AllocatedQuantity
        {
            get
            {
                return _allocatedQuantity;
            }
        }

        public int? PendingAllocation
        {
            get
            {
                return _pendingAllocation;
            }
        }
        public ItemLocationEditableCollection(INavigationContext navigationContext, string vesselId, List<LandingFormItemLocationDetailViewModel> locations, int? landedQty, int? receivedQty) : base(navigationContext)
        {
            _veselId = vesselId;
            _locations = locations;
            _landedQuantity = landedQty;
            _receivedQuantity = receivedQty;
            // Refresh is called last so the fields that RefreshItems reads are already set.
            Refresh();
        }

        public ItemLocationEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // Conditions are loaded first so each row's SelectedCondition can be matched by
            // AttributeId below; if the load is cancelled, the matching is skipped when the list
            // is null or empty.
            await GetConditionList();
            if (_locations != null && _locations.Any())
            {
                _locations.ForEach(location =>
                {
                    if (ConditionList != null && ConditionList.Any())
                    {
                        location.SelectedCondition = ConditionList.FirstOrDefault(x => x.AttributeId == location.ConditionId);
                    }
                    // Subscribing each loaded row means edits to existing rows reach the owner
                    // through OnValueChanged.
                    location.PropertyChanged += Location_PropertyChanged;
                });
               
                AddRange(_locations);
            }
            // Totals are computed after the rows are added so they reflect the allocation passed
            // in.
            GetPendingAllocation();
        }

        public override object Create()
        {
            // Notifies before the row is built so the owner re-evaluates its commands as soon as a
            // row is being added; the new row is then subscribed like the loaded ones.
            RaiseValueChanged();
            var newItem = new LandingFormItemLocationDetailViewModel(NavigationContext, _veselId);
            newItem.PropertyChanged += Location_PropertyChanged;
            return newItem;
        }

        protected override void UpdateItem(LandingFormItemLocationDetailViewModel item)
        {
            GetPendingAllocation();
            RaiseValueChanged();
        }

        protected override bool ValidateItem(LandingFormItemLocationDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The count includes the item itself when it is already in Items, so more than one
            // match means another row shares both ConditionId and LocationId; for example, two
            // rows at the same location with the same condition give 2, and the edit is rejected.
            int conditionWithRepeatedOccurance = Items.Count(x => x.ConditionId == item.ConditionId && x.LocationId == item.LocationId);
            
            // The item's own validation runs before the duplicate check, so a row failing both
            // shows no duplicate warning.
            if ((item != null) && !item.Validate())
                return false;
            else if (conditionWithRepeatedOccurance > 1)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Location with same condition is already added.");
                return false;
            }
            return true;
        }

        private async Task GetConditionList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                ConditionList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                                new List<MaintenanceAttributeLookupCode>
                                {
                                     MaintenanceAttributeLookupCode.ConditionCode
                                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so the busy marker taken
                // by AddIsBusy is removed.
                RemoveIsBusy();
            }
        }

        private void RaiseValueChanged()
        {
            if(OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        private void Location_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseValueChanged();
        }

        private void GetPendingAllocation()
        {
            if (Items != null && Items.Any())
            {
                // Rows with no ReceivedQuantity count as zero; for example, received 10 with rows
                // of 4 and null gives allocated 4 and pending 6.
                _allocatedQuantity = Items.Sum(y => y.ReceivedQuantity.GetValueOrDefault());
                _pendingAllocation = _receivedQuantity - _allocatedQuantity;
            }

            // Notifications are raised even when there are no rows, because the backing fields
            // have no setters to raise them.
            RaisePropertyChanged(() => AllocatedQuantity);
            RaisePropertyChanged(() => PendingAllocation);
        }

        public override void Cleanup()
        {
            if(ConditionList != null)
            {
                ConditionList.Clear();
                ConditionList = null;
            }
            base.Cleanup();
        }
    }
}
