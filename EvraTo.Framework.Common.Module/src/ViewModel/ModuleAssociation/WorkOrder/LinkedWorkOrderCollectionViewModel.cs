/*
 * Holds the work orders linked to one module record, loads them from VesselPMSService and lets the
 * user add more through a link dialog. GetLinkedWorkOrders, which Refresh also runs, replaces the
 * list with the server rows. Work orders chosen in the dialog arrive as WorkBasketDetailResponse
 * objects and are converted into rows that are appended locally, with no reload. Each load, local
 * add and local removal ends by invoking OnRefreshComplete, which the owning expander uses to
 * recount its header. The constructor's request supplies the vessel, the query and the display
 * flags, and Cleanup drops them along with the callback.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services.Default;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder
{
    /// <summary>
    /// Server rows and dialog rows share this collection, and the local add and remove steps only
    /// act on rows with a blank VmaId.
    /// </summary>
    public class LinkedWorkOrderCollectionViewModel : BaseEntityCollection<LinkedWorkOrderDetailViewModel>
    {
        /// <summary>
        /// Owner callback, set by the expander and nulled in Cleanup, and invoked after every
        /// completed load, local add and local removal.
        /// </summary>
        public Action OnRefreshComplete;
        private LinkWorkOrderModuleParameter _request;
        /// <summary>
        /// Copied onto each row built here, and left null when no request is given.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Query for the server, which is only called when this is set and has a non-blank
        /// VesselId.
        /// </summary>
        private Contracts.Custom.Common.LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Accumulates every row built from dialog selections, is created on first use and is
        /// emptied in Cleanup.
        /// </summary>
        private List<LinkedWorkOrderDetailViewModel> _addedItems = null;
        private RelayCommand _linkWorkOrderCommand;
        public RelayCommand LinkWorkOrderCommand =>
            _linkWorkOrderCommand ??
            (_linkWorkOrderCommand = new RelayCommand(LinkWorkOrders));
        /// <summary>
        /// With a null request the query stays null, so every load ends with an empty list.
        /// </summary>
        public LinkedWorkOrderCollectionViewModel(INavigationContext context, LinkWorkOrderModuleParameter request) : base(context)
        {
            _request = request;
            if (_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }
        public LinkedWorkOrderCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        /// <summary>
        /// The incoming token is not passed on, because GetLinkedWorkOrders makes its own token, so
        /// this refresh is cancelled by the next load or by Cleanup.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedWorkOrders();
        }
        /// <summary>
        /// Marks busy before the token is created, so the mark covers the whole call. This method
        /// reads _linkedModuleRequest and _request from the fields both before and after the await.
        /// </summary>
        public async Task GetLinkedWorkOrders()
        {
            AddIsBusy();
            // A new token cancels a load still running, and Cleanup cancels this one.
            var token = CreateCurrentCancelationToken();
            List<LinkedWorkOrderDetail> linkedWorkOrders = null;
            try
            {
                // A missing query or a blank vessel skips the service, so the list is cleared to
                // empty below.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    linkedWorkOrders = await VMService.DataService.VesselPMSService.GetLinkedWorkOrdersDetail(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so that each AddIsBusy is matched even when the service
                // throws.
                RemoveIsBusy();
            }
            // A cancelled load returns without touching the rows or notifying the owner.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Loaded rows replace whatever the collection already holds.
            Clear();
            if (linkedWorkOrders != null && linkedWorkOrders.Any())
            {
                // Each server row gets the vessel, the association type and the request's flags.
                // An unmap reloads through RefreshLinkedWorkOrders, while a deleted-flag change
                // only triggers a recount, so the row stays listed.
                AddRange(linkedWorkOrders.Select(x => new LinkedWorkOrderDetailViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                    IsFinalDelete = _request.IsFinalDelete,
                    ShowUnlinkButton = _request.ShowUnlinkButton,
                    ShowLinkTypeTag = _request.ShowLinkTypeTag,
                    TagText = _request.TagText,
                    ActionTitle = _request.ActionTitle,
                    ShowActionTitle = _request.ShowActionTitle,
                    OnWorkOrderUnmapped = RefreshLinkedWorkOrders,
                    OnDeletedChanged = RaiseOnRefreshComplete
                }));
            }

            // Raised on every load that is not cancelled, including empty loads, so the header
            // count is always recomputed.
            RaiseOnRefreshComplete();
        }
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        /// <summary>
        /// Used for a row unmap and for a mapping saved in the dialog, and false does nothing.
        /// </summary>
        private void RefreshLinkedWorkOrders(bool refresh)
        {
            if (refresh)
            {
                // Calls the parameterless Refresh overload, which this class does not declare, and
                // does not await it.
                this.Refresh();
            }
        }
        /// <summary>
        /// Hands the dialog the ids of rows not marked deleted, plus two callbacks: a saved mapping
        /// reloads from the server, and a selection is appended locally.
        /// </summary>
        private void LinkWorkOrders()
        {
            // With Items null the dialog receives an empty list rather than null.
            _request.WorkOrderIds = Items != null ? Items.Where(y => y.IsDeleted == false).Select(x => x.WorkOrderId).ToList() : new List<string>();
            _request.OnWorkOrdersMappingSaved = RefreshLinkedWorkOrders;
            _request.OnWorkOrdersSelected = AddWorkOrdersToLink;
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, _request);
        }
        /// <summary>
        /// Input that is not a List&lt;WorkBasketDetailResponse&gt; becomes null and adds no rows,
        /// but the append step and the owner notice still run.
        /// </summary>
        private void AddWorkOrdersToLink(object selectedWorkOrdersToLink)
        {
            var selectedItems = selectedWorkOrdersToLink as List<WorkBasketDetailResponse>;
            if (_addedItems == null) _addedItems = new List<LinkedWorkOrderDetailViewModel>();
            if (selectedItems != null && selectedItems.Any())
            {
                _addedItems.AddRange(selectedItems.Select(wo =>
                {
                    // Copies the dialog shape field by field into a LinkedWorkOrderDetail, and
                    // several names change on the way, for example ComponentId to PtrId,
                    // SystemAreaId to PgrId, ScheduleTaskId to PstId and Frequency to
                    // IntervalValue.
                    var workOrderItem = new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail
                    {
                        WorkOrderName = wo.JobName,
                        JobTypeShortCode = wo.Type,
                        ComponentName = wo.ComponentName,
                        ResponsibilityRankDescription = wo.ResponsibleRankDescription,
                        StatusShortCode = wo.Status,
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
                        ResponsibilityRankShortCode = wo.ResponsibleRankShortCode,
                        StatusDescription = wo.WorkOrderStatusDescription,
                        StatusId = wo.WorkOrderStatusId,
                        WorkOrderId = wo.WorkOrderId,
                        IntervalTypeDescription = wo.FrequencyType,
                    }, NavigationContext);
                    // These four values are set on the row itself, not on the detail object passed
                    // in above.
                    workOrderItem.JsaPermitRequired = wo.JsaPermitRequired;
                    workOrderItem.MappedJsaId = wo.MappedJsaId;
                    workOrderItem.JsaRequired = wo.JsaRequired;
                    workOrderItem.RescheduleType = wo.RescheduleType;

                    workOrderItem.ShowUnlinkButton = _request.ShowUnlinkButton;
                    workOrderItem.ShowLinkTypeTag = _request.ShowLinkTypeTag;
                    workOrderItem.VesselId = _vesselId;
                    workOrderItem.TagText = _request.TagText;
                    workOrderItem.ActionTitle = _request.ActionTitle;
                    workOrderItem.ShowActionTitle = _request.ShowActionTitle;
                    // A dialog row that flips its deleted flag is removed from the list by
                    // RemoveItemOnUnmap, unlike a server row.
                    workOrderItem.OnDeletedChanged = RemoveItemOnUnmap;
                    return workOrderItem;
                }).ToList());
            }
            AddNewlyLinkedWorkOrders();
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Appends stored dialog rows whose WorkOrderId is not already on a live row, whose VmaId
        /// is blank and which are not deleted. For example, live rows A and B with stored rows B
        /// and C adds only C.
        /// </summary>
        private void AddNewlyLinkedWorkOrders()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                var alreadyAddedIds = Items.Where(y => y.IsDeleted == false).Select(x => x.WorkOrderId);
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.WorkOrderId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        /// <summary>
        /// Removes each row that has a blank VmaId and is marked deleted, then asks the owner to
        /// recount.
        /// </summary>
        private void RemoveItemOnUnmap()
        {
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Nulls the callback before anything else so that no later completion reaches the owner,
        /// then lets the base class finish last.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            if (_request != null)
            {
                _request = null;
            }
            if (_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }
            if (_addedItems != null)
            {
                _addedItems.Clear();
                _addedItems = null;
            }
            _linkWorkOrderCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// A new value only reaches rows built afterwards, and existing rows keep their vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
