/*
 * Lets the user adjust the stock held at each location of one inventory item and shows the
 * resulting total. RefreshAsync takes the item id, earlier adjustments and vessel id from a
 * PMSNavigationParameter, then loads reason codes first and the condition lookups and per-location
 * stock in parallel, all on one cancellation token under the busy flag. Loaded rows are wrapped in
 * a StockDetailCollectionViewModel, earlier adjustments are copied onto rows with the same PilId,
 * and VesselStock is recomputed as the sum of ROBAfter whenever the collection reports a change.
 * Save validates the total, sends the whole collection through the MvvmLight messenger with the
 * token "AdjustROB" and closes, rather than calling a service itself.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class AdjustStockViewModel : BaseNavigationViewModel
    {
        #region Private variables
        string _vesselInventoryId;
        /// <summary>
        /// Adjustments entered earlier and passed back in through navigation; SetAdjustedStocks
        /// reapplies them to freshly loaded rows.
        /// </summary>
        List<Contracts.Custom.PlannedMaintenance.VesselInventoryLocation> _locationDetails;

        string _vesselId;
        /// <summary>
        /// Total of ROBAfter across all rows, kept current by CalculateVesselStock and checked by
        /// the validation rule.
        /// </summary>
        int _vesselStock;
        StockDetailCollectionViewModel _stockSummaryList;
        List<MaintenanceAttributeLookupViewModel> _conditionList;
        List<ReasonCodeResponse> _commentCategories;
        RelayCommand _saveCommand;
        #endregion

        #region Properties
        public int VesselStock
        {
            get { return _vesselStock; }
            set { Set(() => this.VesselStock, ref _vesselStock, value); }
        }

        public StockDetailCollectionViewModel StockSummaryList
        {
            get { return _stockSummaryList; }
            set { Set(() => this.StockSummaryList, ref _stockSummaryList, value); }
        }

        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set { Set(() => this.ConditionList, ref _conditionList, value); }
        }

        public List<ReasonCodeResponse> CommentCategories
        {
            get { return _commentCategories; }
            set { Set(() => this.CommentCategories, ref _commentCategories, value); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructor
        public AdjustStockViewModel() : base("Adjust Stock", "Adjust Stock")
        {
            // Registered in the constructor so the rule is in place before any Save calls
            // Validate.
            CreateValidations();

            if (IsInDesignMode)
            {
                StockSummaryList = new StockDetailCollectionViewModel();
            }
        }
        #endregion

        #region Methods 
        public async override Task RefreshAsync(object parameter)
        {
            PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _vesselInventoryId = navigationParameter.VesselInventoryId;
                _locationDetails = navigationParameter.LocationDetails;
                _vesselId = navigationParameter.VesselId;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Awaited before the others because SetAdjustedStocks, which runs after the stock
                // rows load, looks up each row's comment category in CommentCategories; running it
                // in parallel could leave that lookup empty.
                await GetReasonAttributeLookupList(cancelToken);

                await Task.WhenAll(GetAttributeLookupList(cancelToken), GetStockSummary(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Validation
        void CreateValidations()
        {
            AddPropertyValidation(() => VesselStock, () =>
            {
                // Only the upper bound is checked: 999,999 passes, 1,000,000 fails, and negative
                // totals pass.
                if (VesselStock > 999999)
                {
                    return "Vessel stock cannot be greater than 999,999.";
                }
                return string.Empty;
            });
        }
        #endregion

        #region Command Methods
        void Save()
        {
            if (Validate())
            {
                // Hands the edited rows to any recipient registered for this type under the
                // "AdjustROB" token; the view then closes only if validation passed.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(StockSummaryList, "AdjustROB");
                CloseAfterSave();
            }
        }
        bool CanSave()
        {
            // Enabled only when at least one row is dirty; a null or empty collection disables
            // saving.
            return StockSummaryList != null && StockSummaryList.Any(x => x.IsDirty);
        }
        #endregion

        #region Data Fetch Calls
        async Task GetStockSummary(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.VesselInventoryLocation> data = null; ;

            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetInventoryStockDetails(_vesselInventoryId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // With no rows returned, StockSummaryList keeps its previous value, which is null on a
            // first load, so Save stays disabled.
            if (data != null && data.Any())
            {
                StockSummaryList = new StockDetailCollectionViewModel(NavigationContext, data, false, _vesselId);
                StockSummaryList.ToList().ForEach(x => x.SetValidateComments(true));
                // The handler is attached before the earlier adjustments are copied in, and the
                // total is then computed explicitly so it is right even if no change event fires.
                StockSummaryList.OnValueChanged += OnValuesChanged;
                SetAdjustedStocks();
                CalculateVesselStock();
            }
        }

        private void SetAdjustedStocks()
        {
            if ((_locationDetails != null) && _locationDetails.Any() && StockSummaryList != null && StockSummaryList.Any())
            {
                foreach (var stockLocation in StockSummaryList)
                {
                    // Rows are matched by PilId; the first matching entry wins and rows with no
                    // match keep the values just loaded.
                    var locationDetail = _locationDetails.FirstOrDefault(x => x.PilId == stockLocation.PilId);
                    if (locationDetail != null)
                    {
                        stockLocation.Entity.AdjustROB = locationDetail.AdjustROB;
                        stockLocation.Entity.AdjustComment = locationDetail.AdjustComment;
                        stockLocation.Entity.Deleted = locationDetail.Deleted;
                        // For example, Quantity 10 with AdjustROB -3 gives ROBAfter 7.
                        stockLocation.ROBAfter = Convert.ToInt32(stockLocation.Quantity) + Convert.ToInt32(stockLocation.AdjustROB);
                        stockLocation.Entity.MlaIdComment = locationDetail.MlaIdComment;
                        // Null when no reason codes were loaded or none has the saved MlaId.
                        stockLocation.SelectedCommentCategory = CommentCategories != null ? CommentCategories.Where(x => x.MlaId == locationDetail.MlaIdComment).FirstOrDefault() : null;
                        // The project selection is rebuilt from the saved id and description
                        // instead of being fetched again.
                        stockLocation.ProjectLookup.SelectedItem = new ProjectLookupSearchResponseViewModel(new Common.Model.Marine.ProjectLookupSearchResponse()
                        {
                            ProjectId = locationDetail.PrjId,
                            Description = locationDetail.PrjDescription
                        }, NavigationContext);
                    }
                }
            }
        }
        async Task GetAttributeLookupList(CancellationToken cancelToken)
        {
            // Both Condition and Judgement are requested, but only Condition entries are kept
            // below.
            var lookupCode = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.Condition, MaintenanceAttributeLookupCode.Judgement };

            List<MaintenanceAttributeLookup> attributeLookups = null;

            try
            {
                attributeLookups = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributeLookups != null && attributeLookups.Any())
            {
                // Entries are compared against the key value of the Condition enum member; nothing
                // is assigned when the service returns no entries.
                ConditionList = attributeLookups.Where(y => y.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.Condition)).Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }
        async Task GetReasonAttributeLookupList(CancellationToken cancelToken)
        {
            var request = new ReasonCodeRequest();
            // Reason codes are requested for the UpdateStockBalance attribute, whose key value is
            // converted to an int for the request.
            request.Attribute = Convert.ToInt32(EnumsHelper.GetKeyValue(InventoryReasonAttribute.UpdateStockBalance));

            List<ReasonCodeResponse> attributeLookups = null;

            try
            {
                attributeLookups = await VMService.DataService.VesselPMSService.GetReasonCodes(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributeLookups != null && attributeLookups.Any())
            {
                // ToList copies the result into a new list.
                CommentCategories = attributeLookups.ToList();
            }
        }
        #endregion

        #region Methods
        private void OnValuesChanged()
        {
            // The total is recomputed first so CanSave is re-evaluated against current row state.
            CalculateVesselStock();
            RaiseCommandChanges();
        }

        void CalculateVesselStock()
        {
            if (StockSummaryList != null && StockSummaryList.Any())
            {
                // Rows without ROBAfter count as 0, so ROBAfter values 7, null and 5 give 12; an
                // empty collection leaves the previous total in place.
                VesselStock = StockSummaryList.Sum(location => location.ROBAfter.GetValueOrDefault());
            }
        }
        #endregion

        #region Clean up
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (StockSummaryList != null)
            {
                // Unsubscribing first means the collection no longer calls back into this view
                // model during or after its own cleanup.
                StockSummaryList.OnValueChanged -= OnValuesChanged;
                StockSummaryList.Cleanup();
                StockSummaryList = null;
            }

            if (ConditionList != null)
            {
                ConditionList.ForEach(x => x.Cleanup());
                ConditionList.Clear();
                ConditionList = null;
            }

            // The field is cleared directly, so no property change notification is raised for
            // CommentCategories.
            if (_commentCategories != null)
            {
                _commentCategories.Clear();
                _commentCategories = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
