/*
 * Holds the editable rows for adjusting the stock of one vessel inventory item, one row per
 * storage location and condition. The constructor stores the vessel id, the inventory id and the
 * caller's location records, then calls Refresh. RefreshItems fetches the condition lookups and
 * the adjustment reason codes at the same time, then wraps each location record in a row view
 * model with its matching condition. Create adds rows that default to the New condition, and
 * ValidateItem rejects rows that fail their own checks or repeat a condition and location pair.
 * OnValueChanged is raised on each create and validate so the owner can react to edits.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class AdjustStockCollectionViewModel : BaseEditableCollection<VesselInventoryLocationViewModel>
    {
        /// <summary>
        /// Callback the owner may set; it is invoked through RaiseValueChanged on every Create and
        /// ValidateItem call and is cleared in Cleanup.
        /// </summary>
        public Action OnValueChanged;
        private string _vesselId;
        /// <summary>
        /// Location records supplied by the caller; RefreshItems turns them into rows only after
        /// the condition list has been fetched.
        /// </summary>
        private List<VesselInventoryLocation> _vesselInventoryLocation;
        private string _vesselInventoryId;

        #region Public
        /// <summary>
        /// Condition lookups built by GetConditionList, with the written-off condition removed.
        /// Rows find their condition here by AttributeId. The list stays null if the service
        /// returned nothing or the call was cancelled.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get => _conditionList;
            set => _conditionList = value;
        }

        /// <summary>
        /// Reason codes for inventory adjustments, filled by GetReasonAttributeLookupList; stays
        /// null when none are returned.
        /// </summary>
        private List<ReasonCodeResponse> _commentCategories;
        public List<ReasonCodeResponse> CommentCategories
        {
            get => _commentCategories;
            set => _commentCategories = value;
        }

        #endregion
        #region Constructor

        public AdjustStockCollectionViewModel(INavigationContext context, string vesselId, string vesselInventoryId, List<VesselInventoryLocation> vesselInventoryLocation) : base(context)
        {
            _vesselId = vesselId;
            _vesselInventoryId = vesselInventoryId;
            _vesselInventoryLocation = vesselInventoryLocation;
            // The three fields are assigned before Refresh because RefreshItems reads all of them.
            Refresh();
        }

        /// <summary>
        /// Constructor used in design-mode (ONLY)
        /// </summary>
        public AdjustStockCollectionViewModel() : base(DesignNavigationContext.DesignContext())
        {
            // Sample data for the designer only: two conditions and one location row for each,
            // with ROBAfter preset.
            if (IsInDesignMode)
            {
                ConditionList = new List<MaintenanceAttributeLookupViewModel>
                {
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup{AttributeName = "New", AttributeId=  MaintenanceCode.SYST00000004.ToString()}, DesignNavigationContext.DesignContext()),
                    new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup{AttributeName = "Reconditoned", AttributeId= MaintenanceCode.SYST00000005.ToString()}, DesignNavigationContext.DesignContext()),
                };
                var newConditionLocation = new VesselInventoryLocationViewModel(new VesselInventoryLocation { MlaId ="1",Quantity = 1,PltId = "CPSS00000145",LocationName = "Box no M 19",VivId = "1",PilId = "GLAS0001",AdjustROB =1,AdjustComment ="Test"}, DesignNavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "New", AttributeId = MaintenanceCode.SYST00000004.ToString() }, DesignNavigationContext.DesignContext()));
                newConditionLocation.ROBAfter = 1;
                Add(newConditionLocation);

                var reconditionedLocation = new VesselInventoryLocationViewModel(new VesselInventoryLocation { MlaId = "2", Quantity = 2, PltId = "CPSS00000144", LocationName = "BOX NO M-20", VivId = "2", PilId = "GLAS0002",AdjustROB =2,AdjustComment = "Test" }, DesignNavigationContext.DesignContext(), _vesselId, new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup { AttributeName = "Reconditoned", AttributeId = MaintenanceCode.SYST00000005.ToString() }, DesignNavigationContext.DesignContext()));
                reconditionedLocation.ROBAfter = 2;
                Add(reconditionedLocation);
            }
        }
        #endregion
        #region Create
        /// <summary>
        /// Create a new inventory location on the UI.
        /// </summary>
        /// <returns>Newly created VesselInventoryLocationViewModel object.</returns>
        public override object Create()
        {
            RaiseValueChanged();
            // A new row starts with the New condition key and is tied to this inventory through
            // VivId.
            VesselInventoryLocation newItem = new VesselInventoryLocation() { MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.New), VivId = _vesselInventoryId };

            // The row's condition view model is null when the condition list has not loaded or has
            // no matching AttributeId.
            var selectedConditionType = ConditionList != null && !string.IsNullOrWhiteSpace(newItem.MlaId)
                 ? ConditionList.FirstOrDefault(y => y.AttributeId == newItem.MlaId)
                 : null;

            // Project validation is turned off for rows created here.
            VesselInventoryLocationViewModel vm = new VesselInventoryLocationViewModel(newItem, NavigationContext, _vesselId, selectedConditionType, true) { ValidateProjectRequired = false };

            // Only rows made by Create get this handler, so editing one re-evaluates the
            // collection's commands. Rows loaded in RefreshItems are not subscribed.
            vm.PropertyChanged += SpareLocation_PropertyChanged;

            return vm;
        }
        #endregion

        #region Validate
        /// <summary>
        /// Validate the values entered for each item on UI
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="oldValues">Old values</param>
        /// <returns>Validated or not</returns>
        protected override bool ValidateItem(VesselInventoryLocationViewModel item, IDictionary<string, object> oldValues)
        {
            RaiseValueChanged();
            // The count includes the item itself. For example, two rows with the same MlaId and
            // PltId give a count of 2, which triggers the duplicate warning.
            int count = Items.Count(x => x.MlaId == item.MlaId && x.PltId == item.PltId);
            // A row that fails its own Validate is rejected first, without the duplicate warning.
            if (item != null && !item.Validate())
            {
                return false;
            }
            else if (count > 1)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Location with same condition is already added.");
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region RefreshItems
        /// <summary>
        /// Load all the information into the ViewModel passed to the UI.
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>Task.</returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Both lookups are awaited before any rows are built, because the rows resolve their
            // condition from ConditionList.
            await Task.WhenAll(GetConditionList(token),
                GetReasonAttributeLookupList(token));
            if (_vesselInventoryLocation != null && _vesselInventoryLocation.Any())
            {
                // Each record is matched to a condition by MlaId, and gets null when ConditionList
                // is missing or has no match.
                AddRange(_vesselInventoryLocation.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext, _vesselId, ConditionList != null ?
                     ConditionList.FirstOrDefault(y => y.AttributeId == x.MlaId) : null, true)));
            }
        }

        private async Task GetConditionList(CancellationToken cancelToken)
        {
            // Busy is removed in the finally block, so the indicator is cleared even when the call
            // is cancelled or throws.
            AddIsBusy();

            // Cancellation is swallowed and leaves this null, so ConditionList keeps its previous
            // value.
            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>
                {
                    MaintenanceAttributeLookupCode.MaintenanceCondition
                }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
                // The written-off condition is excluded so it cannot be picked for a location.
                // Only the first matching entry is removed.
                var writtenOffCondition = ConditionList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.WrittenOff));
                if (writtenOffCondition != null && writtenOffCondition.Any())
                {
                    ConditionList.Remove(writtenOffCondition.FirstOrDefault());
                }
            }
        }

        private async Task GetReasonAttributeLookupList(CancellationToken cancelToken)
        {
            // The reason attribute is the key of the inventory-adjustment enum value, converted to
            // an int for the request.
            var request = new ReasonCodeRequest
            {
                Attribute = Convert.ToInt32(EnumsHelper.GetKeyValue(InventoryReasonAttribute.InventoryAdjustment)),
            };

            // Stays null if the request is cancelled, which leaves CommentCategories unchanged.
            List<ReasonCodeResponse> attributeLookups = null;
            try
            {
                attributeLookups = await VMService.DataService.VesselPMSService.GetReasonCodes(request, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (attributeLookups != null && attributeLookups.Any())
            {
                CommentCategories = attributeLookups.ToList();
            }
        }
        #endregion

        private void RaiseValueChanged()
        {
            OnValueChanged?.Invoke();
        }
        #region Clean up
        /// <summary>
        /// To clear the memory and nullify the object
        /// </summary>
        public override void Cleanup()
        {
            // Empties and drops both lookup lists and the owner callback before the base class
            // cleanup runs.
            if (_conditionList != null)
            {
                _conditionList.Clear();
                _conditionList = null;
            }

            if (_commentCategories != null)
            {
                _commentCategories.Clear();
                _commentCategories = null;
            }

            if (OnValueChanged != null)
                OnValueChanged = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// An edit of an added location row refreshes the collection's commands.
        /// </summary>
        private void SpareLocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
