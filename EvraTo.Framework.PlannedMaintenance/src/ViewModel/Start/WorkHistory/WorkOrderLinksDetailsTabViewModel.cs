/*
 * Gathers everything linked to a work order or its history entry for a "LINKS" tab: a JSA job,
 * e-forms, e-permits, control-of-work permits from work planning, HazOcc incidents and
 * requisitions. LinksCount holds their total. The constructor stores the identifiers and starts
 * GetLinksDetails without awaiting it, so loading runs after construction has returned.
 * GetLinksDetails swaps the cancellation token, recreates the e-form and e-permit collections, and
 * starts six loaders at once. When they finish, it clears the busy state and lets SetLinksCount
 * total the results. Cleanup releases each child view model and nulls it before base cleanup.
 */
using GalaSoft.MvvmLight.Ioc;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Eforms;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using Telerik.Windows.Controls.Docking;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Hazocc;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class WorkOrderLinksDetailsTabViewModel : TabItemViewModel
    {
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _jsaJobId;
        private string _vesselId;
        /// <summary>
        /// Work-planning identifier; if it or the vessel id is blank, control-of-work permits are
        /// not requested.
        /// </summary>
        private string _workPlanningId;
        /// <summary>
        /// Backing value for LinksCount, rebuilt from scratch by SetLinksCount after each load.
        /// </summary>
        private int _linksCount;

        private WorkOrderJsaJobDetailViewModel _linkedJsaDetails;
        private LinkedEFormDetailCollectionViewModel _linkedEFormList;
        private CommonLinkedEPermitsCollectionViewModel _ePermitsList;
        /// <summary>
        /// Plain list rather than an observable collection, so it is replaced as a whole and not
        /// edited in place.
        /// </summary>
        private List<LinkedWorkPlanningEPermitResponseViewModel> _cowLinkedPermits;

        private LinkedHazoccCollectionViewModel _linkedHazOccIncidents;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        public WorkOrderJsaJobDetailViewModel LinkedJsaDetails
        {
            get
            {
                return _linkedJsaDetails;
            }
            set
            {
                Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value);
            }
        }
        public LinkedEFormDetailCollectionViewModel LinkedEFormList
        {
            get
            {
                return _linkedEFormList;
            }
            set
            {
                Set(() => LinkedEFormList, ref _linkedEFormList, value);
            }
        }

        public CommonLinkedEPermitsCollectionViewModel EPermitsList
        {
            get
            {
                return _ePermitsList;
            }
            set
            {
                Set(() => EPermitsList, ref _ePermitsList, value);
            }
        }

        public int LinksCount
        {
            get
            {
                return _linksCount;
            }
            set
            {
                Set(() => LinksCount, ref _linksCount, value);
            }
        }

        public List<LinkedWorkPlanningEPermitResponseViewModel> CowLinkedPermits
        {
            get
            {
                return _cowLinkedPermits;
            }
            set
            {
                Set(() => CowLinkedPermits, ref _cowLinkedPermits, value);
            }
        }

        public LinkedHazoccCollectionViewModel LinkedHazoccIncidents
        {
            get { return _linkedHazOccIncidents; }
            set { Set(() => LinkedHazoccIncidents, ref _linkedHazOccIncidents, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
        {
            get { return _linkedRequisition; }
            set { Set(() => LinkedRequisition, ref _linkedRequisition, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderLinksDetailsTabViewModel" /> class.
        /// </summary>
        /// <param name="context">Tab's <see cref="INavigationContext" /></param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        public WorkOrderLinksDetailsTabViewModel(INavigationContext context, bool changeTabOnDirty, string vesselId
                , string workOrderId, string workOrderHistoryId, string jsaJobId, string workPlanningId)
            : base(context, "LINKS", changeTabOnDirty, false)
        {
            _vesselId = vesselId;
            _workOrderId = workOrderId;
            _workOrderHistoryId = workOrderHistoryId;
            _jsaJobId = jsaJobId;
            _workPlanningId = workPlanningId;
            // The task is not awaited, so the constructor returns with no links loaded and
            // LinksCount stays 0 until GetLinksDetails finishes.
            Task _ = GetLinksDetails();
        }


        /// <summary>
        /// Gets the JSA, E-forms, and PMS details.
        /// </summary>
        private async Task GetLinksDetails()
        {
            AddIsBusy();
            // The old token is released and a new one created; the JSA and CoW loaders get it as
            // an argument, and GetLinkedRequisition reads the current token itself.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // These two collections must exist before the loaders start, because
            // GetWOLinkedEFormDetails and GetLinkedEPermit do nothing when their collection is
            // null.
            LinkedEFormList = new LinkedEFormDetailCollectionViewModel(NavigationContext);
            EPermitsList = new CommonLinkedEPermitsCollectionViewModel(NavigationContext);

            List<Task> allTasks = new List<Task>();
            allTasks.Add(GetMappedJsaDetails(token));
            allTasks.Add(GetLinkedEPermit());
            allTasks.Add(GetWOLinkedEFormDetails());
            allTasks.Add(GetLinkedCowEPermit(token));
            allTasks.Add(GetLinkedHazoccDetail());
            allTasks.Add(GetLinkedRequisitions());
            // All six loads run at once; if any throws something other than a cancellation,
            // WhenAll rethrows it, but the busy flag and the count below are still updated.
            try
            {
                await Task.WhenAll(allTasks);
            }
            finally
            {
                // Matches the AddIsBusy at the start of this method.
                RemoveIsBusy();

                // Runs in finally, so the count still reflects the groups that did load when
                // another loader throws.
                SetLinksCount();
            }
        }

        private async Task GetLinkedHazoccDetail()
        {
            // The HazOcc collection and its request are made only on the first call; later calls
            // reuse them and only reload.
            if (LinkedHazoccIncidents == null)
            {
                LinkedHazoccIncidents = new LinkedHazoccCollectionViewModel(NavigationContext, GetLinkedHazOccDetailRequest());
            }
            await LinkedHazoccIncidents.GetLinkedHazoccs();

        }

        /// <summary>
        /// Builds the request that looks up HazOcc links to this history record: the source table
        /// is HazOccs, the related table is WorkOrderHistory, and the related id is the history id.
        /// </summary>
        private LinkHazoccModuleParameter GetLinkedHazOccDetailRequest()
        {
            var linkHazoccRequest = new LinkHazoccModuleParameter()
            {
                VesselId = _vesselId,
                LinkedModuleRequest = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    AssociationTypeId = VesselModuleAssociationType.WorkOrderHazOccId.GetKeyValue(),
                    SourceName = VesselModuleAssociationTable.HazOccs.GetKeyValue(),
                    RelatedToName = VesselModuleAssociationTable.WorkOrderHistory.GetKeyValue(),
                    RelatedId = _workOrderHistoryId,
                    VesselId = _vesselId,
                    IsSource = false
                }
            };
            
           return linkHazoccRequest;
        }

        private void SetLinksCount()
        {
            // Starts at 0 and adds each group in turn. Example: a JSA with a job id, 2 e-forms, no
            // e-permits, null CoW permits, 1 HazOcc and 3 requisitions gives 1+2+1+3 = 7.
            LinksCount = 0;
            // The JSA adds at most one link, and only when its JobId is not blank.
            LinksCount = LinkedJsaDetails != null && (!string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId)) ? (LinksCount + 1) : LinksCount;
            // For e-forms and e-permits, Any() tests for presence, but the amount added is
            // ItemsCount.
            LinksCount = LinkedEFormList != null && LinkedEFormList.Any() ? (LinksCount + LinkedEFormList.ItemsCount) : LinksCount;
            LinksCount = EPermitsList != null && EPermitsList.Any() ? (LinksCount + EPermitsList.ItemsCount) : LinksCount;
            LinksCount = CowLinkedPermits != null && CowLinkedPermits.Any() ? (LinksCount + CowLinkedPermits.Count) : LinksCount;
            LinksCount = LinkedHazoccIncidents != null && LinkedHazoccIncidents.Any() ? (LinksCount + LinkedHazoccIncidents.Count) : LinksCount;
            LinksCount = LinkedRequisition != null && LinkedRequisition.Any() ? (LinksCount + LinkedRequisition.Count) : LinksCount;
        }

        /// <summary>
        /// Gets the JSA details.
        /// </summary>
        private async Task GetMappedJsaDetails(CancellationToken token)
        {
            WorkOrderJsaJobDetail details = null;
            try
            {
                // A blank JSA id skips the call, so details stays null and LinkedJsaDetails keeps
                // its current value.
                if (!string.IsNullOrWhiteSpace(_jsaJobId))
                {
                    // With a history id, only that id is sent and WorkOrderId is null; without
                    // one, the work order id is sent instead.
                    details = await VMService.DataService.VesselServiceCoreAPI.GetJsaDetailForWorkOrder(new GetJsaDetailForWorkOrderRequest { JsaId = _jsaJobId, WorkOrderId = string.IsNullOrWhiteSpace(_workOrderHistoryId) ? _workOrderId : null, WorkOrderHistoryId = _workOrderHistoryId }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // After a cancellation details is still null, so the existing JSA view model is kept.
            if (details != null)
            {
                LinkedJsaDetails = new WorkOrderJsaJobDetailViewModel(details, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the WO linked e form details.
        /// </summary>
        private async Task GetWOLinkedEFormDetails()
        {
            if ((LinkedEFormList) != null)
            {
                // View-mode request for e-forms whose association source is this history record.
                await LinkedEFormList.RefreshAsync(new LinkEFormNavigationParameter
                {
                    VesselId = _vesselId,
                    IsViewMode = true,
                    VesModuleAssociation = new VesModuleAssociationDetail()
                    {
                        SourceId = _workOrderHistoryId,
                        AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.EFormWithWorkOrderHistoryModule.GetKeyValue(),
                        SourceName= EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.eForms.GetKeyValue()
                    }
                });
            }
        }

        /// <summary>
        /// Gets the linked e permit.
        /// </summary>
        private async Task GetLinkedEPermit()
        {
            if (EPermitsList != null)
            {
                // View-mode request for e-permits linked to this history record through the
                // WorkOrderHistory table.
                await EPermitsList.RefreshAsync(new LinkEPermitNavigationParameter
                {
                    VesselId = _vesselId,
                    SourceId = _workOrderHistoryId,
                    VlkIdAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.EPermitWithWorkOrderHistoryModule.GetKeyValue(),
                    SourceName = VesselModuleAssociationTable.WorkOrderHistory.GetKeyValue(),
                    IsViewMode = true
                });
            }
        }

        /// <summary>
        /// Refreshes Linked CoW Permits.
        /// </summary>
        private async Task GetLinkedCowEPermit(CancellationToken token)
        {
            // Both ids are required; otherwise the call is skipped and CowLinkedPermits is left as
            // it was.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
            {
                try
                {
                    var cowLinkedPermits = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _workPlanningId, token);

                    if (cowLinkedPermits != null && cowLinkedPermits.Any())
                    {
                        // The pre-increment gives each permit its own shared-size scope,
                        // "PermitDetail1", "PermitDetail2" and so on; the List constructor
                        // enumerates the Select once and in order.
                        int counter = 0;
                        CowLinkedPermits = new List<LinkedWorkPlanningEPermitResponseViewModel>(cowLinkedPermits
                                                                                    .Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)
                                                                                    { WorkPlanningSharedSizeScope = "PermitDetail" + ++counter }));
                    }
                    else
                    {
                        // A null or empty result clears the list, so this group adds 0 to
                        // LinksCount.
                        CowLinkedPermits = null;
                    }
                }
                catch (OperationCanceledException)
                {

                }
            }
        }

        private async Task GetLinkedRequisitions()
        {
            // The collection is discarded and recreated on every call, then the two requests run
            // one after the other, both appending to the same collection.
            CleanupLinkedRequisition();
            InitilizeLinkedRequisition();
            await GetLinkedRequisition(GetRequisitionWorkOrderParameter());
            await GetLinkedRequisition(GetWorkOrderServiceRequisitionParameter());
        }
        /// <summary>
        /// With a history id, the request uses that id, the "WithHistory" association type and the
        /// WorkOrderHistory table; otherwise it uses the work order id and the WorkOrders table.
        /// </summary>
        private LinkedModuleDetailRequest GetWorkOrderServiceRequisitionParameter()
        {
            return new LinkedModuleDetailRequest
            {
                VesselId = _vesselId,
                //a Req 73 has both
                SourceId = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? _workOrderHistoryId : _workOrderId,
                IsSource = false,
                AssociationTypeId = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? VesselModuleAssociationType.WorkOrderServiceRequisitionWithHistory.GetKeyValue() :
                                                VesselModuleAssociationType.WorkOrderServiceRequisitionWithoutHistory.GetKeyValue(),
                //If a WO has history has jrq 74 is stored on the history if it has none stored on the workorder
                SourceName = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? VesselModuleAssociationTable.WorkOrderHistory.GetKeyValue() : VesselModuleAssociationTable.WorkOrders.GetKeyValue(),
                RelatedToName = VesselModuleAssociationTable.JrqOrdd.GetKeyValue(),
            };
        }
        /// <summary>
        /// Mirror of the service request: here the work order or history record is the related side
        /// (RelatedId, RelatedToName) and JrqOrdd is the source table.
        /// </summary>
        private LinkedModuleDetailRequest GetRequisitionWorkOrderParameter()
        {
            return new LinkedModuleDetailRequest
            {
                VesselId = _vesselId,
                //a Req 75 has both related to History and Workorders
                RelatedId = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? _workOrderHistoryId : _workOrderId,
                IsSource = true,
                //If a WO has history has jrq 75 is stored on the history if it has none stored on the workorder
                AssociationTypeId = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? VesselModuleAssociationType.RequisitionServiceWithHistory.GetKeyValue() :
                                                   VesselModuleAssociationType.RequisitionServiceWithoutHistory.GetKeyValue(),
                RelatedToName = !string.IsNullOrWhiteSpace(_workOrderHistoryId) ? VesselModuleAssociationTable.WorkOrderHistory.GetKeyValue() : VesselModuleAssociationTable.WorkOrders.GetKeyValue(),
                SourceName = VesselModuleAssociationTable.JrqOrdd.GetKeyValue(),
            };
        }

        private void InitilizeLinkedRequisition()
        {
            if (LinkedRequisition == null)
                LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
        }

        /// <summary>
        /// Cleans up the existing collection before dropping it; it is shared by
        /// GetLinkedRequisitions and Cleanup.
        /// </summary>
        private void CleanupLinkedRequisition()
        {
            if (LinkedRequisition != null)
            {
                LinkedRequisition.Cleanup();
                LinkedRequisition = null;
            }
        }
        /// <summary>
        /// Each call adds its own busy mark around the service call. A null request or a
        /// cancellation adds nothing to LinkedRequisition.
        /// </summary>
        private async Task GetLinkedRequisition(LinkedModuleDetailRequest request)
        {
            if (request != null)
            {
                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
                AddIsBusy();
                try
                {
                    // Reads the token that GetLinksDetails created for this load.
                    CancellationToken token = GetCurrentCancellationToken();
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
                {
                    // Appends instead of replacing, so results from both requests accumulate; this
                    // relies on InitilizeLinkedRequisition having created the collection first.
                    LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext)
                    {
                        VesselId = _vesselId,
                        ShowLinkTypeTag = true
                    }));
                }
            }
        }

        /// <summary>
        /// Clean up all links
        /// </summary>
        public override void Cleanup()
        {

            /*JSA*/
            if (_linkedJsaDetails != null)
            {
                // Each child is cleaned up before its field is nulled; the backing fields are used
                // so no property-change notifications are raised.
                _linkedJsaDetails.Cleanup();
                _linkedJsaDetails = null;
            }

            /*EForms*/
            if (_linkedEFormList != null)
            {
                _linkedEFormList.Cleanup();
                _linkedEFormList = null;
            }


            /*EPermit*/
            if (_ePermitsList != null)
            {
                _ePermitsList.Cleanup();
                _ePermitsList = null;
            }

            /*CoW EPermits*/
            if (_cowLinkedPermits != null)
            {
                // The CoW permits are a plain list, so each item is cleaned up by hand before the
                // list is cleared.
                if (_cowLinkedPermits.Any())
                {
                    _cowLinkedPermits.ForEach(x => x.Cleanup());
                    _cowLinkedPermits.Clear();
                }
                _cowLinkedPermits = null;
            }

            if (_linkedHazOccIncidents != null)
            {
                _linkedHazOccIncidents.Cleanup();
                _linkedHazOccIncidents = null;
            }

            /*Linked Requisition*/
            CleanupLinkedRequisition();
            // Base cleanup runs only after every linked child has been released.
            base.Cleanup();
        }

    }
}
