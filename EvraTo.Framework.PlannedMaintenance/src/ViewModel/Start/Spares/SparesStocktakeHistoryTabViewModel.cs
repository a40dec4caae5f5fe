/*
 * Shows the stock verification history of one inventory item as a tab. The constructor stores the
 * shared inventory object and the item id. Refresh resolves an id from a string or from an
 * inventory object's VivId and starts the asynchronous load without awaiting it. The load first
 * drops the previous list, then queries the vessel PMS service with that id and the shared
 * object's vessel id. It creates a new list only when rows come back, so an empty result leaves
 * StockHistoryList null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesStocktakeHistoryTabViewModel : TabItemViewModel
    {

        #region Properties

        private VesselInventoryViewModel _sharedObject;
        public VesselInventoryViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private SpecialisedObservableCollection<InventoryStockVerificationHistoryResponseViewModel> _stockHistoryList;
        public SpecialisedObservableCollection<InventoryStockVerificationHistoryResponseViewModel> StockHistoryList
        {
            get { return _stockHistoryList; }
            set { Set(() => StockHistoryList, ref _stockHistoryList, value); }
        }

        #endregion


        /// <summary>
        /// The tab title and two flags go to the base, and the inventory id is stored as the base
        /// tab's Parameter.
        /// </summary>
        public SparesStocktakeHistoryTabViewModel(INavigationContext navigtionContext,  
                                                  string vesselInventoryId,
                                                  VesselInventoryViewModel sharedObject)
                                            : base(navigtionContext, "STOCKTAKE HISTORY", true, false)
        {
            SharedObject = sharedObject;
            Parameter = vesselInventoryId;
        }

        #region Refresh

        /// <summary>
        /// Any other parameter type, including null, leaves vivId empty, so the load clears the
        /// list and makes no request.
        /// </summary>
        public override void Refresh(Object parameter)
        {
            string vivId = "";
            if (parameter is string)
            {
                vivId = parameter as string;
            }
            else if (parameter != null && parameter is VesselInventoryViewModel)
            {
                vivId = (parameter as VesselInventoryViewModel).VivId;
            }

            // The task is not awaited, so Refresh returns at once and the list fills in later.
            Task doGetStockVerificationHistoryDetailsByVivIdAsync = GetStockVerificationHistoryDetailsByVivIdAsync(vivId);
        }

        private async Task GetStockVerificationHistoryDetailsByVivIdAsync(string vivId)
        {
            // Old rows are removed and the property is set to null first, so the view shows no
            // history while the request runs.
            if (StockHistoryList != null)
            {
                StockHistoryList.Clear();
                StockHistoryList = null;
            }

            var token = GetCurrentCancellationToken();
            // VesId is null when no shared object was given to the constructor.
            InventoryStockVerificationHistoryRequest request = new InventoryStockVerificationHistoryRequest() 
            { 
                VivId = vivId , 
                VesId = SharedObject?.VesId
            };
            List<InventoryStockVerificationHistoryResponse> response = null;

            AddIsBusy();
            try
            {
                if (!String.IsNullOrWhiteSpace(vivId))
                {
                   response = await VMService.DataService.VesselPMSService.GetLatestInventoryStockVerificationHistoryDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // No rows leaves the property null rather than an empty collection, so bindings
            // receive null in that case.
            if (response != null && response.Any())
            {
                StockHistoryList = new SpecialisedObservableCollection<InventoryStockVerificationHistoryResponseViewModel>();

                StockHistoryList.AddRange(response.Select(x => new InventoryStockVerificationHistoryResponseViewModel(x, NavigationContext)));  
            }
        }

        #endregion

        #region Finalise
        public override void Cleanup()
        {
            if (_stockHistoryList != null)
            {
                _stockHistoryList.Cleanup();
                _stockHistoryList = null;

            }

            // This also calls Cleanup on the inventory view model handed in through the
            // constructor, so that object is finished when this tab is.
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
