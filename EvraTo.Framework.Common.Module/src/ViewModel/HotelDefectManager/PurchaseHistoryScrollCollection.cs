/*
 * Loads a vessel's purchase order history page by page for a scrolling list and lets the user open
 * the selected order. The list is filtered by vessel, component, system area and order statuses.
 * The caller sets the four filter properties before the first load, and GetItems reads them on
 * every page request, builds the search request and maps each returned order into a view model.
 * Each non-empty page selects its first order, which the view order command uses together with
 * VesselId to navigate to the order details. The parameterless constructor serves the designer and
 * fills in fixed sample orders.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.BaseContracts;
    using EvraTo.Framework.Common.Model.Marine.PMSOrders;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
    using EvraTo.Framework.Common.ViewModel;

    public class PurchaseHistoryScrollCollection : BaseScrollCollection<VesselOrderSearchResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Order statuses to search for; while this is null or empty no query is sent and every
        /// page comes back empty.
        /// </summary>
        List<PurchaseOrderStatus> _purchaseOrderStatuses;
        string _vesselId;
        /// <summary>
        /// Sent as PtrId in the search request.
        /// </summary>
        string _componentId;
        /// <summary>
        /// Sent as PgrId in the search request.
        /// </summary>
        string _systemAreaId;

        RelayCommand _viewOrderCommand;
        #endregion

        #region Constructors

        /// <summary>
        /// Meant for the designer; outside design mode the list starts empty under a design
        /// navigation context.
        /// </summary>
        public PurchaseHistoryScrollCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // The sample RequestedDate and OrderDate values are offsets from the current time,
                // so they shift each time the designer loads.
                AddRange(new List<VesselOrderSearchResponseViewModel>()
                {
                    new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse
                    {
                        OrderNumber="01358",
                        DepartmentName = "E/Radio",
                        AccountCodeDescription = "5412200",
                        CoyId = "3486",
                        PurchaseOrderStatus = PurchaseOrderStatus.SupPendingAppr,
                        OrderName = "UTI Meter annual shore calibaration",
                        RequisitionDate = new DateTime(2016, 10, 28),
                        ExpectDeliveryDate = new DateTime(2016, 12, 28),
                        OrderReceivedDate = null,
                        PurchaseOrderType = PurchaseOrderType.PO,
                        ExpectedDeliveryPort = "MYS - s'pore",
                        PurchaseOrderPriority = PurchaseOrderPriority.Urgent,
                        DepartmentId = "Engineering",
                        AccountId = "1568",
                        RequestedDate= DateTime.Now.AddDays(4),
                        OrderDate = DateTime.Now.AddDays(4),
                        ReceivedAtPort = "ABC"
                    }, designContext),
                     new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse
                    {
                        OrderNumber="90328",
                        DepartmentName = "E/Radio",
                        AccountCodeDescription = "AO0060",
                        CoyId = "3486",
                        PurchaseOrderStatus = PurchaseOrderStatus.SupApproved,
                        OrderName = "Victualling",
                        RequisitionDate = new DateTime(2016, 09, 02),
                        ExpectDeliveryDate = null,
                        OrderReceivedDate = null,
                        PurchaseOrderType = PurchaseOrderType.PO,
                        ExpectedDeliveryPort = "MYS - s'pore",
                        PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                        DepartmentId = "Catering/Galley",
                        AccountId = "8568",
                        RequestedDate= DateTime.Now,
                        OrderDate = DateTime.Now.AddDays(4),
                        ReceivedAtPort = "Oman"
                    }, designContext),
                      new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse
                    {
                        OrderNumber="01304",
                        DepartmentName = "Eng",
                        AccountCodeDescription = "5412200",
                        CoyId = "3486",
                        PurchaseOrderStatus = PurchaseOrderStatus.SupPendingAppr,
                        OrderName = "Motorola",
                        RequisitionDate = new DateTime(2015, 06, 12),
                        ExpectDeliveryDate = new DateTime(2015, 06, 26),
                        OrderReceivedDate = new DateTime (2015, 06, 26),
                        PurchaseOrderType = PurchaseOrderType.PO,
                        ExpectedDeliveryPort = "JPN - Ina",
                        PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                        DepartmentId = "Dev/Navigation",
                        AccountId = "8987",
                        RequestedDate= DateTime.Now.AddDays(8),
                        OrderDate = DateTime.Now.AddDays(4),
                        ReceivedAtPort = "Kochi"
                    }, designContext),
                        new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse
                    {
                        OrderNumber="90330",
                        DepartmentName = "Eng",
                        AccountCodeDescription = "5413500",
                        CoyId = "3486",
                        PurchaseOrderStatus = PurchaseOrderStatus.SupApproved,
                        OrderName = "PAINTS",
                        RequisitionDate = new DateTime(2017, 06, 12),
                        ExpectDeliveryDate = new DateTime(2017, 10, 12),
                        OrderReceivedDate = new DateTime (2015, 12, 26),
                        PurchaseOrderType = PurchaseOrderType.PO,
                        ExpectedDeliveryPort = "JPN - Ina",
                        PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                        DepartmentId = "Medical",
                        AccountId = "8987",
                        RequestedDate= DateTime.Now.AddDays(5),
                        OrderDate = DateTime.Now.AddDays(4),
                        ReceivedAtPort = "Mumbai"
                    }, designContext)
                });
            }
        }

        /// <summary>
        /// An empty list for the given context; the filter values are set before it loads.
        /// </summary>
        public PurchaseHistoryScrollCollection(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context, false)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// These filter properties raise no change notification, so changing a filter does not
        /// reload the list; it only affects the next page request.
        /// </summary>
        public List<PurchaseOrderStatus> PurchaseOrderStatuses
        {
            get { return _purchaseOrderStatuses; }
            set { _purchaseOrderStatuses = value; }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { _vesselId = value; }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { _componentId = value; }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { _systemAreaId = value; }
        }

        public RelayCommand ViewOrderCommand
        {
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder, CanViewOrder)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Perform the actual datasource query
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns>Paged results</returns>
        protected override async Task<ScrollResult<List<VesselOrderSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the query is skipped or cancelled, which leads to the empty result
            // at the end.
            PagedResponse<List<VesselOrderSearchResponse>> result = null;

            // Only vessel, system area, component and statuses come from the filters. Date range,
            // title, account and supplier are left unset, certificate status is None, full text
            // search is on, and UrgentOrder is fixed to MarineVessel.
            var searchRequest = new VesselOrderSearchRequest()
            {
                PgrId = SystemAreaId,
                VesselId = VesselId,
                PurchaseOrderStatus = PurchaseOrderStatuses,
                UrgentOrder = OwnerType.MarineVessel,
                OrderFromDate = null,
                OrderToDate = null,
                OrderTitle = null,
                AccountId = null,
                SupplierId = null,
                CertificateStatus = OrderCertificateStatus.None,
                IsFullTextSearch = true,
                PtrId = ComponentId
            };

            // Without a paged request, the page number and size keep the search request's
            // defaults.
            if (request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            // The busy state is raised even when the query ends up skipped, and the finally block
            // below always removes it.
            AddIsBusy();
            try
            {
                // The service is only called when at least one status is given and
                // PMSLandingOrderCountType, which is never set here, is still null.
                if (searchRequest != null && searchRequest.PMSLandingOrderCountType == null && searchRequest.PurchaseOrderStatus != null && searchRequest.PurchaseOrderStatus.Any())
                {
                    result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesselOrdersPaged(searchRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Cancellation is swallowed by the catch above, so a cancelled page returns as
                // empty; any other exception still clears the busy state and then propagates.
                RemoveIsBusy();
            }


            // A missing or empty result list yields EmptyResult rather than a page with zero
            // items.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new VesselOrderSearchResponseViewModel(x, NavigationContext)).ToList();

                // Each loaded page replaces the selection with its own first order; for example,
                // loading page 2 selects that page's first row.
                SelectedItem = data.FirstOrDefault();

                // The paging figures are taken from the response rather than from the request.
                return new ScrollResult<List<VesselOrderSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<VesselOrderSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The command stays disabled until both a vessel filter and a selected order exist.
        /// </summary>
        bool CanViewOrder()
        {
            return VesselId != null && SelectedItem != null;
        }

        void ViewOrder()
        {
            // Passes the collection's own ID along with the selected order's number, company id,
            // component and system area; the vessel comes from the filter rather than from the
            // order.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, SelectedItem.OrderNumber, SelectedItem.CoyId, ID, SelectedItem.ComponentId, SelectedItem.SystemAreaId);
        }
        #endregion
    }
}
