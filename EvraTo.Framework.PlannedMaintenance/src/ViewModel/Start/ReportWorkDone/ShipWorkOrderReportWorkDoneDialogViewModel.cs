/*
 * Drives a dialog that reports work done on a ship work order: loading the order and its context,
 * validating it and saving it. RefreshAsync copies the navigation parameter into fields. It then
 * builds the shared ReportWorkOrderViewModel before the header, hierarchy, vessel, voyage,
 * component, configuration and user lookups run together. The work planning id is fetched only if
 * the vessel configuration grants access, and then both tabs are refreshed with the same work
 * order model. Save validates the tabs and the model and starts the model's save. When the model's
 * SaveExecuted event reports success, a work planning job may be completed, dirty attachments are
 * uploaded, messenger notifications are sent and the dialog closes.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// represents the view model to report work done for a ship work order.
    /// </summary>
    public class ShipWorkOrderReportWorkDoneDialogViewModel : BaseNavigationViewModel
    {
        #region VARIABLES
        /// <summary>
        /// Callback from the navigation parameter, invoked after attachments are saved, but only
        /// when the dialog was opened from a break-in passage.
        /// </summary>
        private Action _onSaveAction = null;
        private string _vesselId = null;
        private string _workOrderId = null;
        /// <summary>
        /// Selects the history record to load in edit mode and is copied onto the work order and
        /// the work planning lookup.
        /// </summary>
        private string _workOrderHistoryId = null;
        private string _componentId = null;
        /// <summary>
        /// Work order model shared by this view model, both tabs and the save path;
        /// GetWorkOrderDetails always assigns it, using an empty model when the lookup returns
        /// nothing.
        /// </summary>
        private ReportWorkOrderViewModel _workOrderDetails = null;
        private ShipWorkOrderRWDDetailsTabViewModel _detailsTab = null;
        private ShipWorkOrderRWDMapSparesTabViewModel _mapSparesTab = null;
        /// <summary>
        /// Chooses between loading an existing history record and loading an unplanned work order,
        /// and suppresses completion of the work planning job after save.
        /// </summary>
        private bool _isEditReportWorkDone;
        /// <summary>
        /// Related jobs read from the history detail when the dialog loads an existing report.
        /// </summary>
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs = null;
        /// <summary>
        /// Prefix for the messenger token of the completion message sent after a break-in passage
        /// save.
        /// </summary>
        private string _parentId = null;
        private User _userDetail = null;
        /// <summary>
        /// Non-blank only when a work planning entry exists for this order; a value here makes the
        /// post-save step complete that planning job.
        /// </summary>
        private string _workPlanningId = null;
        /// <summary>
        /// Taken from the vessel configuration during the parallel load and read afterwards to
        /// decide whether the work planning lookup runs.
        /// </summary>
        private bool _hasWorkPlanningAccess = false;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Property for unplanned work order details
        /// </summary>
        private UnplannedWorkOrderHeaderDetailViewModel _unplannedWorkOrderHeaderDetail;
        public UnplannedWorkOrderHeaderDetailViewModel UnplannedWorkOrderHeaderDetail
        {
            get { return _unplannedWorkOrderHeaderDetail; }
            set { Set(() => UnplannedWorkOrderHeaderDetail, ref _unplannedWorkOrderHeaderDetail, value); }
        }
        /// <summary>
        /// Property for vessel header details
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Property for system values for the jobs path
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        /// <summary>
        /// Property for component values for the jobs path
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        /// <summary>
        /// Holds the component path ordered by descending Index, or null when the component id is
        /// blank or the hierarchy is empty.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }
        /// <summary>
        /// Property for the tab control collection
        /// </summary>
        private TabCollectionViewModel _items = null;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        /// <summary>
        /// Property for linked break-in passage list
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList;
        /// <summary>
        /// Either handed in through the navigation parameter or fetched by work order id; its first
        /// entry selects the sea passage header to load.
        /// </summary>
        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set { Set(() => LinkedBreakInList, ref _linkedBreakInList, value); }
        }
        /// <summary>
        /// Property for sea passage header details
        /// </summary>
        private SeaPassageHeaderDetailResponseViewModel _seaPassageHeader;
        /// <summary>
        /// Supplies the noon start and end dates copied onto the work order when the dialog is
        /// opened from a break-in passage.
        /// </summary>
        public SeaPassageHeaderDetailResponseViewModel SeaPassageHeader
        {
            get { return _seaPassageHeader; }
            set { Set(() => SeaPassageHeader, ref _seaPassageHeader, value); }
        }
        /// <summary>
        /// Property for bool to check if view is opened from a break-in passage
        /// </summary>
        private bool _isFromBreakInPassage;
        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassage; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value); }
        }

        /// <summary>
        /// Property for component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        /// <summary>
        /// Its IsActive value is copied onto the work order at save time.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private RelayCommand? _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access, so RaiseCommandChanges uses a null-conditional
                // call for the case where nothing has bound to it yet.
                return _saveCommand is not null ? _saveCommand : _saveCommand = new RelayCommand(Save, CanSave);
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// default constructor
        /// </summary>
        public ShipWorkOrderReportWorkDoneDialogViewModel()
            : base("Report Work Done", "Report Work Done")
        {
        }

        #endregion

        #region METHODS

        /// <summary>
        /// method to fetch and refresh values when the window is navigated to
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // Any other parameter type makes the refresh a no-op, leaving the current data and
            // tabs as they were.
            PMSNavigationParameter? param = parameter as PMSNavigationParameter;
            if (param is not null)
            {
                // Order matters: ids must be set before the lookups use them, and the tabs can
                // only be refreshed once the work order model exists.
                ExtractParameters(param);
                await GetValues();
                InitialiseTabs();
            }

        }

        public override void RaiseCommandChanges()
        {
            // Makes the UI re-query CanSave; the work order's PropertyChanged and attachment
            // events and both tabs all route through here.
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// To extract parameter passed
        /// </summary>
        /// <param name="parameter">navigation parameter</param>
        private void ExtractParameters(PMSNavigationParameter parameter)
        {
            _workOrderId = parameter.WorkOrderId;
            _vesselId = parameter.VesselId;
            _componentId = parameter.ComponentId;
            _workOrderHistoryId = parameter.WorkOrderHistoryId;
            IsFromBreakInPassage = parameter.IsFromBreakInPassage;
            _parentId = parameter.ParentId;
            _onSaveAction = parameter.SaveAction;
            // The type test also rejects null, so a missing header leaves any existing
            // SeaPassageHeader in place.
            if (parameter.SeaPassageHeader is SeaPassageHeaderDetailResponseViewModel)
            {
                SeaPassageHeader = parameter.SeaPassageHeader as SeaPassageHeaderDetailResponseViewModel;
            }
            // As with the sea passage header, a list already supplied here causes GetVoyageHeaders
            // to skip the service lookup.
            if (parameter.LinkedBreakInListHeader is List<BreakInHeaderResponseViewModel>)
            {
                LinkedBreakInList = parameter.LinkedBreakInListHeader as List<BreakInHeaderResponseViewModel>;
            }
        }
        /// <summary>
        /// method to fetch the data for this VM from services
        /// </summary>
        private async Task GetValues()
        {
            // The busy marker covers the whole load and is removed in finally, even when a lookup
            // is cancelled.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            CancellationToken token = new CancellationToken();

            try
            {
                // Awaited on its own before the parallel batch, so the work order model exists
                // before anything later dereferences it.
                await GetWorkOrderDetails(token);

                // These run concurrently; each one catches its own cancellation, so one cancelled
                // lookup does not fault the whole batch.
                await Task.WhenAll(GetHeaderDetail(_componentId, token),
                                   GetSystemAreaPath(token),
                                   GetVesselHeaderDetail(),
                                   GetVoyageHeaders(token),
                                   GetComponentDetails(token),
                                   GetVesselConfigurationDetails(token),
                                   GetLoggedInUserDetails());

                // This flag is written by GetVesselConfigurationDetails inside the batch above, so
                // the check has to come after WhenAll completes.
                if (_hasWorkPlanningAccess)
                {
                    await GetWorkPlanningWorkOrderDetails();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_isFromBreakInPassage)
            {
                // Limits the work-done date to the passage window; when no sea passage header was
                // found, both bounds become null.
                _workOrderDetails.NoonStartDate = SeaPassageHeader?.StartDate;
                _workOrderDetails.NoonEndDate = SeaPassageHeader?.EndDate;
                _workOrderDetails.ValidationForBreakInPassage();

            }

            // Overwrites the ids from the loaded detail with the ids from navigation, so the save
            // targets the vessel, component and order the dialog was opened for.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.VesId = _vesselId;
                _workOrderDetails.PtrId = _componentId;
                _workOrderDetails.PwoId = _workOrderId;
                _workOrderDetails.PwhId = _workOrderHistoryId;
            }
        }

        /// <summary>
        /// Gets component details 
        /// </summary>
        /// <param name="cancelToken">The cancellation token.</param>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // A blank component id skips the service call, which leaves ComponentDetails at its
            // previous value.
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// method to fetch work order Details values
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken token)
        {
            AddIsBusy();
            ReportWorkOrder? workOrderDetail = null;
            try
            {
                // Edit mode reads the saved history record, including its related jobs; otherwise
                // the unplanned work order is loaded fresh for reporting.
                if (_isEditReportWorkDone)
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        WorkOrderHistoryDetail? data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHistoryDetail(_workOrderHistoryId, token);
                        if (data != null)
                        {
                            workOrderDetail = data.WorkOrderDetail;
                            if (data.RelatedJobs != null && data.RelatedJobs.Any())
                            {
                                // Related jobs are wrapped with IsValidateChangeInTimeline set to
                                // true; an empty or null list leaves the field untouched.
                                _relatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>
                                (
                                    NavigationContext,
                                    data.RelatedJobs.Select(x => new RelatedJobsDetailResponseViewModel(x, NavigationContext)
                                    {
                                        IsValidateChangeInTimeline = true
                                    })
                                );
                            }


                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderId))
                    {
                        workOrderDetail = await VMService.DataService.VesselPMSService.GetUnplannedWODetailForReport(_workOrderId, token);
                    }
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result, whether from a blank id, a cancellation or an empty response, still
            // produces an empty model, so later code can rely on a non-null instance.
            if (workOrderDetail is not null)
            {
                _workOrderDetails = new ReportWorkOrderViewModel(workOrderDetail, NavigationContext);
            }
            else
            {
                _workOrderDetails = new ReportWorkOrderViewModel(NavigationContext);
            }

            _workOrderDetails.IsInEditMode = _isEditReportWorkDone;
            // Any property change on the work order re-evaluates whether Save is enabled.
            _workOrderDetails.PropertyChanged += (sender, eventArgs) => { RaiseCommandChanges(); };

            if (_isFromBreakInPassage)
            {
                // For break-in passages the work-done date defaults to the current local time, and
                // the rank and parts lists are created empty when missing, so later code gets
                // lists rather than nulls.
                _workOrderDetails.WorkDoneDate = DateTime.Now;
                _workOrderDetails.IsFromBreakInPassage = _isFromBreakInPassage;
                if (_workOrderDetails?.Entity is not null && _workOrderDetails.Entity.WorkOrderRanks == null)
                {
                    _workOrderDetails.Entity.WorkOrderRanks = new List<WorkOrderRank>();
                }
                if (_workOrderDetails?.Entity is not null && _workOrderDetails.Entity.PartsUsed == null)
                {
                    _workOrderDetails.Entity.PartsUsed = new List<SearchPartResponse>();
                }
            }

            // Attachment additions and removals also re-check CanSave.
            _workOrderDetails.OnAttachmentCollectionChanged += RaiseCommandChanges;

            // The post-save steps (work planning, attachments, notifications, close) run only
            // through this event handler.
            _workOrderDetails.SaveExecuted += SharedData_SaveExecuted;

        }

        /// <summary>
        /// Checks whether the coonstraints are true to allow save.
        /// </summary>
        /// <returns>true or false</returns>
        private bool CanSave()
        {
            // Save is enabled when either this view model or the work order model is dirty; for
            // example, editing only the work order's fields is enough.
            return this.IsDirty || (_workOrderDetails is not null && _workOrderDetails.IsDirty);
        }

        /// <summary>
        /// Method to save the reported work.
        /// </summary>
        private void Save()
        {
            // Passes the component's active flag to the work order so its save logic can read it.
            if (_workOrderDetails != null && _componentDetails != null)
            {
                _workOrderDetails.IsComponentActiveWhileRWD = _componentDetails.IsActive;
            }
            bool isValid = true;
            // The spares tab is validated and its data is pushed into the save model even when
            // validation fails; the save itself is gated below.
            if (_mapSparesTab != null)
            {
                isValid = _mapSparesTab.ValidateTab();
                _mapSparesTab.SetSaveData();
            }
            // Both the work order and the spares tab must validate. The save task is started
            // without awaiting it, so the dirty flags are cleared straight away and before the
            // save completes.
            if (_workOrderDetails.Validate() && isValid)
            {
                _ = ReportWorkDone();
                ClearIsDirty();
                if (NavigationContext is not null)
                    NavigationContext.ClearIsDirty();


            }

        }
        /// <summary>
        /// To Report Work Done
        /// </summary>
        private async Task ReportWorkDone()
        {
            AddIsBusy();

            // The follow-up work is not done here; it runs in SharedData_SaveExecuted when the
            // model raises SaveExecuted.
            await _workOrderDetails.Save();
            RemoveIsBusy();
        }
        private void SharedData_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // A null argument or a false result skips all follow-up steps, so the dialog stays
            // open.
            if (eventArgs is not null && eventArgs.Data)
            {
                _ = SaveOtherDetails();

            }
        }
        /// <summary>
        /// To Save WorkPlanning/Attachments and Messages
        /// </summary>
        private async Task SaveOtherDetails()
        {
            // Runs only when a planning entry was found and this is a new report rather than an
            // edit of an existing history record.
            if (!string.IsNullOrWhiteSpace(_workPlanningId) && !_isEditReportWorkDone)
            {
                await CompleteWorkPlanningJob(_workOrderDetails.Entity.PwoId, _workOrderDetails.Entity.PwhId, _workOrderDetails.Entity.WorkDoneDate);
            }
            // Runs after the planning step, and also closes the dialog.
            await SaveAttachmentsAsync();
        }

        /// <summary>
        /// To complete work planning job
        /// </summary>
        /// <param name="pwoId"> work order id</param>
        /// <param name="pwhId">work order history id</param>
        private async Task CompleteWorkPlanningJob(string pwoId, string pwhId, DateTime workDoneDate)
        {
            AddIsBusy();
            // Replaces the current cancellation token with a fresh one for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();


            VesselUserMain currentUser = VMService.ModuleService.VesselUserDetail;

            // A missing work order or history id returns before any request, with no alert and no
            // refresh message.
            if (string.IsNullOrWhiteSpace(pwoId) || string.IsNullOrWhiteSpace(pwhId))
            {
                return;
            }

            // Crew and rank come from the module's vessel user, while user and role come from the
            // session user loaded during refresh.
            CompleteWorkPlanningJobRequest request = new()
            {
                CrwId = currentUser?.CrewId,
                CrwIdTp = currentUser?.CrwIdTp,
                RankId = currentUser?.RankId,
                PpwId = _workPlanningId,
                VesselId = _vesselId,
                SourceHistoryId = pwhId,
                SourceId = pwoId,
                CompletionDate = workDoneDate,
                SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder),
                UserId = _userDetail?.UserId,
                RoleId = _userDetail?.PrimaryRole?.RoleId
            };

            UpdateResponse<bool>? response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.CompleteWorkPlanningJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, which includes a cancelled call, and a false result both show the
            // failure alert.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work completed successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to complete work.");
            }
            // The planning list refresh message is sent whatever the outcome was.
            Messenger.Default.Send(true, "RefreshWorkPlanningList");
        }

        /// <summary>
        /// method to save attachment on add or edit
        /// </summary>
        private async Task SaveAttachmentsAsync()
        {
            if (_workOrderDetails is not null && _workOrderDetails.Entity is not null)
            {
                // Keeps a reference to the job data so the completion message below can still read
                // it after CloseAndClear.
                ReportWorkOrderViewModel shardData = _workOrderDetails;
                // Broadcast before the upload starts, using a plain true payload.
                Messenger.Default.Send(true, "ReportWorkDoneToken");

                await SaveAttachments(_workOrderDetails.Entity.PwhId);
                if (_isFromBreakInPassage)
                {
                    CloseAndClear();
                    _onSaveAction?.Invoke();
                    // Recipients listen on a token made of the parent id plus a fixed suffix, for
                    // example "P1" gives "P1CreateShipWorkOrders"; the message marks the job as
                    // completed.
                    Messenger.Default.Send(new UnplannedWorkOrderDetail
                    {
                        WorkOrderId = _workOrderId,
                        WorkOrderName = shardData.JobName,
                        WorkOrderStatus = JobStatus.Completed,
                        DueDate = shardData.DueDate,
                        ResponsibleRankDescription = shardData.ResponsibilityRank,
                        SystemAreaId = shardData.SystemAreaId
                    }, _parentId + "CreateShipWorkOrders");
                }
                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
            }
            // Closes the dialog on every path, including when no entity exists, and so runs a
            // second time on the break-in path.
            CloseAndClear();

        }
        /// <summary>
        /// Close Form, Clear Data
        /// </summary>
        private void CloseAndClear()
        {
            ClearIsDirty();
            if (NavigationContext is not null)
                NavigationContext.ClearIsDirty();

            Close();
        }

        /// <summary>
        /// saves attachments
        /// </summary>
        /// <param name="workOrderHistoryId">work order history id</param>
        private async Task SaveAttachments(string workOrderHistoryId)
        {
            // Uploads only when there is a history id and the vessel header has a vessel id;
            // otherwise nothing is sent and the busy state is untouched.
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId) && _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId))
            {
                AddIsBusy();
                try
                {
                    // Only dirty attachments are stamped with the vessel and history ids before
                    // the upload, which files them as job attachments against that history record.
                    if (_workOrderDetails.Attachments != null && _workOrderDetails.Attachments.Any(x => x.IsDirty))
                    {
                        _workOrderDetails.Attachments.Where(x => x.IsDirty).ToList().ForEach(y =>
                        {
                            y!.VesId = _vesselHeaderDetail.VesselId!;
                            y!.SourceId = workOrderHistoryId!;
                        });
                        await _workOrderDetails.Attachments.UploadAttachments(_vesselHeaderDetail.VesselId!, workOrderHistoryId!, DocumentCategory.JobAttachment);
                    }

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    ClearIsBusy();
                }

            }

        }

        /// <summary>
        /// method to get header detail for unplanned work
        /// </summary>
        /// <param name="componentId">component id</param>
        /// <param name="token">token</param>
        private async Task GetHeaderDetail(string? componentId, CancellationToken token)
        {
            // The component id is passed through even when it is null or blank; a null result
            // still yields an empty header model for binding.
            UnplannedWorkOrderHeaderDetail? data = null;
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetUnplannedWOHeaderDetail(componentId, token);

            }
            catch (OperationCanceledException)
            {
            }

            if (data is not null)
            {
                UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(data, NavigationContext);

            }
            else
            {
                UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(NavigationContext);

            }
        }
        /// <summary>
        /// method to Get System Area Path
        /// </summary>
        /// <param name="token">cancellation token</param>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse>? componentHierarchy = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    // The hierarchy is resolved by vessel and component only, with no system area
                    // filter.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reverses the order by Index, for example indexes 0, 1, 2 become 2, 1, 0.
                ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentAreaHierarchyList = null;
            }
        }
        /// <summary>
        /// method to fetch vessel header details
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header model is created once and reused on later refreshes; only its vessel id
            // changes before each reload.
            if (VesselHeaderDetail is null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// method to get voyage header
        /// </summary>
        /// <param name="token">token</param>
        private async Task GetVoyageHeaders(CancellationToken token)
        {
            try
            {
                // Skips the lookup when the navigation parameter already supplied the list.
                if (_linkedBreakInList == null)
                {
                    await GetLinkedBreakInPassageDetails(token);
                }
                // The sea passage header is fetched only if it was not supplied and at least one
                // linked break-in passage exists.
                if (SeaPassageHeader == null && LinkedBreakInList != null && LinkedBreakInList.Any())
                {
                    await GetSeaPassageHeaderDetails(token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Method to get linked break-in passage details
        /// </summary>
        /// <param name="token">cancellation token</param>
        private async Task GetLinkedBreakInPassageDetails(CancellationToken token)
        {
            // A blank work order id leaves the list as it is, with no call made.
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                if (_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }
                VesModuleAssociationDetail request = GetVesModuleAssociationRequest();

                List<BreakInHeaderResponse>? response = null;

                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                // An empty or null response leaves the list null, which in turn skips the sea
                // passage lookup.
                if (response != null && response.Any())
                {
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Method to set request parameter for ves module association
        /// </summary>
        /// <returns>VesModuleAssociationDetail</returns>
        private VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            // Asks for break-in passages associated with this work order, with the work order as
            // the related side (IsSource false) and JobCreated as the association type.
            return new VesModuleAssociationDetail()
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = _workOrderId,
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedCMJob),
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Breakin),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JobCreated),
                IsSource = false,
            };
        }
        /// <summary>
        /// Method to get sea passage header details
        /// </summary>
        /// <param name="token">cancellation token</param>
        private async Task GetSeaPassageHeaderDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                // Only the first linked break-in passage is used; its vessel and position ids form
                // the request.
                BreakInHeaderResponseViewModel? selectedBreak = LinkedBreakInList?.FirstOrDefault();

                if (selectedBreak != null)
                {
                    SeaPassageHeaderRequest request = new()
                    {
                        VesId = selectedBreak.VesId,
                        PosId = selectedBreak.PosId
                    };

                    SeaPassageHeaderDetailResponse? response = null;

                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.GetSeaPassageHeaderDetails(request, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    if (response != null)
                    {
                        SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(response, NavigationContext);
                    }
                }
            }
        }
        /// <summary>
        /// Method to initialise tabs
        /// </summary>
        private void InitialiseTabs()
        {
            if (_workOrderDetails != null)
            {
                // The two tabs are created only on the first refresh; later refreshes keep them
                // and just pass in the new work order model.
                if (Items is null)
                {
                    Items = new TabCollectionViewModel(NavigationContext);

                    // Gives the tab a way to trigger a CanSave re-check on this view model.
                    _detailsTab = new ShipWorkOrderRWDDetailsTabViewModel(NavigationContext)
                    {
                        RaiseCommandAction = this.RaiseCommandChanges
                    };
                    Items.Add(_detailsTab);

                    _mapSparesTab = new ShipWorkOrderRWDMapSparesTabViewModel(NavigationContext)
                    {
                        RaiseCommandAction = this.RaiseCommandChanges
                    };
                    Items.Add(_mapSparesTab);
                }
                if (Items != null)
                {
                    Items.Refresh(_workOrderDetails);
                }
            }
        }

        private async Task GetWorkPlanningWorkOrderDetails()
        {
            // Cleared first so that an id from an earlier refresh is never reused when the lookup
            // fails or is skipped.
            _workPlanningId = null;
            WorkPlanningDetailForWorkOrderResponse? response = null;
            CancellationToken cancelToken = new CancellationToken();
            AddIsBusy();

            WorkPlanningDetailForWorkOrderRequest request = new()
            {
                VesselId = _vesselId,
                WorkOrderHistoryId = _workOrderHistoryId,
                WorkOrderId = _workOrderId
            };

            try
            {
                // Needs both vessel and work order ids; the history id may be blank.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.WorkOrderId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForWorkOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                _workPlanningId = response.PpwId;
            }
            else
            {
                _workPlanningId = null;
            }
        }

        /// <summary>
        /// Gets vessel configuration details 
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            VesselConfigurationDetails? vesselConfiguration = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A null configuration leaves the access flag at its previous value, which starts as
            // false.
            if (vesselConfiguration != null)
            {
                _hasWorkPlanningAccess = vesselConfiguration.HasAccessToWorkPlanningMenu;
            }
        }
        /// <summary>
        /// Method to get logged in user details
        /// </summary>
        private async Task GetLoggedInUserDetails()
        {
            try
            {
                // The user and primary role are used later when completing a work planning job.
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion PRIVATE METHODS

        /// <summary>
        /// Child view models that expose Cleanup are cleaned up before their references are
        /// dropped; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            if (_componentAreaHierarchyList != null)
            {
                _componentAreaHierarchyList = null;
            }
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList = null;
            }
            if (_unplannedWorkOrderHeaderDetail != null)
            {
                _unplannedWorkOrderHeaderDetail = null;
            }
            if (_linkedBreakInList != null)
            {
                _linkedBreakInList = null;
            }
            if (_seaPassageHeader != null)
            {
                _seaPassageHeader.Cleanup();
                _seaPassageHeader = null;
            }
            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }
            if (_mapSparesTab != null)
            {
                _mapSparesTab.Cleanup();
                _mapSparesTab = null;
            }
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_onSaveAction != null)
            {
                _onSaveAction = null;
            }
            base.Cleanup();
        }
    }
}
