/*
 * Holds the editable rows of stock kept at vessel inventory locations, one view model per location
 * and condition, for a stock adjustment. The constructor stores the vessel, inventory and location
 * data, then Refresh loads the condition lookup from the vessel service before running the base
 * refresh, so rows built in RefreshItems can be paired with their condition. Create and
 * ValidateItem both notify OnValueChanged first. Validation rejects a row that fails its own
 * checks or that shares its condition and location with another row. Cleanup empties the condition
 * list.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonAdjustStockDetailCollectionViewModel : BaseEditableCollection<VesselInventoryLocationViewModel>
    {
        #region Events

        /// <summary>
        /// Optional callback invoked with no arguments when a row is created or validated; while it
        /// is null nothing is called.
        /// </summary>
        public Action OnValueChanged;

        #endregion

        #region Fields

        private string _vesselId;
        /// <summary>
        /// Source records supplied by the caller; RefreshItems wraps each one, and a null or empty
        /// list yields no rows.
        /// </summary>
        private List<VesselInventoryLocation> _vesselInventoryLocation;
        private string _vesselInventoryId;
        /// <summary>
        /// Passed to rows made by Create, while rows loaded in RefreshItems always receive true
        /// instead.
        /// </summary>
        private bool _isEditMode;
        private List<MaintenanceAttributeLookupViewModel> _conditionList;

        #endregion

        #region Constructor

        public CommonAdjustStockDetailCollectionViewModel(INavigationContext context, string vesselId, string vesselInventoryId, List<VesselInventoryLocation> vesselInventoryLocation, bool isEditMode=true) : base(context)
        {
            _isEditMode = isEditMode;
            _vesselId = vesselId;
            _vesselInventoryId = vesselInventoryId;
            _vesselInventoryLocation = vesselInventoryLocation;
            // Refresh is async void, so the constructor returns before the condition lookup and
            // the rows are in place.
            Refresh();
        }


        public CommonAdjustStockDetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this parameterless constructor leaves the collection empty and
            // every field unset.
            if (IsInDesignMode)
            {
                ConditionList = new List<MaintenanceAttributeLookupViewModel>()
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                    {
                        AttributeName = "New",
                        AttributeId= "SYST00000004",
                    }, NavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                    {
                        AttributeName = "Reconditoned",
                        AttributeId= "SYST00000005",
                    }, NavigationContext.DesignContext()),
                };

                // These sample rows get a null vessel id, since _vesselId is never assigned on
                // this path.
                Add(new VesselInventoryLocationViewModel(
                       new VesselInventoryLocation
                       {
                           MlaId = "1",
                           Quantity = 1,
                           PltId = "CPSS00000145",
                           LocationName = "Box no M 19",
                           VivId = "1",
                           PilId = "GLAS0001",
                           AdjustROB = 1,
                           AdjustComment = "Test"
                       },
                       NavigationContext.DesignContext(),
                       _vesselId,
                       new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                       {
                           AttributeName = "New",
                           AttributeId = "SYST00000004",
                       }, NavigationContext.DesignContext()),
                       false)
                {
                    ROBAfter = 1
                });

                Add(new VesselInventoryLocationViewModel(
                       new VesselInventoryLocation
                       {
                           MlaId = "2",
                           Quantity = 2,
                           PltId = "CPSS00000144",
                           LocationName = "BOX NO M-20",
                           VivId = "2",
                           PilId = "GLAS0002",
                           AdjustROB = 2,
                           AdjustComment = "Test"
                       },
                       NavigationContext.DesignContext(),
                       _vesselId,
                       new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
                       {
                           AttributeName = "Reconditoned",
                           AttributeId = "SYST00000005",
                       }, NavigationContext.DesignContext()),
                       false)
                {
                    ROBAfter = 2
                });
            }
        }

        #endregion

        #region ValidateItem

        public override object Create()
        {
            // The subscriber is told before the new row exists, on every call, whatever the caller
            // then does with the row.
            RaiseValueChanged();

            // New rows start with the New condition key; if ConditionList is not loaded yet or
            // holds no matching entry, the row gets a null condition.
            VesselInventoryLocation newItem = new VesselInventoryLocation
            {
                MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.New)
            };

            return new VesselInventoryLocationViewModel(newItem, NavigationContext, _vesselId,
                ConditionList != null && !string.IsNullOrWhiteSpace(newItem.MlaId) ?
                (ConditionList.Where(y => y.AttributeId == newItem.MlaId).FirstOrDefault()) : null
                , _isEditMode);
        }

        protected override bool ValidateItem(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            RaiseValueChanged();

            // Counts rows that share both condition and location, including the row under
            // validation when it is already in Items; for example two rows with MlaId A and PltId
            // P give 2, so that row is refused.
            var itemCount = Items.Count(x => x.MlaId == item.MlaId && x.PltId == item.PltId);

            // The row's own checks run first, so the duplicate alert only appears for a row that
            // is otherwise valid.
            if (item != null && !item.Validate())
            {
                return false;
            }
            else if (itemCount > 1)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Location with same condition is already added.");
                return false;
            }

            return true;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            if(_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // Each supplied record becomes a row whose condition is matched by MlaId; an
                // unmatched MlaId or a null ConditionList gives a null condition.
                AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, 
                    NavigationContext,
                    _vesselId,
                    ConditionList != null ? (ConditionList.Where(y => y.AttributeId == x.MlaId).FirstOrDefault()) : null,
                    true)));
            }

            // The rows are added synchronously, so an already completed task with a null result is
            // returned.
            return Task.FromResult(default(VesselInventoryLocationViewModel));
        }

        public override async void Refresh()
        {
            // Awaiting first keeps base.Refresh from running until ConditionList has been set or
            // the lookup has ended.
            await GetConditionList();
            base.Refresh();
        }

        private async Task GetConditionList()
        {
            AddIsBusy();
            // Any earlier lookup still in flight is cancelled before a fresh token is made for
            // this one.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<MaintenanceAttributeLookup> conditionData = null;

            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>
                {
                    MaintenanceAttributeLookupCode.Condition 
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Mute it by design
            }
            finally
            {
                // The busy counter added above is released whether the call succeeded, was
                // cancelled or threw.
                RemoveIsBusy();
            }

            // A cancelled, null or empty result leaves ConditionList as it was rather than
            // clearing it.
            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }

        #endregion

        #region private Methods

        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (ConditionList != null)
            {
                // Clearing before nulling empties the list for anyone still holding the same
                // reference; the setter then raises a change notice for null.
                ConditionList.Clear();
                ConditionList = null;
            }

            base.Cleanup();
        }
        #endregion

        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            // Every assignment raises PropertyChanged, even when the same list is set again.
            set
            {
                _conditionList = value;
                RaisePropertyChanged(() => ConditionList);
            }
        }
    }
}
