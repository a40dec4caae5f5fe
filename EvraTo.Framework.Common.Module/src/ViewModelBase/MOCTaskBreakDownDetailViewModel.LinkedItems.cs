/*
 * Loads and extends the items linked to one MOC task breakdown entry: e-permits, requisitions, PPM
 * work orders and defect work orders. Each Get…List method calls its Initialise method and builds
 * a LinkedModuleDetailRequest with this row's MtdId as source, _vesselId and a per-module
 * association type. It then awaits a service call and appends wrapped view models before
 * refreshing that list's count. RegisterMessengers subscribes to Messenger tokens built from ID,
 * so items chosen in other screens arrive in the On…Linked handlers or AddPermit. Those handlers
 * append the items, mark the entity dirty and raise change notifications. SetVesselId pushes a
 * vessel id and name down to child details and the permits callout.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.ManagementOfChange;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.ManagementOfChange;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        /// <summary>
        /// Does nothing, not even the busy indicator, unless _isVesselConfigEPermitChecked is set;
        /// the other loaders below have no such gate.
        /// </summary>
        private async System.Threading.Tasks.Task GetEPermitsList(System.Threading.CancellationToken token)
        {
            if (_isVesselConfigEPermitChecked)
            {
                // Paired with RemoveIsBusy in the finally block, so the busy count is released
                // whether the call completes, is cancelled or throws.
                AddIsBusy();
                // Runs before the MtdId check, so InitialiseTaskPermits is called even when no
                // lookup follows.
                InitialiseTaskPermits();
                // The source is this task breakdown row and the related table is e-permit details;
                // the association type selects e-permits with tasks with checklists.
                var request = new LinkedModuleDetailRequest
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VESSEL_EPERMIT_WITH_TASKS_WITH_CHECKLISTS),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESEPermitDetails),
                    SourceId = MtdId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                    VesselId = _vesselId
                };
                // Stays null when MtdId is blank or the call is cancelled, and the null check
                // below then skips adding anything.
                List<LinkedPermitDetails> linkedPermitList = null;
                // Only OperationCanceledException is swallowed, leaving the list as initialised;
                // any other exception propagates after the finally block runs.
                try
                {
                    // A null, empty or whitespace MtdId skips the service call entirely.
                    if (!string.IsNullOrWhiteSpace(MtdId))
                    {
                        linkedPermitList = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedPermits(request, token);
                    }
                }
                catch (System.OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // The response may hold entries for several sources; only the first entry whose
                // SourceId equals MtdId is used. Its EPermits must be non-null and non-empty. The
                // same FirstOrDefault search is repeated for each test and again for the add.
                if (linkedPermitList != null && linkedPermitList.Any() && linkedPermitList.FirstOrDefault(x => x.SourceId == MtdId) != null
                    && linkedPermitList.FirstOrDefault(x => x.SourceId == MtdId).EPermits != null && linkedPermitList.FirstOrDefault(x => x.SourceId == MtdId).EPermits.Any())
                {
                    // Each permit is wrapped with the navigation context and tagged with _vesselId
                    // before being appended; the count is refreshed only when something was added.
                    TaskEPermits.AddRange(linkedPermitList.FirstOrDefault(x => x.SourceId == MtdId).EPermits.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext) { VesselId = _vesselId }));
                    UpdateEPermitListCount();
                }
            }
        }

        /// <summary>
        /// Same flow as the e-permit loader but with no configuration gate; the association is the
        /// task-to-requisition link against the purchase order table.
        /// </summary>
        private async System.Threading.Tasks.Task GetRequisitionList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            InitialiseRequisitionList();
            var request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VESMOC_TASK_REQUISITION),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PURCHORDER),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };
            // Remains null when MtdId is blank or the request is cancelled.
            List<LinkedOrderRequisitionDetail> linkedReqDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    linkedReqDetails = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedOrdersForMOC(request, token);
                }
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Tests the backing field _requisitionList, not the property; if it is still null
            // after initialisation the fetched orders are dropped.
            if (linkedReqDetails != null && linkedReqDetails.Any()
                && _requisitionList != null)
            {
                // Each order view model is tagged with this entry's _vesselId.
                RequisitionList.AddRange(linkedReqDetails.Select(order =>
                new LinkedOrderRequisitionDetailViewModel(order, NavigationContext) { VesselId = _vesselId }));
                UpdateRequisitionListCount();
            }
        }

        /// <summary>
        /// Work orders are fetched through VesselPMSService rather than the MOC API used by the
        /// other loaders.
        /// </summary>
        private async System.Threading.Tasks.Task GetWorkOrderList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            InitialiseWorkOrderList();
            var request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VESMOC_Task_PPMWorkOrder),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PPMWorkOrder),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };
            // Remains null when MtdId is blank or the request is cancelled.
            List<LinkedWorkOrderDetail> linkedPpmDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    linkedPpmDetails = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                }
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Results are only added when _workOrderList exists after initialisation.
            if (linkedPpmDetails != null && linkedPpmDetails.Any()
                && _workOrderList != null)
            {
                // Unlike the requisition and defect loaders, no VesselId is assigned to these view
                // models.
                WorkOrderList.AddRange(linkedPpmDetails.Select(wo =>
                new LinkedWorkOrderDetailViewModel(wo, NavigationContext)));
                UpdateWorkOrderListCount();
            }
        }

        /// <summary>
        /// Same pattern for defect work orders, keyed by the task-breakdown-to-defect-work-order
        /// association.
        /// </summary>
        private async System.Threading.Tasks.Task GetDefectList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            InitialiseDefectList();
            var request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VESMOC_TaskBreakDown_DefectWorkOrder),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectWorkOrder),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };
            // Despite its name, this holds the linked defect work order details returned for this
            // row.
            List<LinkedDefectWorkOrderDetail> linkedRevRiskDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    linkedRevRiskDetails = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedDefectWorkOrdersForMOC(request, token);
                }
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Results are only added when _defectList exists after initialisation.
            if (linkedRevRiskDetails != null && linkedRevRiskDetails.Any()
                && _defectList != null)
            {
                // Each defect view model is tagged with _vesselId.
                DefectList.AddRange(linkedRevRiskDetails.Select(wo =>
                new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext) { VesselId = _vesselId }));
                UpdateDefectListCount();
            }
        }

        /// <summary>
        /// Stores VesId and VesselName, then passes the same pair on to each child detail and to
        /// PermitsCallout when they exist. The loaders above read _vesselId, not VesId.
        /// </summary>
        public void SetVesselId(string vesselId, string vesselName)
        {
            VesId = vesselId;
            VesselName = vesselName;
            if (_childDetail != null && _childDetail.Any())
            {
                // ToList gives access to List.ForEach; each child receives the same vessel id and
                // name.
                _childDetail.ToList().ForEach(child => child.SetVesselId(vesselId, vesselName));
            }
            // PermitsCallout only receives the id, not the name.
            if (PermitsCallout != null)
            {
                PermitsCallout.VesselId = vesselId;
            }
            
        }

        /// <summary>
        /// Tokens are ID plus a suffix, so an instance only receives messages sent for its own ID.
        /// The bare ID token carries MOCTaskPermitViewModel instances to AddPermit. Registering
        /// with this as recipient ties each subscription to this object.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", (detail) => OnJSALinked(detail));
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", (details) => OnDefectLinked(details));
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", (requisitions) => OnRequisitionLinked(requisitions));
            Messenger.Default.Register<List<WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", (workOrders) => OnWorkOrderLinked(workOrders));
            Messenger.Default.Register<MOCTaskPermitViewModel>(this, ID, (permit) => AddPermit(permit));
            Messenger.Default.Register<List<VesselEPermitResponse>>(this, ID + "LinkEPermit", (ePermitList) => OnEPermitLinked(ePermitList));
        }

        /// <summary>
        /// Ignores a null or empty list. Otherwise it converts each VesselEPermitResponse field by
        /// field into a LinkedEPermitDetailResponse view model, then marks the entity dirty and
        /// raises command, external and count updates.
        /// </summary>
        private void OnEPermitLinked(List<VesselEPermitResponse> ePermitList)
        {
            if (ePermitList != null && ePermitList.Any())
            {
                // Initialises only when the list is missing, so permits already linked are kept.
                if (TaskEPermits == null)
                {
                    InitialiseTaskPermits();
                }
                foreach (var permit in ePermitList)
                {
                    // The VesselId is copied into the response, but the view model's own VesselId
                    // property is not set here as it is in GetEPermitsList.
                    LinkedEPermitDetailResponseViewModel permitDetails = new LinkedEPermitDetailResponseViewModel
                        (new LinkedEPermitDetailResponse
                        {
                            EphId = permit.EphId,
                            EpmId = permit.EpmId,
                            VesselId = permit.VesselId,
                            FormName = permit.FormName,
                            PermitNo = permit.PermitNo,
                            PermitFromDate = permit.PermitFromDate,
                            PermitToDate = permit.PermitToDate,
                            Version = permit.Version,
                            MlaIdStatus = permit.MlaIdStatus,
                            StatusName = permit.StatusName,
                            StatusColor = permit.StatusColor,
                            VlkIdAttribute = permit.VlkIdAttribute,
                            ReportDate = permit.ReportDate,
                            ReportedBy = permit.ReportedBy,
                            WorkLocationName = permit.WorkLocationName
                           
                        }, NavigationContext);
                    // Permits are appended without comparing against entries already in
                    // TaskEPermits.
                    TaskEPermits.Add(permitDetails);
                }
                AddIsDirty();
                RaiseCommandChanges();
                RaiseExternalChanges();
                UpdateEPermitListCount();
            }
        }

        /// <summary>
        /// Calls InitialiseTaskPermits on every message, unlike OnEPermitLinked, which only does so
        /// when the list is null.
        /// </summary>
        private void AddPermit(MOCTaskPermitViewModel task)
        {
            InitialiseTaskPermits();
            // If _taskPermits is still null the permit is not added, yet the dirty flag, change
            // notifications and count update below still run.
            if (_taskPermits != null)
            {
                // Hooks the permit's ExternalChanges to this entity's RaiseExternalChanges, so
                // edits made inside the permit surface on the parent.
                task.ExternalChanges = new System.Action(RaiseExternalChanges);
                TaskPermits.Add(task);
            }
            AddIsDirty();
            RaiseCommandChanges();
            RaiseExternalChanges();
            UpdatePermitListCount();
        }

        /// <summary>
        /// Appends incoming defects whose DwoId does not match the DefectId of an entry already in
        /// DefectList. For example, with "A" already listed and "A" and "B" received, only "B" is
        /// added. Only _defectList is tested, so an empty list still marks the entity dirty.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defects)
        {
            if (_defectList != null)
            {
                DefectList.AddRange(defects.Where(x => !DefectList.Any(d => d.DefectId == x.DwoId))
                    .Select(defect => new LinkedDefectWorkOrderDetailViewModel
                        (new LinkedDefectWorkOrderDetail
                        {
                            CurrentDueDate = defect.Entity.EstimatedCompleteDate,
                            DateCompleted = defect.Entity.ActualCompleteDate,
                            DefectId = defect.Entity.DwoId,
                            DefectNo = defect.Entity.DefectNumber,
                            DefectStatus = defect.Status,
                            DefectTitle = defect.Entity.DefectName,
                            LinkedRequisitionCount = defect.Entity.RequisitionCount,
                            PlannedFor = defect.Entity.SiteTypeDescription,
                            RescheduleCount = defect.Entity.RescheduleCount
                        }, NavigationContext)
                    {
                        // A null IsCritical on the entity is treated as not critical.
                        IsCritical = defect.Entity.IsCritical ?? false,
                        DefectStatusDescription = defect.StatusDescription,
                        DefectStatusId = defect.StatusId
                    }));
                AddIsDirty();
                RaiseExternalChanges();
                UpdateDefectListCount();
            }
            // Runs whether or not anything was added, so visibilities are refreshed on every
            // message.
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// Appends requisitions with no duplicate check. Each view model takes its VesselId from
        /// the requisition itself rather than from _vesselId.
        /// </summary>
        private void OnRequisitionLinked(List<VesselOrderSearchResponseViewModel> requisitions)
        {
            if (_requisitionList != null && requisitions != null && requisitions.Any())
            {
                // DepartmentShortCode is filled from DepartmentName, the same value as Department.
                _requisitionList.AddRange(requisitions.Select(req => new LinkedOrderRequisitionDetailViewModel
                    (new LinkedOrderRequisitionDetail
                    {
                        CoyId = req.CoyId,
                        Department = req.DepartmentName,
                        DepartmentShortCode = req.DepartmentName,
                        ExpectedDeliveryDate = req.ExpectDeliveryDate,
                        ExpectedPort = req.ExpectedDeliveryPort,
                        OrderDate = req.OrderDate,
                        OrderId = req.OrdId,
                        OrderNumber = req.OrderNumber,
                        OrderTitle = req.OrderName,
                        PgrId = req.SystemAreaId,
                        PtrId = req.ComponentId,
                        RequestedDate = req.RequestedDate,
                        Status = req.PurchaseOrderStatus,
                        AccountId = req.AccountId
                    }, NavigationContext)
                { VesselId = req.VesselId }));
                AddIsDirty();
                RaiseExternalChanges();
                UpdateRequisitionListCount();
            }
            // Runs even when the list was null, empty or not added.
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// Appends work orders when the incoming list is non-empty and _workOrderList exists,
        /// carrying the JSA and reschedule flags onto each view model.
        /// </summary>
        private void OnWorkOrderLinked(List<WorkBasketDetailResponse> workOrders)
        {
            if (workOrders != null && workOrders.Any()
                && _workOrderList != null)
            {
                // ToList materialises the new view models before they are appended.
                _workOrderList.AddRange(workOrders.Select(wo => new LinkedWorkOrderDetailViewModel
                    (new LinkedWorkOrderDetail
                    {
                        ComponentName = wo.ComponentName,
                        DueDate = wo.DueDate,
                        DwoId = wo.DwoId,
                        IndicationTypeId = wo.WorkOrderIndicationTypeId,
                        IntervalTypeId = wo.JobIntervalTypeId,
                        IntervalTypeShortCode = wo.FrequencyTypeShortCode,
                        IntervalValue = wo.Frequency,
                        JobId = wo.JobId,
                        JobTypeDescription = wo.JobTypeDescription,
                        JobTypeId = wo.JobTypeId,
                        ParentPtrId = wo.ParentPtrId,
                        PgrId = wo.SystemAreaId,
                        PstId = wo.ScheduleTaskId,
                        PtrId = wo.ComponentId,
                        RescheduleCount = wo.RescheduleCount,
                        ResponsibilityRankDescription = wo.ResponsibleRankDescription,
                        ResponsibilityRankShortCode = wo.ResponsibleRankShortCode,
                        StatusDescription = wo.WorkOrderStatusDescription,
                        StatusId = wo.WorkOrderStatusId,
                        WorkOrderId = wo.WorkOrderId,
                        JobTypeShortCode = wo.Type,
                        WorkOrderName = wo.JobName,
                        IntervalTypeDescription = wo.FrequencyType,
                        StatusShortCode = wo.Status                        
                    }, NavigationContext)
                { JsaPermitRequired = wo.JsaPermitRequired, MappedJsaId = wo.MappedJsaId, JsaRequired = wo.JsaRequired, RescheduleType = wo.RescheduleType }).ToList());
                // SetDetails is called on every work order in the list, including those added
                // earlier, not only the new ones.
                _workOrderList.ToList().ForEach(wo => wo.SetDetails());
                AddIsDirty();
                RaiseExternalChanges();
                UpdateWorkOrderListCount();
            }
            // Runs regardless of whether work orders were added.
            UpdateLinkedVisibilities();
        }
    }
}
