/*
 * Runs a three-step wizard that reports completed hotel work for a vessel, or edits an already
 * reported job. RefreshAsync reads the navigation dictionary into fields and loads the work order,
 * or the existing history entry when editing, into SharedData. It then fetches component and
 * vessel header data while migrating older report forms, and builds the steps from those results.
 * Finishing asks for confirmation and calls SharedData.Save. The SaveExecuted event then saves
 * dirty attachments and report forms, clears dirty flags, sends messenger notifications and closes
 * the wizard.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// HotelReportWorkDoneWizardViewModel
    /// </summary>
    [Obsolete]
    public class HotelReportWorkDoneWizardViewModel : WizardViewModel<HDMReportWorkOrderViewModel>
    {
        /// <summary>
        /// Vessel passed in by the caller; its Identifier is sent as VesselId in the work order,
        /// hierarchy and related-job requests and copied into the vessel header view model.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// Work order id from the navigation parameters, sent as HdwId when loading either the
        /// report detail or the history detail.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Filled by GetRelatedJobs: null in edit mode, otherwise a collection that is empty when
        /// the service returns no jobs.
        /// </summary>
        private SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> _relatedJobs;
        /// <summary>
        /// True when an already reported job is being edited; it selects the history-detail load,
        /// sets SharedData.IsInEditMode and is passed to the description and parts steps.
        /// </summary>
        private bool _isEditReportWorkDone;
        /// <summary>
        /// Used only in edit mode; a blank value means no history entry is loaded and SharedData
        /// starts empty.
        /// </summary>
        private string _workOrderHistoryId;

        /// <summary>
        /// Set by GetComponentHierarchy, sorted by Index descending; null when the service returned
        /// nothing or the call was cancelled.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private ComponentSearchResponseViewModel _componentDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Messenger token sent with true after a successful save so whatever registered under it
        /// can react; an absent dictionary value becomes an empty string through Convert.ToString.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Hotel Report Work Done Wizard View Model
        /// </summary>
        public HotelReportWorkDoneWizardViewModel() : base("Complete Work Order", "Complete Work Order", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Refresh Async
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Refresh starts with the wizard and navigation context not dirty, so values from an
            // earlier load are not counted as edits.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // The parameter is expected to be a Dictionary<string, object>; any other type leaves
            // the fields from the previous refresh in place.
            var reportWorkDoneParameter = parameter as Dictionary<string, object>;

            if (reportWorkDoneParameter != null)
            {
                // When a dictionary is passed, all five keys must exist or the indexer throws; a
                // null value becomes an empty string or false through Convert.
                _workOrderId = Convert.ToString(reportWorkDoneParameter["WorkOrderId"]);
                _isEditReportWorkDone = Convert.ToBoolean(reportWorkDoneParameter["EditReportWorkDone"]);
                _selectedVessel = (UserMenuItem)reportWorkDoneParameter["VesselDetail"];
                _workOrderHistoryId = Convert.ToString(reportWorkDoneParameter["WorkOrderHistoryId"]);
                _parentId = Convert.ToString(reportWorkDoneParameter["ParentId"]);
            }

            // Awaited before the header loads because GetComponentHierarchy, GetComponentDetails
            // and CheckForExistingPlannedMaintenanceReports read PtrId, SystemAreaId, HrwId and
            // the report form flags from SharedData.
            await GetWorkOrderDetails();

            if (SharedData != null)
            {
                AddIsBusy();
                // The token created here is shared by both concurrent loads below, and replaces
                // the one used by GetWorkOrderDetails.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // Header data and report form migration run concurrently; a cancellation in
                    // either is swallowed, so the steps are still built from whatever data
                    // arrived.
                    await Task.WhenAll(
                        GetHeaderDetails(cancelToken),
                        CheckForExistingPlannedMaintenanceReports(cancelToken));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Steps are rebuilt on every refresh, and the first one becomes current and selected.
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));
            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
        }

        /// <summary>
        /// Creates the wizard steps
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<HDMReportWorkOrderViewModel>> CreateItems(INavigationContext navigationContext)
        {
            // Steps are added in a fixed order: job description, parts used, review. The header
            // values are copied when each step is created, which is why RefreshAsync must finish
            // GetHeaderDetails before calling this. The review step is not given the edit flag.
            var steps = new List<WizardStepViewModel<HDMReportWorkOrderViewModel>>();

            if (SharedData != null)
            {
                steps.Add(new HotelJobDescriptionWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel, _isEditReportWorkDone)
                { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
                steps.Add(new HotelPartUsedWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel, _isEditReportWorkDone)
                { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
                steps.Add(new HotelReviewWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel)
                { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
            }

            return steps;
        }

        /// <summary>
        /// Finish
        /// </summary>
        protected override Task Finish()
        {
            // Only the confirmation dialog is shown here; the save runs later in the Confirm
            // callback, so the returned task is already complete.
            VMService.DialogService.Confirm("Do you want to report work order?", Confirm);
            return Task.FromResult((object)null);
        }

        /// <summary>
        /// Next
        /// </summary>
        protected override void Next()
        {
            // Checks for an exact HotelJobDescriptionWizardStepViewModel type, so a derived step
            // type would not match. A null attachment list skips the prompt; only a non-null,
            // empty one triggers it.
            if (CurrentStep != null && CurrentStep.GetType() == typeof(HotelJobDescriptionWizardStepViewModel) &&
                SharedData != null && SharedData.Attachments != null && !SharedData.Attachments.Any())
            {
                // With AttachmentRequired true the user must confirm before moving on; null or
                // false advances without asking.
                if (SharedData.AttachmentRequired.HasValue && SharedData.AttachmentRequired.Value)
                {
                    VMService.DialogService.Confirm("Adding attachments is recommended. Do you want to continue without attachments?", GoToNextStep);
                }
                else
                {
                    base.Next();
                }
            }
            else
            {
                base.Next();
            }
        }

        /// <summary>
        /// Prepare Cancel
        /// </summary>
        public override void PrepareCancel()
        {
            // Clears dirty state on the shared model, the wizard and the navigation context, in
            // that order, before cancelling.
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Can Close
        /// </summary>
        public override bool CanClose()
        {
            // Closing is refused while SharedData is null or still busy.
            return SharedData != null && !SharedData.IsBusy;
        }

        private void GoToNextStep(bool? confirm)
        {
            // A null or false answer keeps the wizard on the current step.
            if (confirm.HasValue && confirm.Value)
            {
                base.Next();
            }
        }

        /// <summary>
        /// Loads the work order for SharedData. In edit mode with a history id it calls
        /// GetHDMWorkHistoryDetails; otherwise, when the vessel has an identifier, it calls
        /// GetHDMWorkOrderDetailForReport. Both branches need _selectedVessel to be set.
        /// </summary>
        private async Task GetWorkOrderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            HDMReportWorkOrder reportWorkOrderResult = null;

            try
            {
                if (_isEditReportWorkDone)
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        reportWorkOrderResult = await VMService.DataService.VesselHDMService.GetHDMWorkHistoryDetails(new GetHDMWorkHistoryDetailsRequest
                        {
                            WorkOrderHistoryId = _workOrderHistoryId,
                            VesselId = _selectedVessel.Identifier,
                            HdwId = _workOrderId
                        }, cancelToken);

                        if (reportWorkOrderResult != null)
                        {
                            // DueDate is replaced by the date part of OriginalDueDate, so a time
                            // of day is dropped; a null OriginalDueDate gives the date part of
                            // DateTime.MinValue.
                            reportWorkOrderResult.DueDate = reportWorkOrderResult.OriginalDueDate.GetValueOrDefault().Date;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                    {
                        reportWorkOrderResult = await VMService.DataService.VesselHDMService.GetHDMWorkOrderDetailForReport(new GetHDMWorkOrderDetailForReportRequest
                        {
                            VesselId = _selectedVessel.Identifier,
                            HdwId = _workOrderId
                        }, cancelToken);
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

            // A failed lookup, a cancelled call or a skipped branch still produces a SharedData,
            // built without a work order, so later code can rely on it being set.
            if (reportWorkOrderResult != null)
            {
                SharedData = new HDMReportWorkOrderViewModel(reportWorkOrderResult, NavigationContext);
            }
            else
            {
                SharedData = new HDMReportWorkOrderViewModel(NavigationContext);
            }

            // Edit mode is set before SetStartMarkDirty and before the handlers below are
            // attached.
            SharedData.IsInEditMode = _isEditReportWorkDone;

            SharedData.SetStartMarkDirty();
            // Every property change on SharedData re-evaluates the wizard commands, for example
            // enabling Finish or Next once required values are filled.
            SharedData.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs) =>
            {
                RaiseCommandChanges();
            };

            SharedData.OnAttachmentCollectionChanged += RaiseCommandChanges;
            // SaveExecuted drives all post-save work: attachments, report forms, messages and
            // closing.
            SharedData.SaveExecuted += SharedData_SaveExecuted;
        }

        private async Task GetHeaderDetails(CancellationToken cancelToken)
        {
            // All three header loads run concurrently; the vessel header load takes no
            // cancellation token.
            await Task.WhenAll(
                GetComponentHierarchy(cancelToken),
                GetComponentDetails(cancelToken),
                GetVesselHeaderDetail()
                );
        }

        private async Task CheckForExistingPlannedMaintenanceReports(CancellationToken cancelToken)
        {
            // Migration runs only when a report form is required and migration is flagged. An
            // existing HrwId migrates that work history's forms; otherwise the job layout
            // identified by PjlId is migrated.
            if (SharedData?.ReportFormRequired == true && SharedData.ReportFormDataMigrationRequired)
            {
                AddIsBusy();

                try
                {
                    if (!string.IsNullOrWhiteSpace(SharedData.HrwId))
                    {
                        await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(SharedData.HrwId, cancelToken);
                    }
                    else
                    {
                        await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(SharedData.PjlId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SaveReportForms(HDMReportWorkOrderViewModel result, string workOrderHistoryid)
        {
            if (result.ReportFormAssignment != null)
            {
                // A ParentId that is already set is kept; only a blank one takes the given history
                // id.
                if (string.IsNullOrWhiteSpace(result.ReportFormAssignment.ParentId))
                {
                    result.ReportFormAssignment.ParentId = workOrderHistoryid;
                }

                UpdateResponse<FormAssignmentResponse> response = null;
                AddIsBusy();

                try
                {
                    response = await GeneratedFormsHelper.SaveFormAssignment(result.ReportFormAssignment);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The success alert appears only when a response came back; a cancelled save shows
                // nothing.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report forms saved successfully.");
                }
            }
        }

        private void Confirm(bool? confirmFinish)
        {
            // A yes answer starts the save and clears dirty flags on the wizard and navigation
            // context; null or no leaves everything unchanged.
            if (confirmFinish.HasValue && confirmFinish.Value)
            {
                ReportWorkDone();
                this.ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Busy state covers only SharedData.Save; the follow-up saving happens in
        /// SharedData_SaveExecuted.
        /// </summary>
        private async Task ReportWorkDone()
        {
            AddIsBusy();

            await SharedData.Save();

            RemoveIsBusy();
        }

        private void SharedData_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Follow-up saving runs only when the event carries true.
            if (eventArgs != null && eventArgs.Data)
            {
                SaveAttachmentsAndReportForms();
            }
        }

        /// <summary>
        /// Order matters: the work-done message first, then attachments linked to Entity.HrwId,
        /// then report forms parented to SharedData.HrwId, then the purchase basket refresh
        /// message. Clearing dirty flags, the parent token message and Close run even when
        /// SharedData or its Entity is null.
        /// </summary>
        private async Task SaveAttachmentsAndReportForms()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                Messenger.Default.Send(true, "ReportWorkDoneToken");

                await SaveAttachmentsAndImages(SharedData.Entity.HrwId);

                if (SharedData.ReportFormRequired == true)
                {
                    await SaveReportForms(SharedData, SharedData.HrwId);
                }

                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Messenger.Default.Send(true, _parentId);

            Close();
        }

        #region api calls

        /// <summary>
        /// PtrId takes precedence: when it is set, only ComponentId is sent; otherwise SystemAreaId
        /// is sent as the system area. If neither has a value, no call is made and the field keeps
        /// its previous value.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            string componentId = null;
            string componentCategoryId = null;

            if (SharedData != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.PtrId))
                {
                    componentId = SharedData.PtrId;
                }
                else
                {
                    componentCategoryId = SharedData.SystemAreaId;
                }
            }

            if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(componentCategoryId))
            {
                // Starts as an empty list, so a cancelled call falls into the null branch below.
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

                try
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new GetComponentHierarchyRequest
                        {
                            VesselId = _selectedVessel.Identifier,
                            ComponentId = componentId,
                            SystemAreaId = componentCategoryId
                        }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    _componentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                    // Sorted by Index descending, so entries with indices 0, 1, 2 end up in the
                    // order 2, 1, 0.
                    _componentAreaHierarchyList = _componentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    _componentAreaHierarchyList = null;
                }
            }
        }

        /// <summary>
        /// In edit mode _relatedJobs stays null; otherwise SharedData must be set because its HdwId
        /// is read for the request.
        /// </summary>
        private async Task GetRelatedJobs(CancellationToken cancelToken)
        {
            _relatedJobs = null;

            if (!_isEditReportWorkDone)
            {
                List<HDMRelatedJobDetail> result = null;

                var requestParameters = new RelatedJobsDetailRequest
                {
                    VesselId = _selectedVessel?.Identifier,
                    WorkOrderId = SharedData.HdwId
                };

                try
                {
                    result = await VMService.DataService.VesselHDMService.GetHDMRelatedJobs(requestParameters, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null && result.Any())
                {
                    _relatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(NavigationContext,
                        result.Select(x => new HDMRelatedJobDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    _relatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Runs only with a history id, a SharedData and a vessel header detail whose vessel id is
        /// set. That vessel id is stamped on each dirty attachment.
        /// </summary>
        private async Task SaveAttachmentsAndImages(string workOrderHistoryId)
        {
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId) && SharedData != null &&
                _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselDetail.Id))
            {
                AddIsBusy();

                try
                {
                    var documents = new List<DocumentDetail>();

                    if (SharedData.Attachments != null && SharedData.Attachments.Any(x => x.IsDirty))
                    {
                        // Each dirty attachment gets the vessel id and the history id as SourceId
                        // before its entity is collected; clean attachments are not sent.
                        SharedData.Attachments.Where(x => x.IsDirty).ToList().ForEach(y =>
                        {
                            y.VesId = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null;
                            y.SourceId = workOrderHistoryId;
                        });

                        documents.AddRange(SharedData.Attachments.Where(x => x.IsDirty).Select(y => y.Entity));
                    }

                    if (documents != null && documents.Any())
                    {
                        var showSuccessmessage = false;

                        // A fresh token replaces the current one, so a load still running under
                        // the previous token is cancelled.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        UpdateResponse<List<DocumentDetail>> response = null;

                        try
                        {
                            var request = new SaveDocumentRequest()
                            {
                                saveObject = documents,
                                isAuditLog = false,
                                refetchAfterSave = true
                            };

                            response = await VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request, token);
                        }
                        catch (OperationCanceledException)
                        {
                        }

                        if (response != null && response.Result != null && response.Result.Any())
                        {
                            foreach (var document in response.Result)
                            {
                                var category = document.SsmId == EnumsHelper.GetKeyValue(SubModule.HDMJobReportWorkOrder) ? DocumentCategory.HDM_WorkOrderDetail : DocumentCategory.HDM_WorkHistory;

                                // A success message is shown when any returned document is either
                                // a new, undeleted file (no EttId yet but a FilePath) or a deleted
                                // one that has an EttId and a cloud file name.
                                if (string.IsNullOrWhiteSpace(document.EttId) && !string.IsNullOrWhiteSpace(document.FilePath) && document.IsDeleted == false)
                                {
                                    showSuccessmessage = true;
                                }
                                else if (!string.IsNullOrWhiteSpace(document.EttId) && document.IsDeleted == true && !string.IsNullOrWhiteSpace(document.CloudFileName))
                                {
                                    var request = new CloudDocumentDeleteRequest();
                                    request.Identifier = document.EttId;
                                    request.DocumentCategory = category;
                                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(document.CloudFileName)).FirstOrDefault();

                                    showSuccessmessage = true;
                                }
                            }
                        }

                        if (showSuccessmessage)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Document(s) saved successfully.");
                        }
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

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // Component details are fetched only when PtrId is set; otherwise _componentDetails
            // keeps its previous value, which may be null.
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PtrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(SharedData.PtrId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                _componentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once with this view model's ID and reused on later
            // refreshes; only its VesselId is updated before each RefreshDetail.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetail.VesselId = _selectedVessel?.Identifier;
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and their fields nulled before base.Cleanup runs,
            // so later refreshes or handlers cannot reach released objects through these fields.
            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_relatedJobs != null)
            {
                _relatedJobs.Reset();
                _relatedJobs.Cleanup();
                _relatedJobs = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            base.Cleanup();
        }
    }
}
