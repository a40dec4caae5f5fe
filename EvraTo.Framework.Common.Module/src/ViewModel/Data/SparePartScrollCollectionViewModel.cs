/*
 * Drives a paged spare part search for a vessel. Four text filters plus VesselId are sent to the
 * inventory API, and each page of results is wrapped into VesselInventoryResponseWrapper rows for
 * the scrolling base collection. SearchCommand is enabled only while at least one text filter is
 * non-blank; it triggers a refresh and then runs OnSearchResultChangedAction. ClearCommand blanks
 * the text filters, selection changes are forwarded to OnSelectedItemChangedAction, and a second
 * constructor can seed the list from an existing part list without searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.BaseContracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// this class is used for vessel inventory list view model
    /// </summary>
    public class SparePartScrollCollectionViewModel : BaseScrollCollection<VesselInventoryResponseWrapper>
    {
        /// <summary>
        /// Both callbacks are optional; each is invoked only when non-null and is cleared in
        /// Cleanup.
        /// </summary>
        public Action OnSelectedItemChangedAction;
        public Action OnSearchResultChangedAction;

        private string _partName;
        private string _drawingPosition;
        private string _makerReferenceNumber;
        private string _plateSheetNumber;
        private string _vesselId;
        private string _accountingCompanyId;
        private string _orderNumber;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        /// <summary>
        /// Part Name
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set { Set(() => PartName, ref _partName, value); }
        }

        /// <summary>
        /// Drawing position Code
        /// </summary>
        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        /// <summary>
        /// Reference number
        /// </summary>
        public string MakerReferenceNumber
        {
            get { return _makerReferenceNumber; }
            set { Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value); }
        }

        /// <summary>
        /// Plate sheet number
        /// </summary>
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); }
        }

        /// <summary>
        /// Vessel ID
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Accounting Company Id
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        /// <summary>
        /// Order Number
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }

        /// <summary>
        /// Command For SearchCommand
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Built once and cached, with CanSearch as its can-execute check.
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                                       () => SearchData(),
                                       () => CanSearch()));
            }
        }

        /// <summary>
        /// Reset Command
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // ClearCommand has no can-execute check, so it is always enabled.
                return _clearCommand ?? (_clearCommand = new RelayCommand(
                                                    () => ResetFields()
                                                  ));
            }
        }
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public SparePartScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // Design-time only: fills one sample row with random figures and sample filter text
            // for the designer, while at runtime this constructor adds nothing.
            if (IsInDesignMode)
            {
                AutoPage = true;
                Random rd = new Random();
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                var collection = new VesselInventoryResponseWrapper(
                    new VesselInventoryResponse()
                    {
                        ComponentId = "CPSS00000261",
                        ComponentName = "Test Component 9",
                        DrawingPosition = "PST1",
                        EstimatedPrice = rd.Next(1, 500),
                        IsCritical = (1000 / rd.Next(1, 5) < 500),
                        MakerReferenceNumber = "GL-5478-56",
                        MeasurUnit = "PC",
                        MinimunStock = rd.Next(1, 50),
                        PartName = "spare04",
                        PendingOrderCount = rd.Next(1, 30),
                        PlateSheetNumber = "GL - 5478 - 56",
                        QuantityROB = rd.Next(1, 15),
                        RecommendedQuantity = rd.Next(1, 30),
                        VesselInventoryId = "FKAT00000001"
                    },
                    context)
                {
                    // rd.Next(1, 5) returns 1 to 4, so in integer division 1000 / rd.Next(1, 5) is
                    // 1000, 500, 333 or 250. LastPurchaseCost takes one of these values, and the
                    // IsCritical test above is true only for 333 or 250.
                    QuantityRequired = rd.Next(1, 45),
                    LastPurchaseCost = 1000 / rd.Next(1, 5),
                    ReorderLevel = rd.Next(1, 8)
                };
                Add(collection);
                PartName = "ABC Fire Extinguisher";
                MakerReferenceNumber = "16276";
                PlateSheetNumber = "P90201-0220";
                DrawingPosition = "6509001500";
            }
        }

       /// <summary>
       /// Constructor
       /// </summary>
       /// <param name="context"></param>
       /// <param name="partList"></param>
        public SparePartScrollCollectionViewModel(INavigationContext context, List<VesselInventoryResponseWrapper> partList):base(context, false)
        {
            // A null list leaves the collection empty; otherwise the items are added as given,
            // with no search run.
            if(partList != null)
            {
                AddRange(partList);
            }
        }

        /// <summary>
        /// This method performs search on user filter criterion
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected async override Task<ScrollResult<List<VesselInventoryResponseWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // AutoPage is set true on each fetch, whichever constructor was used.
            AutoPage = true;
            PagedResponse<List<VesselInventoryResponse>> result = null;
            // Only VesselId, PartName, DrawingPosition, MakerReferenceNumber and PlateSheetNumber
            // are copied into the request; AccountingCompanyId and OrderNumber are not.
            VesselInventoryRequest _requestParameters = new VesselInventoryRequest();
            _requestParameters.VesselId = VesselId;
            _requestParameters.PartName = PartName;
            _requestParameters.DrawingPosition = DrawingPosition;
            _requestParameters.MakerReferenceNumber = MakerReferenceNumber;
            _requestParameters.PlateSheetNumber = PlateSheetNumber;
            // Without a paged request, PageNumber and PageSize keep whatever defaults
            // VesselInventoryRequest has.
            if (request != null)
            {
                _requestParameters.PageNumber = request.PageNumber; 
                _requestParameters.PageSize = request.PageSize;
            }

            // Cancellation is swallowed, which leaves result null and produces an empty page;
            // other exceptions propagate to the caller.
            try
            {

                // Follows the same rule as CanSearch: the call is made when any of the four text
                // filters is non-blank. For example, only PlateSheetNumber = "P1" passes, while
                // all four blank skips the call and yields an empty result.
                if (_requestParameters != null
                    && (!(string.IsNullOrWhiteSpace(_requestParameters.PartName) && 
                    string.IsNullOrWhiteSpace(_requestParameters.DrawingPosition) &&
                    string.IsNullOrWhiteSpace(_requestParameters.MakerReferenceNumber)) ||
                    !string.IsNullOrWhiteSpace(_requestParameters.PlateSheetNumber)))
                {
                    result = await VMService.DataService.SSMarinePMSInventoryAPI.SearchSparePartDetail(_requestParameters, token);
                }
            }
            catch (OperationCanceledException) { }
            // A null response, a null Result or zero items all give EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each item is wrapped with the current NavigationContext and IsSorted set true,
                // and the paging totals come from the server response, not from the list count.
                List<VesselInventoryResponseWrapper> partList = result.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext) { IsSorted = true }).ToList();
                return new ScrollResult<List<VesselInventoryResponseWrapper>>(partList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<VesselInventoryResponseWrapper>>.EmptyResult();
            }
        }

        /// <summary>
        /// Method to check the search can execute command
        /// </summary>
        /// <returns></returns>
        private bool CanSearch()
        {
            // The search is enabled when any of the four text filters is non-blank, and whitespace
            // alone counts as blank. VesselId plays no part in the check.
            return !(string.IsNullOrWhiteSpace(PartName) &&
                    string.IsNullOrWhiteSpace(DrawingPosition) &&
                    string.IsNullOrWhiteSpace(MakerReferenceNumber)) ||
                    !string.IsNullOrWhiteSpace(PlateSheetNumber);

        }
      
        /// <summary>
        /// Search Data
        /// </summary>
        private void SearchData()
        {
            // Refresh is the base collection's reload, and the result callback is invoked right
            // after Refresh returns, whether or not any row was found.
            Refresh();
            if(OnSearchResultChangedAction != null)
            {
                OnSearchResultChangedAction();
            }
        }

        /// <summary>
        /// Reset Fields
        /// </summary>
        private void ResetFields()
        {
            // Only the four text filters are cleared; VesselId and the loaded rows stay, and the
            // list is not refreshed.
            PartName = null;
            MakerReferenceNumber = null;
            DrawingPosition = null;
            PlateSheetNumber = null;
        }

        /// <summary>
        /// Force Raise Command Changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Does nothing before SearchCommand has been accessed, since that command is created
            // lazily; otherwise it makes the command re-query CanSearch.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raised on selected item changed
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Forwards the base class's selection-change hook to the optional callback.
            if (OnSelectedItemChangedAction != null)
            {
                OnSelectedItemChangedAction();
            }
        }
       
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached commands and both callbacks before base cleanup, so this collection
            // no longer references whatever the callbacks captured.
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if(OnSelectedItemChangedAction != null)
            {
                OnSelectedItemChangedAction = null;
            }
            if (OnSearchResultChangedAction != null)
            {
                OnSearchResultChangedAction = null;
            }
            base.Cleanup();
        }

    }
}
