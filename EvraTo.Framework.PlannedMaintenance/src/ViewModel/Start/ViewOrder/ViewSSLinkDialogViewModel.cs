using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Resource.Common;
using static EvraTo.Framework.Common.DataServices.CoreApiServices.IPurchasingServiceCoreAPI;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// State lives in bound properties assigned through Set, so each assignment raises
    /// PropertyChanged for the view. Most list properties are replaced with a new collection on
    /// each load; the work order and work order history collections are instead recreated empty and
    /// then filled in place.
    /// </summary>
    public class ViewSSLinkDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Identifiers copied from the navigation parameter by ExtractParameter. Several loaders
        /// read these fields directly rather than taking arguments, so ExtractParameter must run
        /// before the loaders start.
        /// </summary>
        private string _vesselId;
        private string _systemAreaId;
        private string _componentId;
        private string _componentCategoryId;
        private string _orderNumber;
        private string _findingId;
        private string _orderId;
        /// <summary>
        /// Created once by GetVesselHeaderDetail and reused on later refreshes. Its VesselDetail
        /// also feeds the HDM request company id and the vessel name and id given to findings, MOC
        /// tasks and work order history rows.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ComponentSearchResponse _componentDetails;
        private List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// Set by GetVesselOrderHeaderDetail; its OrderType and OrderId gate the service-detail and
        /// order-linked loaders in Refresh.
        /// </summary>
        private OrderPreviewViewModel _orderHeaderDetail;
        private bool _isServiceOrder;
        private string _accountingCompanyId;
        private VesselServiceRequest _serviceDetails;
        private VesselPostionViewModel _vesselNextPosition;
        private string _accountCodeDescription;
        private SpecialisedObservableCollection<LinkedDefectViewModel> _defectList;
        /// <summary>
        /// Running total of linked rows across every list loader; Refresh sets it to 0 before any
        /// loader adds to it.
        /// </summary>
        private int _linkedCount = 0;

        private List<LinkedDefectViewModel> _mappedDefects;

        private SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel> _certificateList;
        private SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel> _mocTaskList;
        private SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel> _findingList;

        private SpecialisedObservableCollection<LinkedHDMResponseViewModel> _HDMList;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrderList;
        private SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> _workOrderHistoryList;
        private SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> _defectCorrectiveActionList;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public ComponentSearchResponse ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        public OrderPreviewViewModel OrderHeaderDetail
        {
            get
            {
                return _orderHeaderDetail;
            }
            set
            {
                Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value);
            }
        }

        /// <summary>
        /// Set only when an order header is returned, so if the lookup yields nothing the value
        /// from the previous refresh stays.
        /// </summary>
        public bool IsServiceOrder
        {
            get
            {
                return _isServiceOrder;
            }
            set
            {
                Set(() => IsServiceOrder, ref _isServiceOrder, value);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        /// <summary>
        /// Filled by GetServiceDetails, which Refresh calls only for orders whose type is Service;
        /// otherwise it keeps whatever it held before.
        /// </summary>
        public VesselServiceRequest ServiceDetails
        {
            get
            {
                return _serviceDetails;
            }
            set
            {
                Set(() => ServiceDetails, ref _serviceDetails, value);
            }
        }

        /// <summary>
        /// Computed from OrderHeaderDetail, with no backing field, so the view only rereads it when
        /// GetVesselOrderHeaderDetail raises its change explicitly. True only for the ReturnedBack
        /// and PendingDynamicsSubmission statuses; false when there is no header.
        /// </summary>
        public bool IsPDorRVStage
        {
            get
            {
                if (OrderHeaderDetail != null && (OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.ReturnedBack || OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.PendingDynamicsSubmission))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        public string AccountCodeDescription
        {
            get
            {
                return _accountCodeDescription;
            }
            set
            {
                Set(() => AccountCodeDescription, ref _accountCodeDescription, value);
            }
        }

        public SpecialisedObservableCollection<LinkedDefectViewModel> DefectList
        {
            get
            {
                return _defectList;
            }
            set
            {
                Set(() => DefectList, ref _defectList, value);
            }
        }

        /// <summary>
        /// Example: 2 defects, 1 work order, 3 history rows and 4 certificates give 2 + 1 + 3 + 4 =
        /// 10. A loader that gets an empty or cancelled response adds nothing.
        /// </summary>
        public int LinkedCount
        {
            get
            {
                return _linkedCount;
            }
            set
            {
                Set(() => LinkedCount, ref _linkedCount, value);
            }
        }

        public List<LinkedDefectViewModel> MappedDefects
        {
            get
            {
                return _mappedDefects;
            }
            set
            {
                Set(() => MappedDefects, ref _mappedDefects, value);
            }
        }

        public SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel> CertificateList
        {
            get
            {
                return _certificateList;
            }
            set
            {
                Set(() => CertificateList, ref _certificateList, value);
            }
        }

        public SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel> MOCTaskList
        {
            get
            {
                return _mocTaskList;
            }
            set
            {
                Set(() => MOCTaskList, ref _mocTaskList, value);
            }
        }

        public SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel> FindingList
        {
            get
            {
                return _findingList;
            }
            set
            {
                Set(() => FindingList, ref _findingList, value);
            }
        }
        public SpecialisedObservableCollection<LinkedHDMResponseViewModel> HDMList
        {
            get
            {
                return _HDMList;
            }
            set
            {
                Set(() => HDMList, ref _HDMList, value);
            }
        }
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrderList
        {
            get
            {
                return _workOrderList;
            }
            set
            {
                Set(() => WorkOrderList, ref _workOrderList, value);
            }
        }

        public SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel> WorkOrderHistoryList
        {
            get
            {
                return _workOrderHistoryList;
            }
            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        public SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> DefectCorrectiveActionList
        {
            get
            {
                return _defectCorrectiveActionList;
            }
            set
            {
                Set(() => DefectCorrectiveActionList, ref _defectCorrectiveActionList, value);
            }
        }

        public RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// Created lazily on first read; RaiseCommandChanges checks the backing field, so no
        /// notification is raised before the view has asked for the command.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// Passes "Linked Items" twice to the base constructor, with null as its third argument.
        /// </summary>
        public ViewSSLinkDialogViewModel() : base("Linked Items", "Linked Items", null)
        {
        }

        /// <summary>
        /// An async void override, so callers cannot await it. The loading stages below are awaited
        /// in order, and the loaders inside each stage run concurrently.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Reset first, because every list loader adds to the total instead of assigning it.
            LinkedCount = 0;

            if (parameter != null)
            {
                // Any parameter that is not a PMSNavigationParameter leaves the identifier fields
                // from the previous refresh unchanged, and the loaders then run with those values.
                ExtractParameter(parameter);

                // Replaces the current cancellation token with a new one; every loader below that
                // takes a token receives this same one.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // Stage one: these loads need only the identifiers from the parameter.
                // GetVesselHeaderDetail takes no token, so cancellation does not reach it.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId), //Header Detail
                                   GetSystemAreaPath(_vesselId, _componentId, _systemAreaId, token), //SystemAreaHierarchy
                                   GetVesselNextPosition(_vesselId, token), //VesselNextPosition
                                   GetVesselOrderHeaderDetail(_accountingCompanyId, _orderNumber, token), //OrderHeaderDetail
                                   GetAccountCodeDescription(_accountingCompanyId, _orderNumber, token),
                                   GetComponentHeaderDetails(token));

                // Needs OrderHeaderDetail, which only exists once stage one has finished, so this
                // cannot move into the first WhenAll.
                if (OrderHeaderDetail != null && OrderHeaderDetail.OrderType == PurchaseOrderType.Service)
                {
                    await GetServiceDetails(token);
                }

                // The defect, work order and corrective action queries are keyed by the OrderId
                // from the order header, so they are skipped when no header or id was loaded.
                if (!string.IsNullOrWhiteSpace(_vesselId) && OrderHeaderDetail != null && !string.IsNullOrWhiteSpace(OrderHeaderDetail.OrderId))
                {
                    await Task.WhenAll(
                        GetLinkedDefects(_vesselId, OrderHeaderDetail.OrderId, token),
                        GetLinkedWorkOrders(token),
                        GetLinkedDefectCorrectiveActionDetails(token));
                }
                // These queries are keyed by order number and company id instead of OrderId, so
                // they can run even when no order header was found. The HDM loader reads the
                // company id from the vessel header loaded in stage one.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
                {
                    await Task.WhenAll(
                        GetLinkedCertificate(token),
                        GetLinkedFindings(token),
                        GetLinkedMOCTasks(token),
                        GetLinkedHDMRList(token)
                   );
                }

            }

            // Reached whether or not a parameter was supplied, and only after every stage has
            // completed.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Notifies the component navigation command before the base class raises its own command
        /// changes; it is called after parameters are read and after component details load.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Opens the component editor for the current vessel. The vessel id travels as the menu
        /// item's Identifier, and the system area comes from the loaded ComponentDetails rather
        /// than from the navigation parameter.
        /// </summary>
        private void NavigateComponentDetail()
        {
            UserMenuItem menuItem = new UserMenuItem();
            menuItem.Identifier = _vesselId;
            // Does nothing when the component header has not loaded or no component id was
            // supplied, so the command can run without effect.
            if (ComponentDetails != null && !string.IsNullOrWhiteSpace(_componentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetails.SystemAreaId, _componentId, null, menuItem, null, true, false, false, null, false);
            }
        }

        #region Methods
        /// <summary>
        /// The header view model is created on the first refresh and reused afterwards; only its
        /// VesselId changes before RefreshDetail reloads it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // Every Add must be matched by a Remove, or the busy indicator stays on, so they are
            // paired in a finally block as in the other loaders.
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

        /// <summary>
        /// Copies five identifiers from the parameter and then refreshes command state, since the
        /// component id affects what NavigateComponentDetail can do.
        /// </summary>
        private void ExtractParameter(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter p = parameter as PMSNavigationParameter;
                _vesselId = p.VesselId;
                _systemAreaId = p.SystemAreaId;
                _accountingCompanyId = p.AccountingCompanyId;
                _orderNumber = p.OrderNumber;
                _componentId = p.ComponentId;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Loads the chain of hierarchy nodes for the component. The systemAreaId argument only
        /// decides whether the call happens at all: the request sends SystemAreaId as null, and the
        /// componentCategoryId argument, which Refresh fills with the component id, goes out as
        /// ComponentId.
        /// </summary>
        private async Task GetSystemAreaPath(string vesselId, string componentCategoryId, string systemAreaId, CancellationToken cancelToken)
        {
            // When no system area id is supplied, the method returns without touching
            // SystemAreaHierarchyList, so the list from the previous refresh remains.
            if (!string.IsNullOrWhiteSpace(systemAreaId))
            {
                List<ComponentHierarchyResponse> systemAreaPath = null;

                AddIsBusy();
                try
                {
                    systemAreaPath = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    { VesselId = vesselId, ComponentId = componentCategoryId, SystemAreaId = null }, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled or empty result clears the list to null instead of keeping stale
                // entries.
                if (systemAreaPath != null && systemAreaPath.Any())
                {
                    // Sorted by descending Index before wrapping: nodes with Index 0, 1 and 2 are
                    // shown in the order 2, 1, 0.
                    SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(
                                          (from x in systemAreaPath.OrderByDescending(y => y.Index)
                                           select new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    SystemAreaHierarchyList = null;
                }
            }
        }

        /// <summary>
        /// Fetches the order by company id and order number. OrderHeaderDetail is replaced only
        /// when something comes back, so a miss or a cancellation keeps the previous header.
        /// </summary>
        private async Task GetVesselOrderHeaderDetail(string coyId, string orderNumber, CancellationToken token)
        {
            OrderPreview orderHeaderDetail = null;

            AddIsBusy();
            try
            {
                orderHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest
                { AccountingCompanyId = coyId, OrderNumber = orderNumber }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (orderHeaderDetail != null)
            {
                OrderHeaderDetail = new OrderPreviewViewModel(orderHeaderDetail, NavigationContext);
                // Derived from the new header's OrderType, so it always agrees with the header
                // that has just been set.
                IsServiceOrder = OrderHeaderDetail.OrderType == PurchaseOrderType.Service;
            }
            // IsPDorRVStage is computed, so its change is raised by hand here. This runs even when
            // no header came back, so the view rereads it in every case.
            RaisePropertyChanged(() => IsPDorRVStage);
        }

        /// <summary>
        /// Skipped entirely when no component id is set, which leaves ComponentDetails as it was.
        /// </summary>
        private async Task GetComponentHeaderDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                try
                {
                    // A cancellation throws before the assignment, so the previous
                    // ComponentDetails stays in place.
                    ComponentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // NavigateComponentDetail depends on ComponentDetails, so command state is
                // refreshed once the load finishes.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Requires both the company id and the order number. The component id is also sent but may
        /// be empty; the property changes only after a successful call.
        /// </summary>
        private async Task GetServiceDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                AddIsBusy();
                try
                {
                    var request = new GetServiceDetailByCoyIdOrderNoRequest
                    {
                        CoyId = _accountingCompanyId,
                        OrderNo = _orderNumber,
                        ComponentId = _componentId
                    };
                    ServiceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceDetailByCoyIdOrderNo(request, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Chooses the vessel's next position. The previous view model is cleaned up and cleared
        /// first, so the property is null while the query runs.
        /// </summary>
        private async Task GetVesselNextPosition(string vesselId, CancellationToken token)
        {
            VesselPosition vesselNextPosition = null;

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            List<VesselPosition> vesselPositionList = null;
            AddIsBusy();
            try
            {
                // With a blank vessel id no request is made, but the busy indicator is still
                // raised and dropped, and the fallback view model below is still built.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselPositionList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { vesselId }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Picks the position with the earliest DateOfArrival: for positions arriving at T2 and
            // T1, with T1 earlier, the T1 entry wins.
            if (vesselPositionList != null && vesselPositionList.Any())
                vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // When no position is found, a view model built from the vessel id and a null name is
            // used instead, so VesselNextPosition is never left null after this method.
            VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, vesselId, vesselNextPosition?.VesName);
        }

        /// <summary>
        /// Called with no check on its inputs, so it runs even when the company id or order number
        /// is blank; the description is kept as before if the call is cancelled.
        /// </summary>
        private async Task GetAccountCodeDescription(string coyId, string orderNumber, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                AccountCodeDescription = await VMService.DataService.PurchasingDataserviceAPI.GetOrderAccountCodeDescription(new GetOrderAccountCodeDescriptionRequest
                {
                    AcocuntingCompanyId = coyId,
                    OrderNumber = orderNumber
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the defects mapped to the order by OrderId and gives each row the vessel id.
        /// </summary>
        private async Task GetLinkedDefects(string vesselId, string orderId, CancellationToken token)
        {
            List<LinkedDefect> response = null;

            AddIsBusy();
            try
            {
                var request = new GetMappedDefectDetailRequest
                {
                    VesselId = vesselId,
                    OrderId = orderId
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or cancelled response yields an empty collection rather than null, so bound
            // lists always have a source after this stage runs.
            if (response != null && response.Any())
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectViewModel>((from wo in response
                                                                                         select new LinkedDefectViewModel(wo, NavigationContext, false)
                                                                                         {
                                                                                             VesselId = _vesselId
                                                                                         }));
                LinkedCount += response.Count;
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectViewModel>();
            }
        }

        /// <summary>
        /// Loads HDM records linked to the order number, using the HDMOrders association type.
        /// </summary>
        private async Task GetLinkedHDMRList(CancellationToken token)
        {
            List<LinkedHDMResponse> response = null;

            // Unlike the other order-number loaders, this takes the company id from the loaded
            // vessel header rather than from the navigation parameter; if the header has no
            // detail, CoyId is sent as null.
            var request = new LinkedOrdersModuleDetailRequest
            {
                VesselId = _vesselId,
                CoyId = VesselHeaderDetail?.VesselDetail?.CoyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HDMOrders)
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarinePMSOrdersAPI.GetLinkedHDMForOrder(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                HDMList = new SpecialisedObservableCollection<LinkedHDMResponseViewModel>((from wo in response
                                                                                           select new LinkedHDMResponseViewModel(wo, NavigationContext)
                                                                                           {
                                                                                               VesselId = _vesselId
                                                                                           }));
                LinkedCount += response.Count;
            }
            else
            {
                HDMList = new SpecialisedObservableCollection<LinkedHDMResponseViewModel>();
            }
        }

        /// <summary>
        /// Certificates linked to the order, found by vessel, company id and order number under the
        /// Certificate association type.
        /// </summary>
        private async Task GetLinkedCertificate(CancellationToken token)
        {
            List<LinkedOrdersCertificateResponse> response = null;

            var request = new LinkedOrdersModuleDetailRequest
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Certificate)
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetLinkedOrdersCertificates(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                CertificateList = new SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel>((from wo in response
                                                                                                                 select new LinkedOrdersCertificateResponseViewModel(wo, NavigationContext, false)
                                                                                                                 {
                                                                                                                     VesselId = _vesselId
                                                                                                                 }));
                LinkedCount += response.Count;
            }
            else
            {
                CertificateList = new SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel>();
            }
        }

        /// <summary>
        /// MOC tasks linked to the order. The rows are built without a vessel id, and it is stamped
        /// on them afterwards from the vessel header.
        /// </summary>
        private async Task GetLinkedMOCTasks(CancellationToken token)
        {
            List<LinkedOrdersMOCTaskResponse> response = null;

            var request = new LinkedOrdersModuleDetailRequest
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MOCTask)
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetLinkedOrdersMocTask(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                MOCTaskList = new SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel>((from wo in response
                                                                                                         select new LinkedOrdersMOCTaskResponseViewModel(wo, NavigationContext, false)));
                LinkedCount += response.Count;
            }
            else
            {
                MOCTaskList = new SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel>();
            }
            // MOCTaskList is non-null at this point, so this only depends on the vessel header. If
            // the header detail is missing, the rows keep whatever VesselId and VesselName their
            // constructor gave them.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && MOCTaskList != null)
            {
                MOCTaskList.ForEach(x => x.VesselId = VesselHeaderDetail.VesselDetail.Entity.Id);
                MOCTaskList.ForEach(x => x.VesselName = VesselHeaderDetail.VesselDetail.Entity.Name);
            }
        }

        /// <summary>
        /// Findings linked to the order. Like the MOC tasks, the rows take their vessel id and name
        /// from the vessel header after loading, not from _vesselId.
        /// </summary>
        private async Task GetLinkedFindings(CancellationToken token)
        {
            List<LinkedOrdersFindingResponse> response = null;

            var request = new LinkedOrdersModuleDetailRequest
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Findings)
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetLinkedOrdersFindings(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                FindingList = new SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel>((from wo in response
                                                                                                         select new LinkedOrdersFindingResponseViewModel(wo, NavigationContext, false)));
                LinkedCount += response.Count;
            }
            else
            {
                FindingList = new SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel>();
            }
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && FindingList != null)
            {
                FindingList.ForEach(x => x.VesselId = VesselHeaderDetail.VesselDetail.Entity.Id);
                FindingList.ForEach(x => x.VesselName = VesselHeaderDetail.VesselDetail.Entity.Name);
            }
        }

        /// <summary>
        /// Runs only when an order header exists, because the four request builders read
        /// OrderHeaderDetail.OrderId without a null check.
        /// </summary>
        private async Task GetLinkedWorkOrders(CancellationToken token)
        {
            // Both collections are recreated empty on each refresh and then appended to. The four
            // requests below add into the same two collections, and each adds its own count to
            // LinkedCount.
            if (OrderHeaderDetail != null)
            {
                InitWorkOrderList();
                InitWorkOrderHistoryList();

                // Two calls append to WorkOrderList and two to WorkOrderHistoryList. The plain
                // requests treat the order as the source of the link, and the service requests
                // treat it as the related side.
                await Task.WhenAll(GetLinkedWorkOrderAsync(GetLinkedWorkOrderParameter(), token),
                    GetLinkedWorkOrderHistoryAsync(GetLinkedWorkOrderHistoryParameter(), token), GetLinkedWorkOrderAsync(GetLinkedWorkOrderServiceParameter(), token), 
                    GetLinkedWorkOrderHistoryAsync(GetLinkedWorkOrderServiceHistoryParameter(), token));
            }
        }

        /// <summary>
        /// History links where the order is the source and the vessel work order table is the
        /// related side; this is the only builder that sets IsSource.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderHistoryParameter()
        {
            return new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderHistory),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslWorkOrder),
                SourceId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Orders),
                VesselId = _vesselId,
                IsSource = true
            };
        }

        /// <summary>
        /// Direct work order links with the order as source (SourceId) and the work order table as
        /// the related side.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderParameter()
        {
            return new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrder),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                SourceId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Orders),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Reverse direction: the order id goes in RelatedId with the Orders table as the related
        /// side, and the work order table is named as the source.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderServiceParameter()
        {
            return new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderService),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Orders),
                RelatedId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Reverse-direction history links: the order is the related record and the vessel work
        /// order table is the source.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderServiceHistoryParameter()
        {
            return new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderServiceHistory),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Orders),
                RelatedId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VslWorkOrder),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Shared by the plain and service work order requests, so its results are appended rather
        /// than replacing the list.
        /// </summary>
        private async Task GetLinkedWorkOrderAsync(LinkedModuleDetailRequest request ,CancellationToken token)
        {
            List<LinkedWorkOrderDetail> result = null;
            AddIsBusy();
            try
            {               
                result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Checks WorkOrderList for null because Cleanup may clear it while the request is
            // still pending.
            if (result != null && result.Any() && WorkOrderList != null)
            {               
                WorkOrderList.AddRange((from x in result
                                        select (new LinkedWorkOrderDetailViewModel(x, NavigationContext)
                                        {
                                            VesselId = _vesselId
                                        })));
                LinkedCount += result.Count;
            }
        }

        /// <summary>
        /// History counterpart of GetLinkedWorkOrderAsync; it also appends, and it checks the list
        /// for null for the same reason.
        /// </summary>
        private async Task GetLinkedWorkOrderHistoryAsync(LinkedModuleDetailRequest request, CancellationToken token)
        {
            List<WorkOrderHistoryResponse> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrderHistory(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && WorkOrderHistoryList != null)
            {              
                // Each history row takes the vessel id and the vessel name from the header loaded
                // in stage one; the name is null if that header has no detail.
                WorkOrderHistoryList.AddRange((from x in result
                                              select new WorkOrderHistoryResponseViewModel(x, NavigationContext, false, _vesselId, _vesselHeaderDetail?.VesselDetail?.Name)));
                LinkedCount += result.Count;
            }
        }

        /// <summary>
        /// Cleans up the old collection before replacing it, so items from the previous refresh are
        /// released and the appends that follow start from empty.
        /// </summary>
        private void InitWorkOrderList()
        {
            if (WorkOrderList != null)
            {
                WorkOrderList.Cleanup();
            }
            WorkOrderList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>();
        }

        private void InitWorkOrderHistoryList()
        {
            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.Cleanup();
            }
            WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryResponseViewModel>();
        }

        /// <summary>
        /// Loads corrective actions linked to the order's id through the
        /// DefectCorrectiveActionOrders association, sending the id as a single-item LinkedPkIds
        /// list.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(CancellationToken token)
        {
            if (OrderHeaderDetail != null)
            {
                List<LinkedDefectCorrectiveActionResponse> result = null;

                LinkedDefectCorrectiveActionRequest request = new LinkedDefectCorrectiveActionRequest
                {
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectCorrectiveActionOrders),
                    LinkedPkIds = new List<string> { OrderHeaderDetail.OrderId },
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Orders),
                    VesselId = _vesselId
                };

                // This loader has no AddIsBusy/RemoveIsBusy pair, so the busy indicator does not
                // cover this call.
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
                catch (OperationCanceledException)
                { }
                
                // Empty or cancelled results leave an empty collection, not null, like the other
                // list loaders.
                if (result != null && result.Any())
                {                    
                    DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>((from x in result
                                                                                           select new LinkedDefectCorrectiveActionResponseViewModel(x, NavigationContext)));
                    LinkedCount += result.Count;
                }
                else
                {
                    DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>();
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases child view models and collections, then drops the references. Plain response
        /// objects such as ComponentDetails and ServiceDetails are only set to null.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails = null;
            }

            if (OrderHeaderDetail != null)
            {
                OrderHeaderDetail.Cleanup();
                OrderHeaderDetail = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (ServiceDetails != null)
            {
                ServiceDetails = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            // Cleared through the backing field, so no PropertyChanged is raised for DefectList,
            // unlike the entries that go through their property setters.
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }

            if (CertificateList != null)
            {
                CertificateList.Cleanup();
                CertificateList = null;
            }

            if (MOCTaskList != null)
            {
                MOCTaskList.Cleanup();
                MOCTaskList = null;
            }

            if (FindingList != null)
            {
                FindingList.Cleanup();
                FindingList = null;
            }

            if(HDMList != null)
            {
                HDMList.Cleanup();
                HDMList = null;
            }

            if(WorkOrderList != null)
            {
                WorkOrderList.Cleanup();
                WorkOrderList = null;
            }

            if(_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }

            if(_defectCorrectiveActionList != null)
            {
                _defectCorrectiveActionList.Cleanup();
                _defectCorrectiveActionList = null;
            }
            // The base cleanup is called last, after every field owned here has been released.
            base.Cleanup();

        }
        #endregion
    }
}
