/*
 * Shows the records linked to one purchase order in a tab, and rebuilds them on each Refresh.
 * Refresh copies the vessel, company and order number out of the navigation parameter. It then
 * loads the order header, whose OrderId drives the defect, work-order and corrective-action
 * lookups. After that it runs the certificate, finding, MOC task, HDM, work-order and
 * corrective-action lookups side by side. Each lookup fills its own observable collection and adds
 * its row count to LinkedCount. Cancellation is caught in every lookup, so a cancelled call
 * behaves like an empty one, and Cleanup tears the collections down.
 */
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;   
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using EvraTo.Contracts;
using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Nothing loads at construction; every collection and LinkedCount is filled by Refresh and
    /// released by Cleanup.
    /// </summary>
    public class ViewOrderLinksTabViewModel : Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Priivate COntractMethod


        /// <summary>
        /// Filled by ExtractParameter at the start of each Refresh; the lookup methods read these
        /// fields rather than the navigation parameter.
        /// </summary>
        private string _componentId;
        private string _orderNumber;
        /// <summary>
        /// Supplied once by the constructor and read on every Refresh, so the tab always reloads
        /// the same order.
        /// </summary>
        private PMSNavigationParameter _parameters;
        private string _systemAreaId;
        private string _vesselId;
        private string _accountingCompanyId;
        #endregion

        #region ctor
        /// <summary>
        /// Only stores the parameter; no service call happens until Refresh is invoked.
        /// </summary>
        public ViewOrderLinksTabViewModel(INavigationContext navigationContext, PMSNavigationParameter parameter) : base(navigationContext, "LINKS", false)
        {
            _parameters = parameter;
        }
        #endregion

        #region Public Propertes
        /// <summary>
        /// The setters of this and the properties below all go through Set, so views bound to them
        /// pick up new values when a lookup replaces a collection.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { this.Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }
        private EvraTo.Framework.Common.Module.ViewModelBase.OrderPreviewViewModel _orderHeaderDetail;
        /// <summary>
        /// Set only when the header lookup returns a result, so after a null response it keeps the
        /// value from an earlier Refresh; OrderId is the key for the defect and work-order lookups.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.OrderPreviewViewModel OrderHeaderDetail
        {
            get { return _orderHeaderDetail; }
            set { this.Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value); }
        }

        private VesselServiceRequest _serviceDetails;
        /// <summary>
        /// Not filled anywhere in this class; Cleanup only clears it.
        /// </summary>
        public VesselServiceRequest ServiceDetails
        {
            get { return _serviceDetails; }
            set { this.Set(() => ServiceDetails, ref _serviceDetails, value); }
        }

        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectViewModel> _defectList;
        /// <summary>
        /// Each row is tagged with the vessel id of the current parameter.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectViewModel> DefectList
        {
            get { return _defectList; }
            set { this.Set(() => DefectList, ref _defectList, value); }
        }

        private int _linkedCount;
        /// <summary>
        /// Total row count across every linked list. Refresh resets it to 0 and each lookup adds
        /// its own count; for example, 2 defects, 1 certificate and 3 work orders give 6.
        /// </summary>
        public int LinkedCount
        {
            get { return _linkedCount; }
            set { this.Set(() => LinkedCount, ref _linkedCount, value); }
        }

        private SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel> _certificateList;
        public SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel> CertificateList
        {
            get { return _certificateList; }
            set { this.Set(() => CertificateList, ref _certificateList, value); }
        }
        private SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel> _mocTaskList;
        /// <summary>
        /// Unlike most of the other lists, its rows are built without a VesselId.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel> MOCTaskList
        {
            get { return _mocTaskList; }
            set { this.Set(() => MOCTaskList, ref _mocTaskList, value); }
        }

        private SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel> _findingList;
        public SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel> FindingList
        {
            get { return _findingList; }
            set { this.Set(() => FindingList, ref _findingList, value); }
        }
        private SpecialisedObservableCollection<LinkedHDMResponseViewModel> _HDMList;
        public SpecialisedObservableCollection<LinkedHDMResponseViewModel> HDMList
        {
            get { return _HDMList; }
            set { this.Set(() => HDMList, ref _HDMList, value); }
        }

        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrderList;
        /// <summary>
        /// Holds rows from two lookups, order links and service links, appended into the same
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrderList
        {
            get { return _workOrderList; }
            set { this.Set(() => WorkOrderList, ref _workOrderList, value); }
        }

        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance.WorkOrderHistoryResponseViewModel> _workOrderHistoryList;
        /// <summary>
        /// Like WorkOrderList, filled by two lookups that append into one collection.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance.WorkOrderHistoryResponseViewModel> WorkOrderHistoryList
        {
            get { return _workOrderHistoryList; }
            set { this.Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value); }
        }

        private SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> _defectCorrectiveActionList;
        /// <summary>
        /// Keyed by the order id of OrderHeaderDetail, so it stays unchanged on a Refresh where no
        /// header is available.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> DefectCorrectiveActionList
        {
            get { return _defectCorrectiveActionList; }
            set { this.Set(() => DefectCorrectiveActionList, ref _defectCorrectiveActionList, value); }
        }

        #endregion



        #region Override Methods
        /// <summary>
        /// The loads run in a fixed order: the header first, then the defects, then the parallel
        /// group. base.Refresh runs only after all of them have completed or been cancelled.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Reset before any lookup runs, because every lookup adds to the current total instead
            // of assigning it.
            LinkedCount = 0;
            if (_parameters != null)
            {
                // Refreshes the id fields from the stored parameter before any request is built
                // from them.
                ExtractParameter(_parameters);
                ReleaseCurrentCancelationToken();
                // One token for this whole refresh, created after the previous one is released;
                // every lookup below receives it.
                CancellationToken token = this.CreateCurrentCancelationToken();
                // Awaited on its own before the rest, because the defect, work-order and
                // corrective-action lookups read OrderHeaderDetail.OrderId.
                await Task.WhenAll(GetVesselOrderHeaderDetail(_accountingCompanyId, _orderNumber, token));

                // Defects are keyed by the order id, not the order number, so this lookup needs a
                // loaded header with a non-blank OrderId.
                if (!string.IsNullOrWhiteSpace(_vesselId) && OrderHeaderDetail != null && !string.IsNullOrWhiteSpace(OrderHeaderDetail.OrderId))
                {
                    await GetLinkedDefects(_vesselId, OrderHeaderDetail.OrderId, token);
                }

                // These lookups send the vessel, company and order number, so all three must be
                // non-blank. GetLinkedWorkOrders and GetLinkedDefectCorrectiveActionDetails also
                // check OrderHeaderDetail themselves.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
                {
                    await Task.WhenAll(GetLinkedCertificate(token), GetLinkedFindings(token), GetLinkedMOCTasks(token), GetLinkedHDMRList(token), GetLinkedWorkOrders(token), GetLinkedDefectCorrectiveActionDetails(token));
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Takes object but only acts on a PMSNavigationParameter; any other input leaves the id
        /// fields as they were.
        /// </summary>
        private void ExtractParameter(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter param = parameter as PMSNavigationParameter;
                _vesselId = param.VesselId;
                _systemAreaId = param.SystemAreaId;
                _accountingCompanyId = param.AccountingCompanyId;
                _orderNumber = param.OrderNumber;
                _componentId = param.ComponentId;
            }
        }

        /// <summary>
        /// Looks the order up by accounting company and order number, then wraps the result in
        /// OrderPreviewViewModel for binding.
        /// </summary>
        private async Task GetVesselOrderHeaderDetail(string coyId, string orderNumber, CancellationToken token)
        {

            EvraTo.DataServices.Shared.Contracts.Purchasing.OrderPreview orderHeaderDetail = null;
            // Paired with RemoveIsBusy in the finally block, so the busy count stays balanced even
            // when the call throws.
            AddIsBusy();
            try
            {
                orderHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest()
                {
                    AccountingCompanyId = coyId,
                    OrderNumber = orderNumber
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty call leaves orderHeaderDetail null, and OrderHeaderDetail is
            // then left untouched.
            if (orderHeaderDetail != null)
            {
                OrderHeaderDetail = new EvraTo.Framework.Common.Module.ViewModelBase.OrderPreviewViewModel(orderHeaderDetail, NavigationContext);
            }
        }



        /// <summary>
        /// Fetches the defects mapped to this order on the vessel, then replaces DefectList.
        /// </summary>
        private async Task GetLinkedDefects(string vesselId, string orderId, CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.DefectManager.LinkedDefect> response = null;
            AddIsBusy();
            try
            {
                GetMappedDefectDetailRequest request = new GetMappedDefectDetailRequest()
                {
                    VesselId = vesselId,
                    OrderId = orderId
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response (after cancellation) and an empty one are handled alike: DefectList
            // becomes an empty collection and LinkedCount is unchanged.
            if (response != null && response.Any())
            {
                DefectList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectViewModel>(response.Select(wo => new EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectViewModel(wo, this.NavigationContext, false) { VesselId = _vesselId }));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectViewModel>();
            }
        }

        /// <summary>
        /// Certificates linked to the order number, selected by the PMS_Certificates association
        /// type; the MOC task, finding and HDM lookups below follow the same request shape with
        /// other association types.
        /// </summary>
        private async Task GetLinkedCertificate(CancellationToken token)
        {
            List<LinkedOrdersCertificateResponse> response = null;
            LinkedOrdersModuleDetailRequest request = new LinkedOrdersModuleDetailRequest()
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_Certificates)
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
            // Cancellation leaves response null, which falls into the empty-collection branch, so
            // the view always gets a non-null list.
            if (response != null && response.Any())
            {
                CertificateList = new SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel>(response.Select(wo => new LinkedOrdersCertificateResponseViewModel(wo, NavigationContext, false) { VesselId = _vesselId }));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                CertificateList = new SpecialisedObservableCollection<LinkedOrdersCertificateResponseViewModel>();
            }
        }

        /// <summary>
        /// Same request fields as the certificate lookup, with association type PMS_ActionItem.
        /// </summary>
        private async Task GetLinkedMOCTasks(CancellationToken token)
        {
            List<LinkedOrdersMOCTaskResponse> response = null;
            LinkedOrdersModuleDetailRequest request = new LinkedOrdersModuleDetailRequest()
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_ActionItem)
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
                // MOC task rows are created without a VesselId, unlike the certificate and finding
                // rows.
                MOCTaskList = new SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel>(response.Select(wo => new LinkedOrdersMOCTaskResponseViewModel(wo, NavigationContext, false)));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                MOCTaskList = new SpecialisedObservableCollection<LinkedOrdersMOCTaskResponseViewModel>();
            }
        }


        /// <summary>
        /// Same request shape, with association type PMS_Findings.
        /// </summary>
        private async Task GetLinkedFindings(CancellationToken token)
        {
            List<LinkedOrdersFindingResponse> response = null;
            LinkedOrdersModuleDetailRequest request = new LinkedOrdersModuleDetailRequest()
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_Findings)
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
                FindingList = new SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel>(response.Select(wo => new LinkedOrdersFindingResponseViewModel(wo, NavigationContext, false) { VesselId = _vesselId }));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                FindingList = new SpecialisedObservableCollection<LinkedOrdersFindingResponseViewModel>();
            }
        }

        /// <summary>
        /// Uses the SSMarinePMSOrdersAPI service rather than SSMarineAPI, with association type
        /// PMS_HDM.
        /// </summary>
        private async Task GetLinkedHDMRList(CancellationToken token)
        {
            List<LinkedHDMResponse> response = null;
            LinkedOrdersModuleDetailRequest request = new LinkedOrdersModuleDetailRequest()
            {
                VesselId = _vesselId,
                CoyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_HDM)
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
                // This view model takes no third constructor argument, unlike most of the other
                // row types here.
                HDMList = new SpecialisedObservableCollection<LinkedHDMResponseViewModel>(response.Select(wo => new LinkedHDMResponseViewModel(wo, NavigationContext) { VesselId = _vesselId }));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                HDMList = new SpecialisedObservableCollection<LinkedHDMResponseViewModel>();
            }

        }

        /// <summary>
        /// Runs four lookups in two pairs. The order pair treats the order as the source of the
        /// link, and the service pair treats it as the related end.
        /// </summary>
        private async Task GetLinkedWorkOrders(CancellationToken token)
        {
            // The four request builders below read OrderHeaderDetail.OrderId, so they are only
            // reached when the header and its id are present.
            if (OrderHeaderDetail != null && !string.IsNullOrWhiteSpace(OrderHeaderDetail.OrderId))
            {
                // The lists are recreated empty on each refresh before the lookups run. All four
                // lookups append to them with AddRange, so the results merge. For example, 3 order
                // links plus 2 service links give 5 rows in WorkOrderList.
                InitWorkOrderList();
                // Both lists must exist before the lookups start, because the lookups append to
                // them and skip the append when a list is null.
                InitWorkOrderHistoryList();
                // The request builders run here, before any await, so all four read the same
                // OrderId.
                await Task.WhenAll(GetLinkedWorkOrderAsync(GetLinkedWorkOrderParameter(), token)
                    , GetLinkedWorkOrderHistoryAsync(GetLinkedWorkOrderHistoryParameter(), token)
                    , GetLinkedWorkOrderAsync(GetLinkedWorkOrderServiceParameter(), token)
                    , GetLinkedWorkOrderHistoryAsync(GetLinkedWorkOrderServiceHistoryParameter(), token));
            }
        }


        /// <summary>
        /// Calls Cleanup on the previous collection before replacing it, so the rows from the last
        /// refresh are released. The null check covers the first refresh and the state after
        /// Cleanup.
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
            WorkOrderHistoryList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.PlannedMaintenance.WorkOrderHistoryResponseViewModel>();
        }

        /// <summary>
        /// Order-history link: the order id is the source in STKDB_PMS_OrderControl and
        /// STKDB_PMS_OrderHistory is the related table. It is the only builder of the four that
        /// sets IsSource.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderHistoryParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_PurchaseOrderHistory),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderHistory),
                SourceId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderControl),
                VesselId = _vesselId,
                IsSource = true
            };
        }

        /// <summary>
        /// Order link: the order id is the source in STKDB_PMS_OrderControl and
        /// Purchasing_QuotationOrderDetails is the related table.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_PurchaseOrder),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchasing_QuotationOrderDetails),
                SourceId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderControl),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Reverse direction: the order id goes in RelatedId with STKDB_PMS_OrderControl as the
        /// related table, and the quotation order details table is the source.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderServiceParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_PurchaseService),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderControl),
                RelatedId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchasing_QuotationOrderDetails),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Reverse direction for history: the order id is RelatedId and STKDB_PMS_OrderHistory is
        /// the source table.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedWorkOrderServiceHistoryParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_PurchaseServiceHistory),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderControl),
                RelatedId = OrderHeaderDetail.OrderId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderHistory),
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Shared by the order and service requests; each call appends its rows instead of
        /// replacing the list, so both result sets end up together.
        /// </summary>
        private async Task GetLinkedWorkOrderAsync(LinkedModuleDetailRequest request, CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.Common.LinkedWorkOrderDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // If WorkOrderList was set to null (for example by Cleanup) while the call was
            // pending, the rows are dropped and LinkedCount is not increased.
            if (result != null && result.Any() && WorkOrderList != null)
            {
                WorkOrderList.AddRange(result.Select(x => new LinkedWorkOrderDetailViewModel(x, NavigationContext) { VesselId = _vesselId }));
                LinkedCount = LinkedCount + result.Count;
            }
        }

        /// <summary>
        /// History counterpart of GetLinkedWorkOrderAsync, shared by the order-history and
        /// service-history requests; it also appends.
        /// </summary>
        private async Task GetLinkedWorkOrderHistoryAsync(LinkedModuleDetailRequest request, CancellationToken token)
        {
            List<EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.WorkOrderHistoryResponse> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrderHistory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && WorkOrderHistoryList != null)
            {
                // The vessel id goes in through the constructor here rather than an initializer,
                // and the false argument is passed as given.
                WorkOrderHistoryList.AddRange(result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance.WorkOrderHistoryResponseViewModel(x, NavigationContext, false, _vesselId)));
                LinkedCount = LinkedCount + result.Count;
            }
        }

        /// <summary>
        /// Asks the defect manager for corrective actions linked to this order, passing the order
        /// id as the only entry in LinkedPkIds. It checks only that OrderHeaderDetail exists, not
        /// that its OrderId is non-blank.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(CancellationToken token)
        {
            if (OrderHeaderDetail != null)
            {
                List<LinkedDefectCorrectiveActionResponse> result = null;
                var request = new LinkedDefectCorrectiveActionRequest()
                {
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMS_DFM),
                    LinkedPkIds = new List<string>() { OrderHeaderDetail.OrderId },
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.STKDB_PMS_OrderControl),
                    VesselId = _vesselId
                };
                // No AddIsBusy or RemoveIsBusy around this call, so it does not count toward the
                // busy state. Only cancellation is caught.
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
                catch (OperationCanceledException) { }
                // As in the other lookups, a cancelled call leaves result null and produces an
                // empty list.
                if (result != null && result.Any())
                {
                    DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>(result.Select(x => new LinkedDefectCorrectiveActionResponseViewModel(x, NavigationContext)));
                    LinkedCount = LinkedCount + result.Count;
                }
                else
                {
                    DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>();
                }
            }
        }
        /// <summary>
        /// Releases every list by calling Cleanup on it and then nulling the reference, before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ServiceDetails != null)
            {
                ServiceDetails = null;
            }
            // This one, _workOrderHistoryList and _defectCorrectiveActionList are cleared through
            // their backing fields, which skips the Set call used by the property setters.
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

            if (HDMList != null)
            {
                HDMList.Cleanup();
                HDMList = null;
            }

            // Once WorkOrderList is null, any work-order lookup still pending skips its append
            // because of its null check.
            if (WorkOrderList != null)
            {
                WorkOrderList.Cleanup();
                WorkOrderList = null;
            }

            if (_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }

            if (_defectCorrectiveActionList != null)
            {
                _defectCorrectiveActionList.Cleanup();
                _defectCorrectiveActionList = null;
            }
            // Runs last, after every list this class owns has been released.
            base.Cleanup();
        }
        #endregion
    }
}
