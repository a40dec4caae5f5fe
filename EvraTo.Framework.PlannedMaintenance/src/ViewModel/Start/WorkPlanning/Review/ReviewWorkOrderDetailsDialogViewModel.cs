/*
 * Drives a review dialog in which work-planning jobs chosen elsewhere are shown as editable rows,
 * checked, and saved for one vessel. RefreshAsync reads the navigation parameter and swaps child
 * jobs for their parent jobs. It then loads the vessel header, the risk-factor lookup and the
 * parent details in parallel. After that it builds a WorkPlanningReviewDetailViewModel for each
 * job and fetches related-job counts for the rows. Row edits, the HSE link screen and the
 * safety-precaution screen report back through callbacks and a Messenger token; these set a flag
 * so that the caller's OnWorkPlanningJobSaved fires on close. Save runs Validate, posts each row's
 * Entity and closes the dialog, while the other commands act on rows flagged IsSelected, most of
 * them requiring exactly one.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Diagrams.Core;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Seafarers;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using GetMaxRiskRequest = EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest;
using MaxRiskResponse = EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review
{
    public class ReviewWorkOrderDetailsDialogViewModel : BaseNavigationViewModel
    {

        #region EventHandler
        /// <summary>
        /// Caller's callback, taken from the navigation parameter. It is invoked with true after a
        /// successful save, and on Close when any row reported a change.
        /// </summary>
        public Action<bool> OnWorkPlanningJobSaved;
        #endregion

        #region Private Variables
        private string _vesselId;
        /// <summary>
        /// Raw job entries from the navigation parameter. RefreshAsync first drops children whose
        /// parent is also selected, then swaps remaining children for their parents, and only then
        /// does AddWorkOrders turn the list into rows.
        /// </summary>
        private List<WorkPlannedDetailResponse> _selectedWO;
        /// <summary>
        /// Risk-factor definitions parsed in GetCowRiskFactorsList. The same list instance is
        /// handed to every row as its RiskFactors.
        /// </summary>
        private List<WorkPlanningRiskFactorDetails> _riskFactorsList;
        /// <summary>
        /// Set by RefreshWorkOrdersList when a row, an HSE link or a safety-precaution save changes
        /// data, so that Close tells the caller to reload. Nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _isRefreshWorkOrders;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel> _workOrders;
        private WorkPlanningReviewDetailViewModel _selectedWorkOrder;

        /// <summary>
        /// Mirrors the navigation parameter's IsInEditMode. SetTitle reads it to choose the dialog
        /// title.
        /// </summary>
        bool _isInEditMode;
        #endregion

        #region Public Variables
        /// <summary>
        /// Row bound as current in the view. AddHseSafetyPrecautions and the HSE and
        /// safety-precaution refreshes work on this row, while the other commands use rows flagged
        /// IsSelected. Changing it re-evaluates command availability.
        /// </summary>
        public WorkPlanningReviewDetailViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set { if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value)) RaiseCommandChanges(); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel> WorkOrders
        {
            get { return _workOrders; }
            set { Set(() => WorkOrders, ref _workOrders, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each command is created lazily on first read, which is why RaiseCommandChanges and
        /// Cleanup test every backing field for null.
        /// </summary>
        private RelayCommand _addHseSafetyPrecautionsCommand;
        public RelayCommand AddHseSafetyPrecautionsCommand
        {
            get
            {
                if (_addHseSafetyPrecautionsCommand is null)
                    _addHseSafetyPrecautionsCommand = new RelayCommand(AddHseSafetyPrecautions, CanAddHseSafetyPrecautions);
                return _addHseSafetyPrecautionsCommand;
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand is null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }

        private RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                if (_viewWorkOrderCommand is null)
                    _viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder);
                return _viewWorkOrderCommand;
            }
        }

        private RelayCommand _removeFromReviewCommand;
        public RelayCommand RemoveFromReviewCommand
        {
            get
            {
                if (_removeFromReviewCommand is null)
                    _removeFromReviewCommand = new RelayCommand(RemoveFromReview, CanRemoveFromReview);
                return _removeFromReviewCommand;
            }
        }

        private RelayCommand _copyPlanDateCommand;
        public RelayCommand CopyPlanDateCommand
        {
            get
            {
                if (_copyPlanDateCommand is null)
                    _copyPlanDateCommand = new RelayCommand(CopyPlanDate, CanCopyPlanDate);
                return _copyPlanDateCommand;
            }
        }

        private RelayCommand _copyPerformingAuthorityCommand;
        public RelayCommand CopyPerformingAuthorityCommand
        {
            get
            {
                if (_copyPerformingAuthorityCommand is null)
                    _copyPerformingAuthorityCommand = new RelayCommand(CopyPerformingAuthority, CanCopyPerformingAuthority);
                return _copyPerformingAuthorityCommand;
            }
        }
        #endregion

        /// <summary>
        /// Listens for a bool on the token ID + "SafetyPrecautionsSaved". The same ID is passed as
        /// ParentId to the screens opened from here, and Cleanup unregisters with the same token
        /// and handler.
        /// </summary>
        public ReviewWorkOrderDetailsDialogViewModel() : base("Review", "Review")
        {
            Messenger.Default.Register<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);
        }

        /// <summary>
        /// Order matters. The parameter must be extracted before the title and parent filtering
        /// run. The three loads must finish before AddWorkOrders, because rows copy
        /// _riskFactorsList and the parent entries appended to _selectedWO. The related-job counts
        /// come last, since their request is built from WorkOrders.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetTitle();

            CheckIfRelatedJobAndPrimaryJobBothExists();

            AddIsBusy();
            // Swaps in a fresh cancellation token for this load. The risk-factor and parent
            // loaders swallow OperationCanceledException themselves, so a cancelled call leaves
            // its result empty instead of failing WhenAll.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                var tasks = new List<Task>
                {
                    GetVesselHeaderDetail(cancelToken),
                    GetCowRiskFactorsList(cancelToken),
                    GetParentCOWDetailForEditReviewAsync(cancelToken)
                };

                await Task.WhenAll(tasks);
            }
            finally
            {
                // The busy indicator is cleared even when a loader throws; in that case the
                // exception leaves the method before any rows are built.
                RemoveIsBusy();
            }
            AddWorkOrders(_selectedWO);
            await GetCOWRelatedJobsForMappingCountAsync(cancelToken);
        }


        /// <summary>
        /// Drops a job from the selection when its parent job is selected too, so a parent and its
        /// child are not shown as two rows. Example: A (PpwId 1), B (ParentPpwId 1) and C
        /// (ParentPpwId 9) leave A and C; C is later replaced by parent 9.
        /// </summary>
        private void CheckIfRelatedJobAndPrimaryJobBothExists()
        {
            // Removals go to a copy because removing from _selectedWO while enumerating it would
            // throw.
            List <WorkPlannedDetailResponse> newList = new List<WorkPlannedDetailResponse>(_selectedWO);

            if (_selectedWO != null && _selectedWO.Any())
            {
                foreach (WorkPlannedDetailResponse item in _selectedWO)
                {
                    if (!string.IsNullOrWhiteSpace(item.ParentPpwId) && (_selectedWO.Any(x => x.PpwId == item.ParentPpwId)))
                    {
                        newList.Remove(item);
                    }
                }
                
                _selectedWO = new List<WorkPlannedDetailResponse>(newList);
            }

        }
        /// <summary>
        /// Replaces each child job whose parent was not selected with that parent. The distinct
        /// parent ids of the remaining children go out in one request. Each returned parent is
        /// appended as a new WorkPlannedDetailResponse mapped field by field, and then the child
        /// entries are removed. In the example above the request holds [9], parent 9 is appended
        /// and C is dropped.
        /// </summary>
        private async Task GetParentCOWDetailForEditReviewAsync(CancellationToken token)
        {
            EditReviewParentCOWDetailRequest request = new EditReviewParentCOWDetailRequest
            {
                VesId = _vesselId,
                PpwIds = _selectedWO.Where(x => !string.IsNullOrWhiteSpace(x.ParentPpwId)).Select(x => x.ParentPpwId).Distinct().ToList(),
            };

            List<EditReviewParentCOWDetailRespone> response = null;
            AddIsBusy();
            try
            {
                // With no children there are no parent ids, so the service is not called and
                // _selectedWO stays as it is.
                if (request != null && request.PpwIds != null && request.PpwIds.Any())
                {
                    response = await VMService.DataService.VesselPMSService.GetParentCOWDetailForEditReview(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, from no request or from cancellation, leaves the child entries in
            // place.
            if (response != null && response.Any() && _selectedWO != null)
            {
                foreach (var responseItem in response)
                {
                    _selectedWO.Add(new WorkPlannedDetailResponse
                    {
                        PpwId = responseItem.PpwId,
                        JobType = responseItem.JobType,
                        IsJobCritical = responseItem.IsJobCritical,
                        ComponentName = responseItem.ComponentName,
                        PtrId = responseItem.ComponentId,
                        PgrId = responseItem.SystemAreaId,
                        SourceId = responseItem.SourceId,
                        TaskName = responseItem.TaskName,
                        PlanDate = responseItem.PlanDate,
                        PstId = responseItem.ScheduleTaskId,
                        WorkOrderMaxRiskFactor = responseItem.WorkOrderMaxRiskFactor,
                        WorkOrderMaxRiskFactorRatId = responseItem.WorkOrderMaxRiskFactorRatId,
                        WorkOrderMaxRiskFactorDesc = responseItem.WorkOrderMaxRiskFactorDesc,
                        DueDate = responseItem.DueDate,
                        SafetyPrecautionsCount = responseItem.SafetyPrecautionsCount,
                        WorkOrderIndicationTypeId = responseItem.WorkOrderIndicationTypeId,
                        WorkOrderStatusId = responseItem.WorkOrderStatusId,
                        WorkOrderResponsibleRankId = responseItem.WorkOrderResponsibleRankId,
                        WorkOrderResponsibleRankShortCode = responseItem.WorkOrderResponsibleRankShortCode,
                        WorkOrderResponsibleRankDescription = responseItem.WorkOrderResponsibleRankDescription,
                        SourceTypeId = responseItem.SourceTypeId,
                        MlaIdRiskFactor = responseItem.MlaIdRiskFactor,
                        WorkOrderJsaRequired = responseItem.WorkOrderJsaRequired,
                        WorkOrderJsaPermitRequired = responseItem.WorkOrderJsaPermitRequired.GetValueOrDefault(),
                        WorkOrderMappedJsaId = responseItem.WorkOrderMappedJsaId,
                        PerformingAuthorityCrwId = responseItem.PerformingAuthorityCrwId,
                        PerformingAuthorityCrwIdTp = responseItem.PerformingAuthorityCrwIdTp,
                        PerformingAuthorityRnkId = responseItem.PerformingAuthorityRnkId,
                        PerformingAuthorityForename = responseItem.PerformingAuthorityForename,
                        PerformingAuthoritySurname = responseItem.PerformingAuthoritySurname,
                        RiskFactorReason = responseItem.RiskFactorReason,
                        StatusId = responseItem.WorkPlanningStatusId

                    }); ;

                }
                // Runs after all parents are appended. It removes every entry that has a
                // ParentPpwId, whether or not its parent came back in the response.
                _selectedWO.RemoveAll(x => !string.IsNullOrWhiteSpace(x.ParentPpwId));

            }

        }

        /// <summary>
        /// Edit mode comes from the navigation parameter and, within this class, affects only the
        /// title.
        /// </summary>
        private void SetTitle()
        {
            if (_isInEditMode)
            {
                Title = "Edit Review";
            }
            else
            {
                Title = "Review";
            }

        }

        /// <summary>
        /// Re-queries CanExecute for each command that has already been created; commands the view
        /// has not read yet have nothing to refresh. Rows call this through their
        /// OnSelectedItemChange callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addHseSafetyPrecautionsCommand != null)
                _addHseSafetyPrecautionsCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (_viewWorkOrderCommand != null)
                _viewWorkOrderCommand.RaiseCanExecuteChanged();

            if (_removeFromReviewCommand != null)
                _removeFromReviewCommand.RaiseCanExecuteChanged();

            if (_copyPlanDateCommand != null)
                _copyPlanDateCommand.RaiseCanExecuteChanged();

            if (_copyPerformingAuthorityCommand != null)
                _copyPerformingAuthorityCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns false when a row lacks comments for a changed risk factor, or when a related job
        /// is linked to more than one row. Per-row Validate results only gate the related-job alert
        /// and are not part of the return value, so Save checks the rows again itself.
        /// </summary>
        public override bool Validate()
        {
            bool isCommentsProvided = true;
            bool isItemsValid = true;
            bool isRelatedJobsValid = true;

            if (_workOrders != null && _workOrders.Any())
            {
                // Calling x.Validate() before && makes every row validate, not only the rows up to
                // the first failure.
                _workOrders.ToList().ForEach(x =>
                {
                    isItemsValid = x.Validate() && isItemsValid;
                });

                List<String> relatedJobsForError = new List<String>();
                List<String> relatedJobIdsAddedForAlert = new List<String>();

                //Validating Comments are provided in case of modified Risk Factor
                foreach (var item in _workOrders)
                {
                    // Stops at the first row missing comments and shows a single warning.
                    // isCommentsProvided is therefore false exactly when some row failed, and rows
                    // after that one are not checked for related jobs.
                    isCommentsProvided = item.ValidateForComments();

                    if (isCommentsProvided == false)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Comments are mandatory if risk factor is updated.");
                        break;
                    }

                    if (item.Entity != null && item.Entity.RelatedJobs != null && item.Entity.RelatedJobs.Any())
                    {
                        foreach (var relatedJob in item.Entity.RelatedJobs)
                        {
                            // Looks for the same related-job PwoId on any other row, meaning one
                            // with a different SourceId. Each PwoId is reported once: if rows 1
                            // and 2 both hold related job R5, R5 is added while scanning row 1 and
                            // skipped when row 2 finds it again.
                            _workOrders.ForEach(x =>
                            {
                                if (x.SourceId != item.SourceId)
                                {
                                    if (x.Entity.RelatedJobs.Any(rj => rj.PwoId == relatedJob.PwoId))
                                    {
                                        if(relatedJobIdsAddedForAlert.Any(a => a == relatedJob.PwoId) == false)
                                        {
                                            relatedJobIdsAddedForAlert.Add(relatedJob.PwoId);
                                            relatedJobsForError.Add(relatedJob.JobName);
                                            isRelatedJobsValid = false;
                                        }                                                                              
                                    }
                                }
                            });
                        }
                    }
                }

                // The related-job alert appears only when every row passed its own validation, so
                // it does not stack on row errors. isRelatedJobsValid still fails the result
                // either way.
                if(relatedJobsForError != null && relatedJobsForError.Any() && isRelatedJobsValid == false && isItemsValid == true)
                {
                    // Each job name starts on its own bulleted line; names X and Y give
                    // "...updated :\n\n● X\n● Y".
                    string newLine = "\n● ";
                    string alert = "Each related job should be linked to only one job. The following related jobs have been selected across multiple job and need to be updated :\n" + newLine + string.Join(newLine, relatedJobsForError);
                    VMService.DialogService.Alert(alert);
                }

            }

            return isCommentsProvided && isRelatedJobsValid;
        }

        /// <summary>
        /// When rows changed through callbacks, the caller is told to reload even if the dialog
        /// closes without saving.
        /// </summary>
        public override void Close()
        {
            if (_isRefreshWorkOrders)
            {
                OnWorkPlanningJobSaved?.Invoke(true);
            }


            base.Close();
        }

        /// <summary>
        /// Only a PMSNavigationParameter is read; any other parameter leaves the earlier state
        /// untouched. SelectedWorkOrders is cast with as, so a collection that is not a
        /// List&lt;WorkPlannedDetailResponse&gt; gives null.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter pmsParameter)
            {
                IsInEditMode = pmsParameter.IsInEditMode;
                _vesselId = pmsParameter.VesselId;

                _selectedWO = pmsParameter.SelectedWorkOrders as List<WorkPlannedDetailResponse>;
                OnWorkPlanningJobSaved = pmsParameter.OnWorkPlanningJobSaved;
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes, pointing it at the
        /// current vessel before reloading.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, base.ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Builds _riskFactorsList from the RiskFactorDefinition lookup. Each item's MlaParam2
        /// holds JSON for the details, and a blank value gives defaults. AttributeName becomes the
        /// numeric factor, the description and attribute id are copied, and the comma-separated
        /// RatIds are split into RatIdsList.
        /// </summary>
        private async Task GetCowRiskFactorsList(CancellationToken cancelToken)
        {
            AddIsBusy();

            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>
                            {
                                EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.RiskFactorDefinition)
                            }
            };

            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result leaves _riskFactorsList as it was, which is null on the
            // first load.
            if (result != null && result.Any())
            {
                _riskFactorsList = new List<WorkPlanningRiskFactorDetails>();
                foreach (var item in result)
                {
                    string abc = item.MlaParam2;
                    var riskFactor = (string.IsNullOrWhiteSpace(abc) ? null : JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(abc)) ?? new WorkPlanningRiskFactorDetails();
                    // Convert.ToInt32 gives 0 for a null name and throws FormatException for
                    // non-numeric text.
                    riskFactor.RiskFactor = Convert.ToInt32(item.AttributeName);
                    riskFactor.RiskFactorDescription = item.AttributeDescription;
                    riskFactor.MlaIdRiskFactor = item.AttributeId;
                    if (riskFactor != null && !string.IsNullOrWhiteSpace(riskFactor.RatIds))
                    {
                        riskFactor.RatIdsList = new List<string>();
                        // Split does no trimming: "3,7" gives ["3","7"], while "3, 7" gives ["3","
                        // 7"].
                        riskFactor.RatIdsList.AddRange(riskFactor.RatIds.Split(',').ToList());
                    }
                    _riskFactorsList.Add(riskFactor);
                }
            }
        }


        /// <summary>
        /// Replaces WorkOrders with a new collection and adds one row per entry, copying the
        /// response fields and wiring callbacks. OnItemUpdated marks the list for refresh,
        /// OnSelectedItemChange refreshes the commands, and CheckIfMappedRelatedJobsExist removes
        /// rows mapped as related jobs. A null or empty list leaves an empty collection.
        /// </summary>
        private void AddWorkOrders(List<WorkPlannedDetailResponse> selectedWO)
        {
            WorkOrders = new SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel>(NavigationContext);
            if (selectedWO != null && selectedWO.Any())
            {
                foreach (WorkPlannedDetailResponse item in selectedWO)
                {
                    // WorkOrderId and SourceId both take the response SourceId. ResponsiblePerson
                    // is "Forename, Surname", just the forename when the surname is blank, and
                    // null when PpwId is blank; forename F and surname S give "F, S".
                    var woViewModel = new WorkPlanningReviewDetailViewModel(NavigationContext, false)
                    {
                        PpwId = item.PpwId,
                        JobType = item.JobType,
                        IsJobCritical = item.IsJobCritical,
                        ComponentName = item.ComponentName,
                        TaskName = item.TaskName,
                        WorkOrderMaxRiskFactor = item.WorkOrderMaxRiskFactor,
                        WorkOrderMaxRiskFactorRatId = item.WorkOrderMaxRiskFactorRatId,
                        WorkOrderMaxRiskFactorDesc = item.WorkOrderMaxRiskFactorDesc,
                        DueDate = item.DueDate,
                        PlanDate = item.PlanDate,
                        WorkOrderResponsibleRankShortCode = item.WorkOrderResponsibleRankShortCode,
                        WorkOrderResponsibleRankId = item.WorkOrderResponsibleRankId,
                        WorkOrderResponsibleRankDescription = item.WorkOrderResponsibleRankDescription,
                        ComponentId = item.PtrId,
                        SystemAreaId = item.PgrId,
                        SourceId = item.SourceId,
                        SourceTypeId = item.SourceTypeId,
                        VesselId = _vesselId,
                        ScheduleTaskId = item.PstId,
                        WorkOrderId = item.SourceId,
                        Title = item.TaskName,
                        SafetyPrecautionsCount = Convert.ToInt32(item.SafetyPrecautionsCount),
                        WorkOrderIndicationTypeId = item.WorkOrderIndicationTypeId,
                        WorkerOrderStatusId = item.WorkOrderStatusId,
                        OnItemUpdated = RefreshWorkOrdersList,
                        OnSelectedItemChange = RaiseCommandChanges,
                        MlaIdRiskFactor = item.MlaIdRiskFactor,
                        WorkOrderJsaRequired = item.WorkOrderJsaRequired.GetValueOrDefault(),
                        WorkOrderJsaPermitRequired = item.WorkOrderJsaPermitRequired,
                        WorkOrderMappedJsaId = item.WorkOrderMappedJsaId,
                        PerformingAuthorityCrwId = item.PerformingAuthorityCrwId,
                        PerformingAuthorityCrwIdTp = item.PerformingAuthorityCrwIdTp,
                        PerformingAuthorityRnkId = item.PerformingAuthorityRnkId,
                        ResponsiblePerson = !string.IsNullOrWhiteSpace(item.PpwId) ? item.PerformingAuthorityForename + (!string.IsNullOrWhiteSpace(item.PerformingAuthoritySurname) ? ", " + item.PerformingAuthoritySurname : string.Empty) : null,
                        RiskFactorReason = item.RiskFactorReason,
                        WorkPlanningStatusId = item.StatusId,
                        CheckIfMappedRelatedJobsExist = RemoveJobIfMappedAsRelatedJob
                    };

                    // SetInitialDetails runs before RiskFactors is assigned, and
                    // SetRiskFactorsList runs after, since it needs that list. SetRiskFactorsList
                    // only runs when the row carries a max-risk rat id.
                    woViewModel.SetInitialDetails();
                    woViewModel.RiskFactors = _riskFactorsList;
                    if (!string.IsNullOrWhiteSpace(woViewModel.WorkOrderMaxRiskFactorRatId))
                    {
                        woViewModel.IsShowRiskFactor = true;
                        woViewModel.SetRiskFactorsList();
                    }
                    woViewModel.SetPerformingAuthorityForWorkOrder();
                    WorkOrders.Add(woViewModel);
                }
            }
        }


        /// <summary>
        /// Called by a row with the SourceIds of the jobs it mapped as related jobs. Each id
        /// removes the first row with that SourceId, so those jobs are not reviewed as separate
        /// rows.
        /// </summary>
        private void RemoveJobIfMappedAsRelatedJob(List<string> mappedRelatedJobs)
        {
            if (mappedRelatedJobs != null && mappedRelatedJobs.Any())
            {
                if (WorkOrders != null && WorkOrders.Any())
                {
                    foreach (var item in mappedRelatedJobs)
                    {
                        if(WorkOrders.Any(x => x.SourceId == item))
                        {
                            WorkOrders.Remove(WorkOrders.FirstOrDefault(x => x.SourceId == item));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one request holding a PpwId/PwoId pair per row. It copies the total and mapped
        /// related-job counts back to each row whose SourceId matches a response PwoId; rows
        /// without a match keep their values. Nothing is sent when there are no rows.
        /// </summary>
        private async Task GetCOWRelatedJobsForMappingCountAsync(CancellationToken token)
        {
            List<COWRelatedJobsDetailResponse> response = null;

            if (WorkOrders != null && WorkOrders.Any())
            {
                COWRelatedJobsDetailRequest request = new COWRelatedJobsDetailRequest { VesselId = _vesselId };
                request.MappingCountRequest = new List<COWRelatedJobsDetailRequest>();
                foreach (var item in WorkOrders)
                {
                    COWRelatedJobsDetailRequest mappingCountRequestEntity = new COWRelatedJobsDetailRequest
                    {
                        PpwId = item.PpwId,
                        PwoId = item.SourceId
                    };
                    request.MappingCountRequest.Add(mappingCountRequestEntity);
                }
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselPMSService.GetCOWRelatedJobsForMappingCount(request, token);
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
                    foreach (var item in WorkOrders)
                    {
                        if (response.Any(x => x.PwoId == item.SourceId))
                        {
                            item.TotalRelatedJobsCount = response.FirstOrDefault(x => x.PwoId == item.SourceId).TotalRelatedJobsCount;
                            item.MappedRelatedJobsCount = response.FirstOrDefault(x => x.PwoId == item.SourceId).MappedRelatedJobsCount;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Only sets the flag. The reload itself happens in the caller, when Close invokes
        /// OnWorkPlanningJobSaved.
        /// </summary>
        private void RefreshWorkOrdersList()
        {
            _isRefreshWorkOrders = true;
        }

        /// <summary>
        /// Enabled when exactly one row is flagged IsSelected.
        /// </summary>
        private bool CanAddHseSafetyPrecautions()
        {
            return WorkOrders != null && WorkOrders.Any() && WorkOrders.Count(x => x.IsSelected) == 1;
        }

        /// <summary>
        /// Opens the HSE assessment link screen for SelectedWorkOrder, using the risk-assessment
        /// source type and the WO safety-precaution source type. OnHseMapped is passed as the save
        /// callback.
        /// </summary>
        private void AddHseSafetyPrecautions()
        {
            if (WorkOrders != null && SelectedWorkOrder != null)
            {

                PMSNavigationParameter navigationParameters = new PMSNavigationParameter
                {
                    ScheduleTaskId = _selectedWorkOrder.ScheduleTaskId,
                    VesselId = _selectedWorkOrder.VesselId,
                    ComponentId = _selectedWorkOrder.ComponentId,
                    SystemAreaId = _selectedWorkOrder.SystemAreaId,
                    WorkOrderId = _selectedWorkOrder.SourceId,
                    SourceId = _selectedWorkOrder.SourceId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.Risk_Assessment),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WO),
                    SaveAction = OnHseMapped,
                    ParentId = ID
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navigationParameters);
            }
        }

        /// <summary>
        /// Runs when the HSE screen saves. It flags the list for refresh and recomputes the
        /// selected row's maximum risk without awaiting it.
        /// </summary>
        private void OnHseMapped()
        {
            RefreshWorkOrdersList();
            if (_selectedWorkOrder != null)
            {
                _ = UpdateHseRiskFactorAsync();
            }
        }

        /// <summary>
        /// Uses the current token instead of creating one, so it shares cancellation with whatever
        /// load is in progress. The row's max risk factor, rat id and description come from
        /// GetMaxRisk, and its colour is set only when both a rat id and a factor exist. Even with
        /// no response, the row is then shown with risk factors and its rules are re-applied.
        /// </summary>
        private async Task UpdateHseRiskFactorAsync()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();

            GetMaxRiskRequest request = new GetMaxRiskRequest
            {
                VesselId = _vesselId,
                SourceId = _selectedWorkOrder.SourceId,
                MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.Risk_Assessment)

            };

            MaxRiskResponse response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, token);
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
                _selectedWorkOrder.WorkOrderMaxRiskFactor = Convert.ToInt32(response.MaxRiskFactor);
                _selectedWorkOrder.WorkOrderMaxRiskFactorRatId = response.MaxRiskFactorRatId;
                _selectedWorkOrder.WorkOrderMaxRiskFactorDesc = response.MaxRiskFactorDesc;
                if (!string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkOrderMaxRiskFactorRatId) && _selectedWorkOrder.WorkOrderMaxRiskFactor.HasValue)
                {
                    _selectedWorkOrder.MaxRiskColor = _selectedWorkOrder.GetRiskColor(_selectedWorkOrder.WorkOrderMaxRiskFactor.Value);

                }

            }
            _selectedWorkOrder.IsShowRiskFactor = true;
            await _selectedWorkOrder.UpdateRiskFactorAsPerRulesAsync();
            _selectedWorkOrder.SetRiskFactorsList();
        }

        /// <summary>
        /// Messenger handler for the token registered in the constructor. Only a true payload while
        /// a row is selected triggers the flag and a recount.
        /// </summary>
        private void UpdateSafetyPrecautionCount(bool safetyPrecautionsSaved)
        {
            if (safetyPrecautionsSaved)
            {
                if (_selectedWorkOrder != null)
                {
                    RefreshWorkOrdersList();
                    _ = GetMappedSafetyPrecautionAsync();
                }
            }
        }

        /// <summary>
        /// Counts the safety precautions now mapped to the selected row's work order. An empty or
        /// cancelled response leaves the previous count unchanged.
        /// </summary>
        private async Task GetMappedSafetyPrecautionAsync()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();

            MappedSafetyPrecautionRequest request = new MappedSafetyPrecautionRequest
            {
                SourceId = _selectedWorkOrder.SourceId,
                MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WO)

            };

            List<MappedSafetyPrecautionResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetMappedSafetyPrecaution(request, token);
                }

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
                _selectedWorkOrder.SafetyPrecautionsCount = response.Count;
            }
        }

        /// <summary>
        /// Save is always enabled; Validate decides inside Save whether anything is posted.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Rows are validated again here because Validate's return value leaves out the per-row
        /// results. The save starts only when every row passes, and no rows are removed.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                if (_workOrders != null && _workOrders.Any())
                {
                    if (_workOrders.Any(x => x.Validate() == false) == false)
                    {
                        RemoveWOSaveReview(null);
                    }
                }
            }
        }

        /// <summary>
        /// Removes rows whose WorkOrderId is in the given list, then starts the save without
        /// awaiting it. With null, nothing is removed.
        /// </summary>
        private void RemoveWOSaveReview(List<string> workOrderIds)
        {
            if (workOrderIds != null && workOrderIds.Any())
            {
                if (WorkOrders != null && WorkOrders.Any())
                {
                    WorkOrders.RemoveRange(WorkOrders.Where(x => workOrderIds.Contains(x.WorkOrderId)));
                }
            }

            _ = SaveReviewWorkOrdersAsync();
        }

        /// <summary>
        /// Posts each row's Entity for the vessel under a new cancellation token, and on success
        /// shows a message and calls OnWorkPlanningJobSaved. Afterwards, dirty state is cleared and
        /// the dialog closes in every case: on success, on a false result, on cancellation, and
        /// when there were no rows.
        /// </summary>
        private async Task SaveReviewWorkOrdersAsync()
        {
            if (_workOrders != null && _workOrders.Any())
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                var request = new SaveWorkPlanningReviewDetailRequest
                {
                    VesselId = _vesselId,
                    ReviewDetails = _workOrders.Select(x => x.Entity).ToList()
                };

                UpdateResponse<bool> result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SSWorkPlanningAPI.SaveWorkPlanningReviewDetail(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    if (result.Result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Work order details saved successfully.");

                        if(OnWorkPlanningJobSaved != null)
                            OnWorkPlanningJobSaved(true);
                    }
                }
            }
            ClearIsDirty();
            CloseAfterSave();
        }

        /// <summary>
        /// Viewing needs exactly one row flagged IsSelected.
        /// </summary>
        private bool CanNavigateViewWorkOrder()
        {
            return WorkOrders != null && WorkOrders.Any() && WorkOrders.Count(x => x.IsSelected) == 1;
        }

        private void NavigateViewWorkOrder()
        {
            _ = NavigateViewWorkOrderAsync(true);
        }

        /// <summary>
        /// Picks the viewer from the single selected row, in this order. A schedule task id opens
        /// the planned work order. Otherwise, a defect-type row with a work order id opens the
        /// defect editor. Otherwise, a completed status opens the unplanned work order view with
        /// AddSWO false and ViewSWO true. A row matching none of these opens nothing.
        /// </summary>
        private async Task NavigateViewWorkOrderAsync(bool checkCbmExternalReport)
        {
            string workOrderId = null;
            string scheduleTaskId = null;
            string componentId = null;
            string systemAreaId = null;
            string parentPtrId = null;
            string dwoId = null;
            string workOrderIndicationTypeId = null;
            string workerOrderStatusId = null;
            string workPlanningStatusId = null;

            WorkPlanningReviewDetailViewModel selectedWorkOrder = null;
            // Re-checked here because the selection may have changed; with more than one row
            // selected every id stays null.
            if (WorkOrders != null && WorkOrders.Any() && WorkOrders.Count(x => x.IsSelected) == 1)
                selectedWorkOrder = WorkOrders.Where(x => x.IsSelected == true).FirstOrDefault();

            if (selectedWorkOrder != null)
            {
                workOrderId = selectedWorkOrder.SourceId;
                scheduleTaskId = selectedWorkOrder.ScheduleTaskId;
                componentId = selectedWorkOrder.ComponentId;
                systemAreaId = selectedWorkOrder.SystemAreaId;
                // dwoId takes WorkOrderId, which AddWorkOrders filled from the same SourceId as
                // workOrderId.
                dwoId = selectedWorkOrder.WorkOrderId;
                workOrderIndicationTypeId = selectedWorkOrder.WorkOrderIndicationTypeId;
                workerOrderStatusId = selectedWorkOrder.WorkerOrderStatusId;
                workPlanningStatusId = selectedWorkOrder.WorkPlanningStatusId;

            }

            if (!string.IsNullOrWhiteSpace(scheduleTaskId))
            {
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter
                {
                    WorkOrderId = workOrderId,
                    ScheduleTaskId = scheduleTaskId,
                    ComponentId = componentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    },
                    WorkPlanningStatusId = workPlanningStatusId
                };


                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameters);
            }
            else if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(workOrderIndicationTypeId) && workOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
            {
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext,
                        ID,
                        systemAreaId,
                        componentId,
                        _vesselId,
                        null,
                        dwoId,
                        VMService.ModuleService.GlobalSettings.DefectFormName,
                        parentPtrId);
            }
            else if (!string.IsNullOrWhiteSpace(workerOrderStatusId) && workerOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed))
            {

                var parameter = new Dictionary<string, object>
                    {
                                {"VesselId", _vesselId},
                                {"ComponentId", componentId},
                                {"ParentId", ID},
                                {"CategoryId", systemAreaId},
                                {"AddSWO", false},
                                {"ViewSWO", true},
                                {"WorkOrderId", workOrderId},
                                {"ComponentListKey", null},
                                {"IsFromBreakInPassage", false},
                                {"WorkPlanningStatusId",workPlanningStatusId }
                    };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameter);
            }
        }


        /// <summary>
        /// Enabled when at least one row is selected.
        /// </summary>
        private bool CanRemoveFromReview()
        {
            return WorkOrders != null && WorkOrders.Any(x => x.IsSelected == true);
        }

        /// <summary>
        /// Removes all selected rows from this review only; nothing is saved. Removing the last row
        /// clears dirty state and closes the dialog.
        /// </summary>
        private void RemoveFromReview()
        {
            if (WorkOrders != null && WorkOrders.Any(x => x.IsSelected == true))
            {
                WorkOrders.RemoveRange(WorkOrders.Where(x => x.IsSelected == true));
            }

            RaiseCommandChanges();

            if (WorkOrders != null && !WorkOrders.Any())
            {
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Enabled only when exactly one row is selected and that row has a plan date to copy.
        /// </summary>
        private bool CanCopyPlanDate()
        {
            return WorkOrders != null && WorkOrders.Any() && (WorkOrders.Count(x => x.IsSelected) == 1) && ((WorkOrders.Where(x => x.IsSelected == true)).Any(x => x.PlanDate != null));
        }

        /// <summary>
        /// Copies the selected row's plan date to every row, the source row included. The
        /// CanExecute test is repeated, so a direct call without a valid selection does nothing.
        /// </summary>
        private void CopyPlanDate()
        {
            if (CanCopyPlanDate())
            {
                WorkPlanningReviewDetailViewModel selectedWorkOrder = (WorkOrders.Where(x => x.IsSelected == true)).FirstOrDefault();
                WorkOrders.ForEach(x =>
                {
                    x.PlanDate = selectedWorkOrder.PlanDate;
                });
            }
        }

        private bool CanCopyPerformingAuthority()
        {
            return WorkOrders != null && WorkOrders.Any() && WorkOrders.Count(x => x.IsSelected) == 1 && WorkOrders.Where(x => x.IsSelected == true).Any(x => !string.IsNullOrWhiteSpace(x.ResponsiblePerson));
        }

        /// <summary>
        /// Copies the selected row's PerformingAuthorityCrwId, ResponsiblePerson,
        /// PerformingAuthorityRnkId and PerformingAuthorityCrwIdTp to every row. Each row then
        /// applies the new crew id through SetNewCrewId.
        /// </summary>
        private void CopyPerformingAuthority()
        {
            if (CanCopyPerformingAuthority())
            {
                WorkPlanningReviewDetailViewModel selectedWorkOrder = WorkOrders.Where(x => x.IsSelected == true).FirstOrDefault();
                WorkOrders.ForEach(x =>
                {
                    x.PerformingAuthorityCrwId = selectedWorkOrder.PerformingAuthorityCrwId;
                    x.ResponsiblePerson = selectedWorkOrder.ResponsiblePerson;
                    x.PerformingAuthorityRnkId = selectedWorkOrder.PerformingAuthorityRnkId;
                    x.PerformingAuthorityCrwIdTp = selectedWorkOrder.PerformingAuthorityCrwIdTp;
                    x.SetNewCrewId();
                });
            }
        }

        /// <summary>
        /// Unregisters the messenger handler with the same token used in the constructor. It then
        /// cleans up each row, the collection, the header and the selected row, and drops the
        /// caller callback and the command instances.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);

            if (_workOrders != null)
            {
                _workOrders.ForEach(x => x.Cleanup());
                _workOrders.Cleanup();
                _workOrders = null;
            }
            if (_selectedWO != null)
            {
                _selectedWO = null;
            }

            if (_riskFactorsList != null)
            {
                _riskFactorsList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }

            OnWorkPlanningJobSaved = null;

            if (_addHseSafetyPrecautionsCommand != null)
                _addHseSafetyPrecautionsCommand = null;

            if (_saveCommand != null)
                _saveCommand = null;

            if (_viewWorkOrderCommand != null)
                _viewWorkOrderCommand = null;

            if (_removeFromReviewCommand != null)
                _removeFromReviewCommand = null;

            if (_copyPerformingAuthorityCommand != null)
                _copyPerformingAuthorityCommand = null;

            if (_copyPlanDateCommand != null)
                _copyPlanDateCommand = null;

            base.Cleanup();
        }

    }
}
