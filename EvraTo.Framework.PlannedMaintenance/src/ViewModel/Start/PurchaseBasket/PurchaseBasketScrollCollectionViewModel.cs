/*
 * Pages purchase basket lines for one vessel, filtered by a list of component ids, and wraps each
 * page of results in row view models. It keeps an estimated total cost and a count of lines with
 * no estimated price. Collection changes and row selection changes both recompute these estimates
 * and refresh the availability of two commands. The create-requisition command groups selected
 * rows by vessel inventory id and navigates to requisition creation. The delete command asks for
 * confirmation and then hands the selected basket ids to the DeleteSpares callback.
 * GetPurchaseBasketSpareParts sets the component filter, clears the selection and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Enumerations = EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket
{
#pragma warning disable CA1001 // Types that own disposable fields should be disposable
    public class PurchaseBasketScrollCollectionViewModel : BaseScrollCollection<PurchaseBasketResponseViewModel>
#pragma warning restore CA1001 // Types that own disposable fields should be disposable
    {
        #region Fields

        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Sent as the component filter with every page request; its first entry becomes
        /// _componentId.
        /// </summary>
        private List<string> _componentIds;

        /// <summary>
        /// Passed to each row view model's constructor.
        /// </summary>
        private bool _showDefaultSelection;
#pragma warning disable CA1051 // Do not declare visible instance fields
        /// <summary>
        /// Receives the purchase basket ids of the selected rows after the user confirms the
        /// deletion; the deletion itself is done by whoever assigns this callback.
        /// </summary>
        public Action<List<string>> DeleteSpares;
        /// <summary>
        /// Invoked at the end of every CreateRequisition call, whether or not any rows were
        /// selected.
        /// </summary>
        public Action OnCreateRequisition;
        public Action OnSelection;
#pragma warning restore CA1051 // Do not declare visible instance fields

        /// <summary>
        /// Number of rows whose EstimatedPrice is zero or null.
        /// </summary>
        private int _excludedOrderLine;
        private decimal? _estimatedTotalCost;
        private RelayCommand _deletePurchaseBasketSparesCommand = null;
        private RelayCommand _createRequisitionCommand = null;

        #endregion Fields

        #region Properties

        public int ExcludedOrderLine
        {
            get
            {
                return _excludedOrderLine;
            }
            set
            {
                Set(() => ExcludedOrderLine, ref _excludedOrderLine, value);
            }
        }

        public decimal? EstimatedTotalCost
        {
            get
            {
                return _estimatedTotalCost;
            }
            set
            {
                Set(() => EstimatedTotalCost, ref _estimatedTotalCost, value);
            }
        }

        public RelayCommand DeletePurchaseBasketSparesCommand
        {
            get
            {
                // The commands are created on first access; their CanExecute is re-queried through
                // RaiseCommandChanges.
                return _deletePurchaseBasketSparesCommand ?? (_deletePurchaseBasketSparesCommand = new RelayCommand(DeleteSelectedSpares, CanDeleteSelectedSpares));
            }
        }

        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                return _createRequisitionCommand ?? (_createRequisitionCommand = new RelayCommand(CreateRequisition, CanCreateRequisition));
            }
        }
        #endregion Properties

        #region Constructors

        public PurchaseBasketScrollCollectionViewModel(INavigationContext context, string vesselId, bool showDefaultSelection = false) : base(context)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _showDefaultSelection = showDefaultSelection;
        }

        /// <summary>
        /// Outside design mode this leaves an empty collection with no vessel id. In design mode it
        /// holds one sample row.
        /// </summary>
        public PurchaseBasketScrollCollectionViewModel()
        {
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                AutoPage = true;
                Add(new PurchaseBasketResponseViewModel(new PurchaseBasketResponse
                {
                    ComponentName = "Component1",
                    PartName = "Part Name1",
                    Model = "Model1",
                    MakerReferenceNumber = "MakerReferenceNumber1",
                    DrawingPosition = "Drawing Postion 1",
                    PlateSheetNumber = "Plate sheet number 1",
                    IsDangerousGoods = true,
                    MeasurementUnit = "Units",
                    ROB = 5,
                    RequestedQuantity = 5,
                    TechnicalMinStock = 7,
                    OperationalMinStock = 4,
                    ReorderLevelQuantity = 2,
                    LastPurchaseCost = 10.00M
                }, context));
            }
        }
        #endregion Constructors

        #region Methods

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            // Any add, remove or reset recomputes the totals and command states, so the figures
            // follow paging as well as selection.
            CalculateEstimates();
            RaiseCommandChanges();
        }

        protected override async Task<ScrollResult<List<PurchaseBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<PurchaseBasketResponse>> response = null;
            PurchaseBasketRequest searchRequest = new PurchaseBasketRequest
            {
                VesId = _vesselId,
                ComponentIds = _componentIds
            };

            AddIsBusy();
            try
            {
                // The paging request is copied into the core paged request through a JSON round
                // trip, which carries over properties with matching names. The search criteria are
                // then attached as RequestEntity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<PurchaseBasketRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = searchRequest;
                response = await VMService.DataService.VesselPMSService.GetPurchaseBasketList(pagedRequest, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // On cancellation the response stays null, so an empty result is returned below.
                RemoveIsBusy();
            }
            if (response != null && response.Result != null)
            {
                // Each row gets the vessel id, the current main component id and the selection
                // callback.
                var data = response.Result.Select(x => new PurchaseBasketResponseViewModel(NavigationContext, x, true, _showDefaultSelection)
                {
                    VesselId = _vesselId,
                    MainComponentId = _componentId,
                    SelectionChanged = OnSelectionChanged
                }).ToList();
                // The page metadata is taken from the response, not from the request.
                return new ScrollResult<List<PurchaseBasketResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<PurchaseBasketResponseViewModel>>.EmptyResult();
        }

        public void GetPurchaseBasketSpareParts(List<string> componentIds)
        {
            _componentIds = componentIds;
            // A null or empty list leaves _componentId at its previous value, while the filter
            // itself becomes null or empty.
            if (_componentIds != null && componentIds.Any())
            {
                _componentId = _componentIds.FirstOrDefault();
            }

            if (Items != null && Items.Any())
            {
                // The selection is cleared before reloading, so no stale selection carries over to
                // the new filter.
                Items.ToList().ForEach(x => x.IsSelected = false);
            }
            Refresh();
        }

        private bool CanCreateRequisition()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void CreateRequisition()
        {
            if (Items != null && Items.Any(x => x.IsSelected))
            {
                List<VesselInventoryRequest> orderLinesRequest = new List<VesselInventoryRequest>();
                // For example, selected rows with inventory id A and quantities 2 and 3, plus one
                // with id B and quantity 1, yield two requests: A with quantity 5 and two basket
                // ids, and B with quantity 1.
                var selectedItems = Items.Where(x => x.IsSelected).GroupBy(x => new { x.VesselInventoryId }).Select(group =>
                            new
                            {
                                id = group.Key,
                                totalRequestedQty = group.Sum(f => f.RequestedQuantity),
                            });

                foreach (var item in selectedItems)
                {
                    var purchaseBaskets = Items.Where(x => x.IsSelected && x.VesselInventoryId == item.id.VesselInventoryId);
                    orderLinesRequest.Add(new VesselInventoryRequest()
                    {
                        ComponentId = purchaseBaskets != null && purchaseBaskets.Any() ? purchaseBaskets.FirstOrDefault()?.ComponentId : null,
                        VesselId = _vesselId,
                        RequestedQty = item.totalRequestedQty,
                        VesselInventoryId = item.id.VesselInventoryId,
                        PurchaseBasketIds = purchaseBaskets != null && purchaseBaskets.Any() ? purchaseBaskets.Select(x => x.PurchaseBasketId).ToList() : null
                    });
                }

                // The requisition is opened in store-requisition mode, with the purchase-basket
                // origin flagged and the grouped order lines attached.
                OrderLineParameters parameter = new OrderLineParameters(NavigationContext)
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    OrderType = Enumerations.PurchaseOrderType.StoreRequisitionOrder,
                    IsEditMode = false,
                    NavigateToOrderLine = false,
                    IsFormPurchaseBasket = true,
                    OrderLinesRequest = orderLinesRequest
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameter);
            }
            OnCreateRequisition?.Invoke();
        }

        private bool CanDeleteSelectedSpares()
        {
            // Deleting requires the Permission flag from the module security lookup and at least
            // one selected row.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6FDE9700-28A0-46F4-8782-3109CDF61D7B").Permission
                && Items != null && Items.Any(x => x.IsSelected);
        }

        private void DeleteSelectedSpares()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected part(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // The dialog result is a nullable bool, so only an explicit Yes deletes.
                    if (value == true)
                    {
                        // The selection is checked again when the dialog closes, because it may
                        // have changed while the dialog was open.
                        if (DeleteSpares != null && Items != null && Items.Any(x => x.IsSelected))
                        {
                            DeleteSpares(Items.Where(x => x.IsSelected).Select(y => y.PurchaseBasketId).ToList());
                        }
                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }

        private void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if needed, then asks bound controls to
            // re-evaluate CanExecute.
            DeletePurchaseBasketSparesCommand?.RaiseCanExecuteChanged();
            CreateRequisitionCommand?.RaiseCanExecuteChanged();
        }

        private void OnSelectionChanged()
        {
            RaiseCommandChanges();
            CalculateEstimates();
            OnSelection?.Invoke();
        }

        private void CalculateEstimates()
        {
            if (Items != null)
            {
                // The totals cover all loaded rows, not just the selected ones. For example,
                // prices 10, null and 0 give a total of 10 and 2 excluded lines.
                EstimatedTotalCost = Items.Sum(x => x.EstimatedPrice);
                ExcludedOrderLine = Items.Where(x => x.EstimatedPrice == 0 || x.EstimatedPrice == null).Count();
            }
        }
        public override void Cleanup()
        {
            // The filter list, callbacks and commands are released before base cleanup, so no
            // further callbacks reach the host.
            if (_componentIds != null)
            {
                _componentIds.Clear();
                _componentIds = null;
            }

            if (OnCreateRequisition != null)
            {
                OnCreateRequisition = null;
            }
            if (DeleteSpares != null)
            {
                DeleteSpares = null;
            }
            _deletePurchaseBasketSparesCommand = null;
            _createRequisitionCommand = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
