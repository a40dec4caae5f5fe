/*
 * A paged, scrollable list of spare-part search results. RefreshSearchResult stores the search
 * criteria and reloads the list. GetItems, the override that supplies pages to the base
 * collection, pairs those criteria with the page request, calls the vessel core API's paged spare
 * search, and wraps each response in a view model. If nothing is selected yet, the first row
 * loaded becomes the selection. Each selection change is broadcast through the default messenger
 * and then reported through the SelectedItemChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class DuplicateSparesResultScrollCollectionViewModel : BaseScrollCollection<FindSpareResponseViewModel>
    {
        /// <summary>
        /// Public delegate field, not an event, so assigning to it replaces any earlier handler. It
        /// runs after the selection message is sent, and Cleanup sets it to null.
        /// </summary>
        public Action SelectedItemChanged;

        private SearchPartRequest _requestParameters;

        /// <summary>
        /// The same list instance the creator passed in, so clearing it in Cleanup also empties the
        /// caller's list.
        /// </summary>
        private List<Lookup> _unitList;

        public DuplicateSparesResultScrollCollectionViewModel(INavigationContext navigationContext, List<Lookup> unitList) : base(navigationContext, false)
        {
            _unitList = unitList;

            // Adds three sample rows for the designer, one each for the EvraTo, Supplier and
            // ManualInventory sources, all using the design navigation context.
            if (IsInDesignMode)
            {
                Add(new FindSpareResponseViewModel(new FindSpareResponse
                {
                    Source = SpareSource.EvraTo,
                    DrawingPosition = "DP01",
                    MakerReferenceNumber = "01234567890123456789",
                    PartId = null,
                    VesselInventoryId = null,
                    PartName = "Screw01",
                    MappedComponents = "Main Engine",
                    PlateSheetNumber = "PSN01",
                    MeasurementUnitDesc = "PCS",
                    RemainingOnBoard = 888
                }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                Add(new FindSpareResponseViewModel(new FindSpareResponse
                {
                    Source = SpareSource.Supplier,
                    DrawingPosition = "DP01",
                    MakerReferenceNumber = "MK01",
                    PartId = "partid0001",
                    VesselInventoryId = null,
                    PartName = "Screw01",
                    MappedComponents = "Main Engine",
                    PlateSheetNumber = "PSN01",
                    MeasurementUnitDesc = "PCS",
                    RemainingOnBoard = 12
                }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                Add(new FindSpareResponseViewModel(new FindSpareResponse
                {
                    Source = SpareSource.ManualInventory,
                    DrawingPosition = "DP01",
                    MakerReferenceNumber = "MK01",
                    PartId = "partid0001",
                    VesselInventoryId = "vivid01",
                    PartName = "Screw01",
                    MappedComponents = "Main Engine",
                    PlateSheetNumber = "PSN01",
                    MeasurementUnitDesc = "PCS",
                    RemainingOnBoard = 5
                }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // When the selection is cleared, receivers get an empty view model rather than null.
            // The sender ID falls back to an empty string when there is no navigation context.
            Messenger.Default.Send(new SelectionMessage<FindSpareResponseViewModel>(
                SelectedItem ?? new FindSpareResponseViewModel(NavigationContext), NavigationContext != null ? NavigationContext.ID : string.Empty,
                null));

            SelectedItemChanged?.Invoke();
        }

        protected override async Task<ScrollResult<List<FindSpareResponseViewModel>>> GetItems(PagedRequest request,
            CancellationToken token)
        {
            PagedResponse<List<FindSpareResponse>> result = null;

            // No criteria means no service call and an empty page. This is the case before the
            // first RefreshSearchResult and after Cleanup.
            if (_requestParameters != null)
            {
                // A cancelled request leaves result null, so it ends in the empty result below.
                // Any other exception is not caught and propagates.
                try
                {
                    CorePagedRequest<SearchPartRequest> corePagedRequest =
                        new CorePagedRequest<SearchPartRequest>(request, _requestParameters);
                    result = await VMService.DataService.VesselServiceCoreAPI.FindSparePartPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (result != null && result.Result != null)
                {
                    List<FindSpareResponseViewModel> data = result.Result
                        .Select(x => new FindSpareResponseViewModel(x, NavigationContext)).ToList();

                    // Only fills an empty selection, so an existing choice survives later pages.
                    // On an empty page FirstOrDefault yields null and the selection stays unset.
                    if (SelectedItem == null)
                    {
                        SelectedItem = data.FirstOrDefault();
                    }

                    // The total pages, total records, page size and page number are passed through
                    // unchanged from the service response.
                    return new ScrollResult<List<FindSpareResponseViewModel>>(data, result.TotalPages,
                        result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<FindSpareResponseViewModel>>.EmptyResult();
        }

        public void RefreshSearchResult(SearchPartRequest requestParameters)
        {
            AddIsBusy();
            // The criteria are stored before Refresh so that the reload queries with them.
            _requestParameters = requestParameters;

            Refresh();
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            // Clearing the criteria makes any later GetItems call return an empty result without
            // querying the service.
            if (_requestParameters != null)
            {
                _requestParameters = null;
            }

            if (_unitList != null)
            {
                _unitList.Clear();
                _unitList = null;
            }

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
