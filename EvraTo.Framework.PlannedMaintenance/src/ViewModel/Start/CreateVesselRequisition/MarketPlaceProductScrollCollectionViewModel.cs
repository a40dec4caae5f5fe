/*
 * Holds the results of a marketplace product search for a vessel requisition and exposes the
 * search fields and the commands that drive it. A search first fetches a marketplace access token
 * for the vessel, then builds one product request from the search fields, the vessel and order ids
 * and an optional category, and appends the returned products as item view models. The token and
 * the category id are kept in fields between calls, and the category id must be set with
 * SetSelectedBelvitoCategoryId before a search for it to apply. Busy state is raised around each
 * remote call and cleared in a finally block.
 */
#region

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class MarketPlaceProductScrollCollectionViewModel : BaseScrollCollection<CatalogueDetailsResponseViewModel>
    {
        /// <summary>
        /// Raised from OnSelectedItemChanged so the owning view can react to a new selection.
        /// </summary>
        public Action SelectedItemChanged;
        public Action<int, int> OnCatalogItemServiceCalled;
        #region Members       

        private string _vesselId;
        /// <summary>
        /// Set by GetBelvitoToken; it stays at its previous value when that call is cancelled.
        /// </summary>
        private BelvitoTokenResponse _belvitoToken;
        /// <summary>
        /// Kept as text and converted to an integer only when a search request is built.
        /// </summary>
        private string _marketPlaceCategoryId;
        private string _orderId;

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand => _clearCommand ??= new RelayCommand(ClearSearch);

        private RelayCommand _searchMarketPlaceCommand;
        public RelayCommand SearchMarketPlaceCommand => _searchMarketPlaceCommand ??= new RelayCommand(SearchMarketPlaceProducts);

        #endregion

        #region Properties Formation
        private string _partName;
        public string PartName
        {
            get => _partName;
            set => Set(() => PartName, ref _partName, value);
        }

        private string _makerRefNo;
        public string MakerRefNo
        {
            get => _makerRefNo;
            set => Set(() => MakerRefNo, ref _makerRefNo, value);
        }

        private string _drawingPosition;
        public string DrawingPosition
        {
            get => _drawingPosition;
            set => Set(() => DrawingPosition, ref _drawingPosition, value);
        }

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set => Set(() => SearchText, ref _searchText, value);
        }
        #endregion

        #region Constructor
        public MarketPlaceProductScrollCollectionViewModel(INavigationContext context, string vesselId, string orderId)
            : base(context)
        {
            _vesselId = vesselId;
            _orderId = orderId;
        }

        public MarketPlaceProductScrollCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AutoPage = true;
                var intRandom = new System.Random();

                // Random.Next(1, 5) returns 1 to 4, so integer division gives 1000, 500, 333 or
                // 250 as the sample base cost.
                int basecost = 1000 / intRandom.Next(1, 5);
                base.Add(new CatalogueDetailsResponseViewModel(
                    new Contracts.Custom.Catalogue.CatalogueDetailsResponse()
                    {
                        BaseUnitCost = basecost,
                        CatalogueName = "Promass 300 - Fuel Flow Meters",
                        CatId = "Cat0000001",
                        DrawingPosition = "6440102035",
                        MakerReferenceNumber = "Dwg:Fig.3,4,5,6,7,8,9..",
                        PartName = "Take-up Screw",
                        PlateSheetNumber = "ABC7575",
                        RequiredQuantity = 8,
                        UnitOfMeasurement = "Pc",
                        UnitPrice = 51
                    }, NavigationContext.DesignContext()));
            }
        }
        #endregion        

        #region Commands

        protected override Task<ScrollResult<List<CatalogueDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return null;
        }

        protected override void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Only the three part fields are cleared; SearchText and the chosen category keep their
        /// values.
        /// </summary>
        private void ClearSearch()
        {
            PartName = null;
            MakerRefNo = null;
            DrawingPosition = null;
        }

        /// <summary>
        /// Each AddIsBusy is paired with a RemoveIsBusy in the finally block, so busy state is
        /// cleared even when the call throws.
        /// </summary>
        private async Task GetBelvitoToken()
        {
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();

                try
                {
                    _belvitoToken = await apiHelper.GetMarketPlaceToken(_vesselId);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled token request is ignored and the search continues with whatever
                    // token was stored before; other exceptions propagate to the caller.
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Runs the whole search: reset, token, request, append results, then signal completion; an
        /// exception other than cancellation from either remote call ends it before
        /// OnRefreshComplete is raised.
        /// </summary>
        public async Task GetMarketPlaceProducts()
        {
            // Reset runs before the token call.
            Reset();
            await GetBelvitoToken();

            // Asks only for page 1 with up to 500 items; this method requests no further pages.
            var request = new BelvitoProductRequest()
            {
                PageNumber = 1,
                PartName = PartName,
                MakerReferenceNumber = MakerRefNo,
                PageSize = 500,
                VesselId = _vesselId,
                OrderId = _orderId
            };
            // Without a token the request is still sent, just with no base URL or access token
            // set.
            if (_belvitoToken != null)
            {
                request.BaseUrl = _belvitoToken.BaseUrl;
                request.AccessToken = _belvitoToken.AccessToken;
            }
            if (!string.IsNullOrWhiteSpace(_marketPlaceCategoryId))
            {
                // Convert.ToInt32 throws on text that is not a whole number, so the stored
                // category id must be numeric, e.g. "42" becomes the list [42].
                request.CategoryIds = new List<int> { Convert.ToInt32(_marketPlaceCategoryId) };
            }

            List<Contracts.Custom.Catalogue.CatalogueDetailsResponse> catalogItems = null;
            using (var apiHelper = new MarketPlaceApiMethods())
            {
                AddIsBusy();

                try
                {
                    catalogItems = await apiHelper.GetMarketPlaceProducts(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A null result, from cancellation or from the service, and an empty list both add
            // nothing, but completion is still raised below.
            if (catalogItems != null && catalogItems.Any())
            {
                AddRange(catalogItems.Select(x => new CatalogueDetailsResponseViewModel(x, NavigationContext) { IsSorted = true, VesselId = _vesselId }));
            }

            // Raised whether or not any items were found, so listeners can end their refresh
            // state.
            OnRefreshComplete?.Invoke();
        }

        public void SetSelectedBelvitoCategoryId(string selectedBelvitoCategoryId)
        {
            _marketPlaceCategoryId = selectedBelvitoCategoryId;
        }

        private void SearchMarketPlaceProducts()
        {
            // The task is discarded, so the command returns before the search finishes.
            _ = GetMarketPlaceProducts();
        }

        /// <summary>
        /// Clearing the command fields means a later read of ClearCommand or
        /// SearchMarketPlaceCommand creates a new command through the ??= getter.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged = null;

            _clearCommand = null;
            _searchMarketPlaceCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
