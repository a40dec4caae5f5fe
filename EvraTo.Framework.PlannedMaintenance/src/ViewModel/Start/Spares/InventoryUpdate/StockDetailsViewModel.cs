/*
 * Loads and shows the stock held at each location for one vessel inventory item, together with a
 * vessel header and a spare part header. RefreshAsync takes the item and vessel ids from a
 * parameter dictionary, marks the view busy and starts three loads at once. The first load fetches
 * per-location stock from the core vessel API, replaces the location list and recomputes the four
 * totals from it. The other two refresh the vessel header and fetch the spare part header from the
 * PMS service, each replacing only its own property. Cleanup tears the location list down before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate
{
    public class StockDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel inventory id that keys both the stock lookup and the spare header lookup; while
        /// it is blank, neither service is called and the shown data stays as it was.
        /// </summary>
        private string _vesselInventoryId;
        private string _vesselId;
        private SpecialisedObservableCollection<InventoryStockDetailsViewModel> _stockLocationList;
        /// <summary>
        /// The three per-condition totals are sums over StockLocationList with a missing quantity
        /// counted as zero; TotalQuantity instead sums each row's own TotalQuantity.
        /// </summary>
        private int _newTotalQuantity;
        private int _reconditionedTotalQuantity;
        private int _usedTotalQuantity;
        private int _totalQuantity;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        
        public SpecialisedObservableCollection<InventoryStockDetailsViewModel> StockLocationList
        {
            get { return _stockLocationList; }
            set { Set(() => StockLocationList, ref _stockLocationList, value); }
        }

        public int NewTotalQuantity
        {
            get { return _newTotalQuantity; }
            set { Set(() => NewTotalQuantity, ref _newTotalQuantity, value); }
        }

        public int ReconditionedTotalQuantity
        {
            get { return _reconditionedTotalQuantity; }
            set { Set(() => ReconditionedTotalQuantity, ref _reconditionedTotalQuantity, value); }
        }
        public int UsedTotalQuantity
        {
            get { return _usedTotalQuantity; }
            set { Set(() => UsedTotalQuantity, ref _usedTotalQuantity, value); }
        }

        public int TotalQuantity
        {
            get { return _totalQuantity; }
            set { Set(() => TotalQuantity, ref _totalQuantity, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private SearchPartResponseViewModel _spareHeaderDetails;
        public SearchPartResponseViewModel SpareHeaderDetails
        {
            get { return _spareHeaderDetails; }
            set { Set(() => SpareHeaderDetails, ref _spareHeaderDetails, value); }
        }

        #region Constructor
        public StockDetailsViewModel() : base("Stock Details", "Stock Details", null)
        {
            // Design-time sample: one Bridge row with 2 new, no reconditioned and 5 used stock
            // gives per-condition totals of 2, 0 and 5.
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = NavigationContext.DesignContext();
                StockLocationList = new SpecialisedObservableCollection<InventoryStockDetailsViewModel>(
                    navigationContext,
                    new List<InventoryStockDetailsViewModel>()
                    {
                        new InventoryStockDetailsViewModel(
                        new InventoryStockDetails()
                        {
                            LocationName = "Bridge",
                            NewStockQuantity = 2,
                            ReconditionedQuantity = null,
                            UsedStockQuantity = 5
                        }, navigationContext
                        )
                    });
                NewTotalQuantity = StockLocationList.Sum(x => x.NewStockQuantity.GetValueOrDefault());
                ReconditionedTotalQuantity = StockLocationList.Sum(x => x.ReconditionedQuantity.GetValueOrDefault());
                UsedTotalQuantity = StockLocationList.Sum(x => x.UsedStockQuantity.GetValueOrDefault());
                TotalQuantity = StockLocationList.Sum(x => x.TotalQuantity);
            }
        }

        #endregion

        #region RefreshAsync
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary leaves the ids from the previous refresh in
            // place; a dictionary missing either key makes the indexer throw before any load
            // starts.
            if (parameter is Dictionary<string, object> param)
            {
                _vesselInventoryId = param["SelectedSpareIdKey"] as string;
                _vesselId = param["VesselId"] as string;
            }
            // This single busy mark is released by the finally block in GetStockDetails, not by
            // the other two loads.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // The three loads run concurrently and this method completes only when all have
            // finished; the vessel header load takes no token, so only the stock and spare header
            // calls can be cancelled.
            await Task.WhenAll(new List<Task>
            {
                GetStockDetails(token),
                GetVesselHeaderDetail(),
                GetSpareHeaderDetails(token)
            });
        }

        private async Task GetStockDetails(CancellationToken token)
        {
            List<InventoryStockDetails> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetStockDetailsByVivId(_vesselInventoryId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation or failure, releasing the busy mark added by
                // RefreshAsync.
                RemoveIsBusy();
            }
            // A failed result keeps the previous list and totals, so a cancelled reload leaves the
            // old figures showing; an empty result clears them.
            if (result != null)
            {
                StockLocationList = new SpecialisedObservableCollection<InventoryStockDetailsViewModel>(
                    NavigationContext,
                        result.Select(x => new InventoryStockDetailsViewModel(x, NavigationContext))
                        );
                NewTotalQuantity = StockLocationList.Sum(x => x.NewStockQuantity.GetValueOrDefault());
                ReconditionedTotalQuantity = StockLocationList.Sum(x => x.ReconditionedQuantity.GetValueOrDefault());
                UsedTotalQuantity = StockLocationList.Sum(x => x.UsedStockQuantity.GetValueOrDefault());
                TotalQuantity = StockLocationList.Sum(x => x.TotalQuantity);
            }
        }

        /// <summary>
        /// The header view model is created once and then reused; each refresh only updates its
        /// vessel id, which may be null, and asks it to reload.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy mark is removed in finally, even if RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetSpareHeaderDetails(CancellationToken cancelToken)
        {
            SearchPartResponse data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
                {
                    data = await VMService.DataService.VesselPMSService.GetSparePartHeaderDetail(_vesselInventoryId, cancelToken); 
                }                
            }
            catch (OperationCanceledException)
            {
                
            }
            // A cancelled or skipped lookup leaves the previous spare header in place rather than
            // clearing it.
            if (data != null)
            {
                SpareHeaderDetails = new SearchPartResponseViewModel(data, NavigationContext);
            }            
        }

        #region Override Methods
        public override void Cleanup()
        {
            // Items are cleaned up before the list is cleared, since after Clear the list no
            // longer holds them.
            if (StockLocationList != null)
            {
                StockLocationList.CleanupItems();
                StockLocationList.Clear();
                StockLocationList.Cleanup();
                StockLocationList = null;
            }            
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
