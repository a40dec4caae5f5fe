/*
 * Builds the status tracker for one planned work item, together with the permits and JSA linked to
 * it. Refresh first copies identifiers from the entity and fetches parent details when the item
 * has a parent. It then loads the tracker steps and overlays unapproved log entries onto them.
 * Only when steps were found does it fetch the required-link summary and the vessel
 * crew-certificate flag in parallel. The crew-certificate flag cached by Refresh is sent later
 * when a tracker step is actioned, so action queries use whatever value Refresh last stored.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Data;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class WorkPlanningTrackerViewModel : BaseDetailsViewModel<WorkPlannedDetailResponseViewModel>
    {
        #region Local variables
        /// <summary>
        /// Set only in the runtime constructor and passed to each data-service request and
        /// navigation parameter below.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Id used by the tracker fetch and the possible-action queries: the parent id when the
        /// entity has one, otherwise the entity's own id.
        /// </summary>
        private string _ppwId;
        /// <summary>
        /// The entity's own id, set on each Refresh and used for the required-link summary, the
        /// linked JSA and permit lookups and the links navigation. Example: ParentPpwId "P1" and
        /// PpwId "C1" give _ppwId "P1" but this field "C1".
        /// </summary>
        private string _ppwIdForRequiredLinks;
        /// <summary>
        /// Filled by CheckCrewCertificateRequiredForVessel and sent with both kinds of
        /// possible-action request; false until that method finds a value.
        /// </summary>
        private bool _isCrewCertificateRequiredForControlOfWork;
        private string _sourceId;
        private string _sourceHistoryId;
        private string _sourceTypeId;
        /// <summary>
        /// Entity status; together with the completion step it decides ShowNotReportedNote.
        /// </summary>
        private string _statusId;
        private WorkPlanningTrackerDetailResponse _trackerList;
        /// <summary>
        /// Cleared on every Refresh and fetched only for entities with a parent id; read for the
        /// completion date override and by ViewNotReportedCow.
        /// </summary>
        private COWNavigationDetail _parentCOWDetails;
        private SpecialisedObservableCollection<WorkPlanningTrackerDataResponseViewModel> _trackerDetails;
        /// <summary>
        /// Possible actions for any tracker step other than report-work-done, fetched from
        /// SSWorkPlanningAPI.
        /// </summary>
        private List<COWStatusTrackerPossibleActionDetailResponse> _rolesList;
        /// <summary>
        /// Possible actions for a report-work-done step, fetched from VesselPMSService with a
        /// different request and response type.
        /// </summary>
        private List<COWStatusTrackerPossibleActionDetailRes> _reportWorkDoneRolesList;
        private COWRequiredLinkSummaryResponse _requiredLinks;
        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        private string _linkedJsaNumber;
        /// <summary>
        /// Built from RequiredLinks.RequiredPermits and then annotated with data from matching
        /// linked permits.
        /// </summary>
        private SpecialisedObservableCollection<LinkedEPermitMaintainerDetailResponseViewModel> _requiredPermits;
        /// <summary>
        /// Permits actually linked to this item; a linked permit matches a required one when its
        /// ParentEpmId equals the required permit's EPermitId.
        /// </summary>
        private List<LinkedWorkPlanningEPermitResponse> _linkedPermits;
        private bool _isPermitRequired;
        private bool _showNotReportedNote;
        private string _taskName;
        private string _jobNumber;
        #endregion

        #region Public properties
        public SpecialisedObservableCollection<WorkPlanningTrackerDataResponseViewModel> TrackerDetails
        {
            get { return _trackerDetails; }
            set { Set(() => TrackerDetails, ref _trackerDetails, value); }
        }

        public List<COWStatusTrackerPossibleActionDetailResponse> RolesList
        {
            get { return _rolesList; }
            set { Set(() => RolesList, ref _rolesList, value); }
        }

        public List<COWStatusTrackerPossibleActionDetailRes> ReportWorkDoneRolesList
        {
            get { return _reportWorkDoneRolesList; }
            set { Set(() => ReportWorkDoneRolesList, ref _reportWorkDoneRolesList, value); }
        }

        public COWRequiredLinkSummaryResponse RequiredLinks
        {
            get { return _requiredLinks; }
            set { Set(() => RequiredLinks, ref _requiredLinks, value); }
        }

        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get { return _linkedJsaDetails; }
            set { Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value); }
        }

        public string LinkedJsaNumber
        {
            get { return _linkedJsaNumber; }
            set { Set(() => LinkedJsaNumber, ref _linkedJsaNumber, value); }
        }
        
        public SpecialisedObservableCollection<LinkedEPermitMaintainerDetailResponseViewModel> RequiredPermits
        {
            get { return _requiredPermits; }
            set { Set(() => RequiredPermits, ref _requiredPermits, value); }
        }

        public List<LinkedWorkPlanningEPermitResponse> LinkedPermits
        {
            get { return _linkedPermits; }
            set { Set(() => LinkedPermits, ref _linkedPermits, value); }
        }

        public bool IsPermitRequired
        {
            get { return _isPermitRequired; }
            set { Set(() => IsPermitRequired, ref _isPermitRequired, value); }
        }

        public bool ShowNotReportedNote
        {
            get { return _showNotReportedNote; }
            set { Set(() => ShowNotReportedNote, ref _showNotReportedNote, value); }
        }

        public string TaskName
        {
            get { return _taskName; }
            set { Set(() => TaskName, ref _taskName, value); }
        }
        public string JobNumber
        {
            get { return _jobNumber; }
            set { Set(() => JobNumber, ref _jobNumber, value); }
        }
        #endregion

        #region Relay Commands
        private RelayCommand<WorkPlanningTrackerDataResponseViewModel> _actionedByCommand;
        public RelayCommand<WorkPlanningTrackerDataResponseViewModel> ActionedByCommand
        {
            get { return _actionedByCommand ?? (_actionedByCommand = new RelayCommand<WorkPlanningTrackerDataResponseViewModel>(ActionedBy)); }
        }

        private RelayCommand _navigateViewLinksCommand;
        public RelayCommand NavigateViewLinksCommand
        {
            get { return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand(NavigateViewLinks)); }
        }

        private RelayCommand _viewNotReportedCowCommand;
        public RelayCommand ViewNotReportedCowCommand
        {
            get { return _viewNotReportedCowCommand ?? (_viewNotReportedCowCommand = new RelayCommand(ViewNotReportedCow)); }
        }

        #endregion

        #region ctor
        /// <summary>
        /// Runtime constructor; the vessel id is fixed here, while the work item itself arrives
        /// through Refresh.
        /// </summary>
        public WorkPlanningTrackerViewModel(INavigationContext navigationContext,
                                            string vesselId,
                                            bool isVisible)
            : base(navigationContext)
        {
            _vesselId = vesselId;
            IsVisible = isVisible;
        }

        /// <summary>
        /// Parameterless constructor for the designer, built on the design navigation context.
        /// </summary>
        public WorkPlanningTrackerViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads tracker steps for the entity and adjusts them from log entries, dates and status,
        /// then loads links and the crew-certificate flag. A cancelled fetch or a response without
        /// tracker data ends the method early. In that case TrackerDetails, the link properties and
        /// the crew flag keep whatever the previous Refresh left.
        /// </summary>
        protected override async Task Refresh(WorkPlannedDetailResponseViewModel entity, CancellationToken token)
        {
            _ppwId = !string.IsNullOrWhiteSpace(entity.ParentPpwId) ?  entity.ParentPpwId : entity.PpwId;
            _ppwIdForRequiredLinks = entity.PpwId;
            _sourceId = entity.SourceId;
            _sourceHistoryId = entity.SourceHistoryID;
            _sourceTypeId = entity.SourceTypeId;
            _statusId = entity.StatusId;
            TaskName = entity.TaskName;
            JobNumber = entity.JobNumber;
            _parentCOWDetails = null;
            if (!string.IsNullOrWhiteSpace(entity.ParentPpwId))
            {
                // Fetched before the tracker is built, because the completion date override
                // further down reads _parentCOWDetails. The field is cleared above, so an
                // entity without a parent has no parent details.
                await GetParentCOWDetailForNavigationAsync(entity.PpwId);
            }
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator is released
            // even when the fetch is cancelled or throws.
            AddIsBusy();
            WorkPlanningTrackerDetailResponse response = null;
            try
            {
                // With a blank id no request is made and response stays null, which skips all of
                // the processing below.
                if (!string.IsNullOrWhiteSpace(_ppwId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningTrackerData(_vesselId, _ppwId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.TrackerData != null && response.TrackerData.Any())
            {
                // Each step is told the entity's own id, not the parent id the steps were fetched
                // under.
                TrackerDetails = new SpecialisedObservableCollection<WorkPlanningTrackerDataResponseViewModel>(NavigationContext, response.TrackerData.Select(x => new WorkPlanningTrackerDataResponseViewModel(x, NavigationContext, false)
                                                                                                                                                                                         {
                                                                                                                                                                                             VesselId = _vesselId,
                                                                                                                                                                                             PpwId = entity.PpwId
                                                                                                                                                                                         }));
                // Each unapproved log entry flags at most one step; when no step matches, the
                // null-conditional call skips the entry.
                if (response.UnApprovedLogDetail != null && response.UnApprovedLogDetail.Any())
                {
                    response.UnApprovedLogDetail.ToList().ForEach(log =>
                    {
                        if (log.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Reopened))
                        {
                            // A reopened entry flags the first step whose status is either
                            // Reopened or AwaitingApproval.
                            TrackerDetails.FirstOrDefault(s => s.AuditLogStatusId == log.StatusId || s.AuditLogStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval))?.SetCurrentStepReopened(true, log);
                        }
                        else if (log.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork))
                        {
                            // A stop-work entry flags the first step not yet completed. Example:
                            // steps Start (done), Report Work Done (not done), Completed (not
                            // done) puts the flag on Report Work Done.
                            TrackerDetails.FirstOrDefault(s => s.IsCurrentStepCompleted == false)?.SetCurrentStepRejected(true, log);
                        }
                        else if (log.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkHasBeenStopped))
                        {
                            // Work-stopped and cancelled entries both flag the last step that
                            // carries a PalId.
                            TrackerDetails.LastOrDefault(s => !string.IsNullOrWhiteSpace(s.PalId))?.SetCurrentStepStopped(true, log);
                        }
                        else if (log.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled))
                        {
                            TrackerDetails.LastOrDefault(s => !string.IsNullOrWhiteSpace(s.PalId))?.SetCurrentStepCancelled(true, log);
                        }
                    });
                }
                if (TrackerDetails != null && TrackerDetails.Any() && entity != null)
                {
                    WorkPlanningTrackerDataResponseViewModel startWorkStep = TrackerDetails.FirstOrDefault(x => x.AuditLogStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StartWorkOrder));
                    if (startWorkStep != null)
                    {
                        // The step's own log time is cleared. A date is shown only when the step
                        // is completed with a StartWorkOrder new id, and then it uses the actual
                        // start date, falling back to the plan date.
                        startWorkStep.LogDateTime = null;
                        if (startWorkStep.IsCurrentStepCompleted && startWorkStep.AuditLogNewId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StartWorkOrder))
                        {
                            startWorkStep.AdditionalDateDetailLabel = "Actual Start Date:";
                            startWorkStep.AdditionalDateDetail = entity.ActualStartDate.HasValue ? entity.ActualStartDate : entity.PlanDate;
                        }
                    }
                    WorkPlanningTrackerDataResponseViewModel completeWorkStep = TrackerDetails.FirstOrDefault(x => x.AuditLogStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed));
                    if (completeWorkStep != null)
                    {
                        completeWorkStep.LogDateTime = null;
                        if (completeWorkStep.IsCurrentStepCompleted && completeWorkStep.AuditLogNewId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed))
                        {
                            completeWorkStep.AdditionalDateDetailLabel = "Actual Completion Date:";
                            // Falls back to ToDate when there is no actual completion date. When
                            // parent details were loaded, the parent's ActualCompletionDate
                            // replaces either value, even if that date is null.
                            completeWorkStep.AdditionalDateDetail = entity.ActualCompletionDate.HasValue ? entity.ActualCompletionDate : entity.ToDate;
                            if (_parentCOWDetails != null)
                            {
                                completeWorkStep.AdditionalDateDetail = _parentCOWDetails.ActualCompletionDate;
                            }
                        }
                        // True only when the completion step's new id is Completed while the
                        // entity itself is at StopWork. When there is no completion step, the note
                        // keeps its previous value.
                        ShowNotReportedNote = (completeWorkStep.AuditLogNewId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)) &&
                                              (_statusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork));
                    }
                }
                // Must run after the log overlays above, because it reads the rejected, stopped
                // and cancelled flags they set.
                MarkLastStatusForRejected();
                // The link summary and the crew-certificate check run concurrently; Refresh
                // completes once both finish.
                await Task.WhenAll(GetCOWRequiredLinkSummaryAsync(), CheckCrewCertificateRequiredForVessel());
            }
        }

        /// <summary>
        /// Releases only the tracker steps; links, permits and JSA details stay until they are
        /// replaced or Cleanup runs.
        /// </summary>
        protected override void Reset()
        {
            if (_trackerDetails != null)
            {
                _trackerDetails.Cleanup();
                _trackerDetails = null;
            }
        }
        /// <summary>
        /// Once any step is rejected, stopped or cancelled, steps with a blank AuditLogNewId are
        /// dropped. Example: A (new id set, rejected), B (blank), C (blank) leaves only A. Without
        /// such a flag, nothing is removed.
        /// </summary>
        private void MarkLastStatusForRejected()
        {
            if (_trackerDetails != null &&
                _trackerDetails.Any(t => t.IsCurrentStepRejected || t.IsCurrentStepStopped || t.IsCurrentStepCancelled))
            {
                _trackerDetails.RemoveAll(x => string.IsNullOrWhiteSpace(x.AuditLogNewId));
            }
        }

        /// <summary>
        /// Routes the selected step to one of two action queries. The task is discarded, so the
        /// command returns before the roles arrive. A null selection does nothing.
        /// </summary>
        private void ActionedBy(WorkPlanningTrackerDataResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem.AuditLogStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReportWorkDone))
                {
                    _ = GetStatusTrackerPossibleActionDetailForReportWorkDone(selectedItem);
                }
                else
                {
                    _ = GetCOWStatusTrackerPossibleActionDetailAsync(selectedItem);
                }
            }
        }
        /// <summary>
        /// Fills RolesList for the step and sends its status id along with its event id, the
        /// crew-certificate flag cached by Refresh, and the tracker id.
        /// </summary>
        private async Task GetCOWStatusTrackerPossibleActionDetailAsync(WorkPlanningTrackerDataResponseViewModel selectedItem)
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            var request = new COWStatusTrackerPossibleActionDetailRequest()
            {
                PpwId = _ppwId,
                VesselId = _vesselId,
                IsCrewCertificateRequiredForControlOfWork = _isCrewCertificateRequiredForControlOfWork,
                MlaIdAuditLogEventType = selectedItem.AuditLogEventId,
                AuditLogStatusId = selectedItem.AuditLogStatusId
            };

            AddIsBusy();

            try
            {
                RolesList = await VMService.DataService.SSWorkPlanningAPI.GetCOWStatusTrackerPossibleActionDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Report-work-done variant: queries VesselPMSService, sends no status id and fills
        /// ReportWorkDoneRolesList instead of RolesList.
        /// </summary>
        private async Task GetStatusTrackerPossibleActionDetailForReportWorkDone(WorkPlanningTrackerDataResponseViewModel selectedItem)
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            var request = new COWStatusTrackerPossibleActionDetailReq()
            {
                PpwId = _ppwId,
                VesselId = _vesselId,
                IsCrewCertificateRequiredForControlOfWork = _isCrewCertificateRequiredForControlOfWork,
                MlaIdAuditLogEventType = selectedItem.AuditLogEventId
            };

            AddIsBusy();

            try
            {
                ReportWorkDoneRolesList = await VMService.DataService.VesselPMSService.GetCOWStatusTrackerPossibleActionDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task CheckCrewCertificateRequiredForVessel()
        {
            // Reset first, so a vessel without the attribute, a null result or a cancelled fetch
            // gives false rather than an earlier vessel's value.
            _isCrewCertificateRequiredForControlOfWork = false;

            var token = GetCurrentCancellationToken();
            List<VesselAttributeSpecificValue> attributes = null;

            VesselAttributeSpecificValueReq vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string>() { EnumsHelper.GetKeyValue(VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork) }
            };
            try
            {
                // Only cancellation is caught here, and there is no busy indicator around this
                // call.
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException) { }

            if (attributes != null)
            {
                var crewCertificateRequired = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork));
                if (crewCertificateRequired != null)
                {
                    // A BitValue wins when present. Otherwise GlobalValue is parsed: "True" gives
                    // true, and non-boolean text gives false, because TryParse writes false on
                    // failure.
                    if (crewCertificateRequired.BitValue.HasValue)
                    {
                        _isCrewCertificateRequiredForControlOfWork = (bool)crewCertificateRequired.BitValue;
                    }
                    else
                    {
                        Boolean.TryParse(crewCertificateRequired.GlobalValue, out _isCrewCertificateRequiredForControlOfWork);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the link summary for the item's own id. It then rebuilds RequiredPermits, loads
        /// the JSA when one is mapped, and loads linked permits when they are mapped so they can
        /// annotate the matching required permits. A null summary clears every link property.
        /// </summary>
        private async Task GetCOWRequiredLinkSummaryAsync()
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            var request = new COWRequiredLinkSummaryRequest()
            {
                VesselId = _vesselId,
                PpwId = _ppwIdForRequiredLinks,
                SourceHistoryId = _sourceHistoryId,
                 SourceId = _sourceId,
                 SourceTypeId = _sourceTypeId
            };

            AddIsBusy();

            try
            {
                RequiredLinks = await VMService.DataService.VesselPMSService.GetCOWRequiredLinkSummary(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (RequiredLinks != null)
            {
                if (RequiredLinks.RequiredPermits != null && RequiredLinks.RequiredPermits.Any())
                {
                    // The backing field is set and the notification raised directly, so
                    // IsPermitRequired notifies on every pass, even when the value has not
                    // changed.
                    _isPermitRequired = true;
                    RaisePropertyChanged(() => IsPermitRequired);
                    // A new collection is built on each refresh rather than the old one being
                    // reused.
                    RequiredPermits = new SpecialisedObservableCollection<LinkedEPermitMaintainerDetailResponseViewModel>();
                    RequiredPermits.AddRange(RequiredLinks.RequiredPermits.Select(x => new LinkedEPermitMaintainerDetailResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    _isPermitRequired = false;
                    RaisePropertyChanged(() => IsPermitRequired);
                    if (RequiredPermits != null)
                    {
                        RequiredPermits.Clear();
                        RequiredPermits = null;
                    }
                }
                // When no JSA is mapped, LinkedJsaDetails and LinkedJsaNumber keep their earlier
                // values.
                if (RequiredLinks.IsJsaMapped)
                {
                    await GetLinkedJsaDetail(token);
                }
                if (RequiredLinks.IsPermitMapped)
                {
                    await GetLinkedPermitDetail(token);
                    // Annotation needs both a non-empty linked list and a non-empty required list;
                    // otherwise the required permits stay as built.
                    if (LinkedPermits != null && LinkedPermits.Any() && RequiredPermits != null && RequiredPermits.Any()){
                        RequiredPermits.ToList().ForEach(x =>
                        {
                            // For a matched permit, the first linked permit with that ParentEpmId
                            // supplies the number, status id, status name, colour and short code.
                            // Permits without a match are left untouched.
                            if (LinkedPermits.Any(y => y.ParentEpmId == x.EPermitId))
                            {
                                x.IsMapped = true;
                                x.LinkedPermit = LinkedPermits.FirstOrDefault(y => y.ParentEpmId == x.EPermitId).PermitNo;
                                x.StatusId = LinkedPermits.FirstOrDefault(y => y.ParentEpmId == x.EPermitId).MlaIdStatus;
                                x.EpermitStatus = LinkedPermits.FirstOrDefault(y => y.ParentEpmId == x.EPermitId).StatusName;
                                x.StatusColor = LinkedPermits.FirstOrDefault(y => y.ParentEpmId == x.EPermitId).StatusColor;
                                x.StatusShortCode = SetPermitStatusShortCode(LinkedPermits.FirstOrDefault(y => y.ParentEpmId == x.EPermitId).MlaIdStatus);
                                x.ClearIsDirty();
                            }
                        });
                    }
                }
                else
                {
                    if (LinkedPermits != null)
                    {
                        LinkedPermits.Clear();
                        LinkedPermits = null;
                    }
                }
            }
            else
            {
                LinkedPermits = null;
                LinkedJsaDetails = null;
                LinkedJsaNumber = null;
                RequiredPermits = null;
                IsPermitRequired = false;
            } 
        }

        /// <summary>
        /// Maps six permit statuses to short codes; any other status id, including null, gives
        /// null.
        /// </summary>
        private string SetPermitStatusShortCode(string statusId)
        {
            if (statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Planned))
            {
                return "PL";
            }
            else if (statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Completed))
            {
                return "C";
            }
            else if (statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Rejected))
            {
                return "RJ";
            }
            else if (statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Approved))
            {
                return "AP";
            }
            else if (statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Open))
            {
                return "OP";
            }
            else if(statusId == EnumsHelper.GetKeyValue(VesEPermitStatus.Applied))
            {
                return "A";
            }
            return null;
        }

        /// <summary>
        /// Uses the token passed in from GetCOWRequiredLinkSummaryAsync. A blank vessel or item id,
        /// a cancelled call or an empty list clears both JSA properties.
        /// </summary>
        private async Task GetLinkedJsaDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ppwIdForRequiredLinks))
                {
                    linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(_vesselId, _ppwIdForRequiredLinks, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (linkedJsaDetail != null && linkedJsaDetail.Any())
            {
                // Only the first JSA returned is shown.
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(), NavigationContext)
                {
                    VesselId = _vesselId,
                };
                // Joins site and reference with a slash, e.g. site "S1" and reference "42" give
                // "S1/42".
                LinkedJsaNumber = LinkedJsaDetails.UpdatedSite + "/" + LinkedJsaDetails.RefNumber;
            }
            else
            {
                LinkedJsaDetails = null;
                LinkedJsaNumber = null;
            }
        }

        /// <summary>
        /// With a blank vessel or item id, or on cancellation, LinkedPermits keeps its previous
        /// value.
        /// </summary>
        private async Task GetLinkedPermitDetail(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ppwIdForRequiredLinks))
                {
                    LinkedPermits = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _ppwIdForRequiredLinks, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Opens the links view for the item's own id. IsWorkOrder is true whenever the item has a
        /// non-blank source id.
        /// </summary>
        private void NavigateViewLinks()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                WorkPlanningId = _ppwIdForRequiredLinks,
                IsWorkOrder = !string.IsNullOrWhiteSpace(_sourceId),
                SourceId = _sourceId
            });
        }

        /// <summary>
        /// Takes the current token without releasing it first. On cancellation, _parentCOWDetails
        /// stays null, because Refresh cleared it beforehand.
        /// </summary>
        private async Task GetParentCOWDetailForNavigationAsync(string ppwId)
        {
            var cancel = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                _parentCOWDetails = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(ppwId, cancel);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing unless parent details were loaded during Refresh.
        /// </summary>
        private void ViewNotReportedCow()
        {
            if (_parentCOWDetails != null)
            {
                // Opens the parent item read-only. ParentId carries this view model's own ID, and
                // the source type is fixed to PlanMaintenance rather than taken from the parent.
                var navParam = new PMSNavigationParameter()
                {
                    VesselId = _vesselId,
                    ParentId = base.ID,
                    WorkPlanningId = _parentCOWDetails.PpwId,
                    StatusId = _parentCOWDetails.StatusId,
                    IsInViewMode = true,
                    SourceId = _parentCOWDetails.SourceId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.PlanMaintenance),
                    ScheduleTaskId = _parentCOWDetails.ScheduleTaskId,
                    JobId = _parentCOWDetails.JobId,
                    ComponentId = _parentCOWDetails.ComponentId
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navParam);
            }
        }

        /// <summary>
        /// Releases the step, JSA and permit objects before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_trackerDetails != null)
            {
                _trackerDetails.Cleanup();
                _trackerDetails = null;
            }
            if (_linkedJsaDetails != null)
            {
                _linkedJsaDetails.Cleanup();
                _linkedJsaDetails = null;
            }

            if (_linkedPermits != null)
            {
                _linkedPermits.Clear();
                _linkedPermits = null;
            }
            if (_requiredPermits!=null)
            {
                _requiredPermits.Cleanup();
                _requiredPermits = null;
            }
            // The lazily created command is dropped, so a later access would build a new one.
            _viewNotReportedCowCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
