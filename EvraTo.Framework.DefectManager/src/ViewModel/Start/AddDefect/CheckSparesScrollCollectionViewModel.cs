/*
 * Loads vessel inventory rows for one vessel and one or more components from the PMS orders data
 * service, page by page, and wraps each row for display. Each constructor sets up a different
 * mode. The one taking ids pages from the service through GetItems. The one taking a list shows
 * only the rows it is given. The parameterless one holds a single random sample for design time.
 * An owner can attach two callbacks: one runs on selection changes and the other on every property
 * change. Cleanup detaches both callbacks before it cleans each item and then the base.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// GetItems overrides the base hook that supplies each page as a ScrollResult with the page's
    /// items and paging totals.
    /// </summary>
    public class CheckSparesScrollCollectionViewModel
        : BaseScrollCollection<VesselInventoryResponseWrapper>
    {
        #region Constructors

        /// <summary>
        /// Runs after every property change of this collection (see OnPropertyChanged), and is
        /// skipped while null.
        /// </summary>
        public Action RaisedCollectionChanged;

        /// <summary>
        /// Runs when the selected item changes; CheckSparesViewModel attaches its
        /// RaiseCommandChanges here so its command state is checked again.
        /// </summary>
        public Action ParentRaiseNavigationChangedCommand;
        /// <summary>
        /// Only the id-taking constructor sets these two fields, and GetItems reads them to build
        /// the service request.
        /// </summary>
        private string _componentId;
        private string _vesselId;

        public CheckSparesScrollCollectionViewModel(
            INavigationContext context, string vesselId, string componentId)
            : base(context, false)
        {
            // AutoPage is switched on here and in the design-time constructor, but not when the
            // collection is filled from a ready list.
            AutoPage = true;
            _vesselId = vesselId;
            _componentId = componentId;
        }

        public CheckSparesScrollCollectionViewModel(
            INavigationContext context, System.Collections.Generic.List<VesselInventoryResponseWrapper> partList)
            : base(context, false)
        {
            // No ids are stored, so this instance holds only the given items.
            AddRange(partList);
        }

        public CheckSparesScrollCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            AutoPage = true;
            // Builds one sample row from random values so a designer has something to render;
            // nothing here calls the service.
            var random = new Random();
            var sampleItem = new VesselInventoryResponseWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
            {
                ComponentId = @"CPSS00000" + random.Next(100, 999),
                ComponentName = @"Test Component " + random.Next(1, 10),
                DrawingPosition = @"PST1",
                EstimatedCostValue = random.Next(1, 500),
                IsCritical = 1000 / random.Next(1, 5) < 500,
                MakerReferenceNumber= @"GL-5478-56",
                MeasurUnit = @"PC",
                MinimunStock = random.Next(1, 50),
                PartName = @"spare04",
                PendingOrderCount = random.Next(1, 30),
                PlateSheetNumber = @"GL - 5478 - 56",
                QuantityROB = random.Next(1, 15),
                RecommendedQuantity = random.Next(1, 30),
                VesselInventoryId = @"FKAT0000000" + random.Next(1, 10),
                OrderLineNumber = 1,
                ModelName = "XYZ",
                OperationalMinimumQuantity = random.Next(10, 25),
                TechnicalMinimumQuantity = random.Next(10, 25),
                QuantityRequired = random.Next(1, 45),
                LastPurchaseCost = (1000 / random.Next(1, 5)),
                ReorderLevel = random.Next(1, 8),
                IsDangerousGood = true
        };
            Add(sampleItem);
        }

        #endregion

        protected override async Task<ScrollResult<System.Collections.Generic.List<VesselInventoryResponseWrapper>>>
            GetItems(PagedRequest request, CancellationToken token)
        {
            // Busy is raised before the call and lowered in finally, so the count stays balanced
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<VesselInventoryResponse>> result = null;

            // A comma in the component id switches the request to multi-component search: "A,B"
            // sets SearchByMultipleComponent to true, and "A" leaves it false.
            var searchPartRequest = new VesselInventoryRequest
            {
                ComponentId = _componentId,
                VesselId = _vesselId,
                SearchByMultipleComponent = _componentId.Contains(',')
            };

            // Without a paged request, the page number and size keep the request's defaults.
            if (request != null)
            {
                searchPartRequest.PageNumber = request.PageNumber;
                searchPartRequest.PageSize = request.PageSize;
            }

            try
            {
                // A cancelled call is swallowed and leaves result null, so an empty result is
                // returned; any other exception still propagates after busy is lowered.
                result = await VMService.DataService.SSMarinePMSOrdersAPI
                             .GetVesInventoryForOrder(searchPartRequest, token);
            }
            catch (OperationCanceledException)
            {
                //If request cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each response row is wrapped with this collection's navigation context and marked
            // IsSorted, and the paging totals come back from the response unchanged.
            if (result?.Result != null)
            {
                var data = result.Result
                                 .Select(x => new
                                 VesselInventoryResponseWrapper(x, NavigationContext, false){IsSorted=true})
                                 .ToList();
                return new ScrollResult<System.Collections.Generic.List<VesselInventoryResponseWrapper>>(
                    data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<System.Collections.Generic.List<VesselInventoryResponseWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand();
            }
        }

        /// <summary>
        /// Calls the base implementation, then forwards every property change to
        /// RaisedCollectionChanged.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            base.OnPropertyChanged(eventArgs);
            if (RaisedCollectionChanged != null)
            {
                RaisedCollectionChanged();
            }
        }

        /// <summary>
        /// Both callbacks are set to null first, so the owner's handlers can no longer be reached
        /// from this collection while the items and the base are cleaned.
        /// </summary>
        public override void Cleanup()
        {
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand = null;
            }
            if (RaisedCollectionChanged != null)
                RaisedCollectionChanged = null;
            // ToList takes a snapshot of the items so Cleanup can be called on each one before the
            // base cleans up itself.
            Items.ToList().ForEach(item => item.Cleanup());
            base.Cleanup();
        }
    }
}
