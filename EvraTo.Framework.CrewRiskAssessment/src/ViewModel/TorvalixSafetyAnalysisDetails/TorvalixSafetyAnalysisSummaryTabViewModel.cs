/*
 * Loads one job for a summary tab and turns it into bindable state: the crew, hazards grouped by
 * work activity, a total hazard count and approved attachments. Refresh takes a fresh cancellation
 * token and fetches risk types and answer types together. It then fetches the job, which builds
 * the crew list, the work activity list, the hazard count and finally the attachments, in that
 * order. Each hazard view model built here is wired to two handlers that read the shared
 * _allRiskTypes and CrewList. Cleanup tears down every collection and resets the fields.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// The generic argument is the tab's parameter type; Refresh reads its Entity.JobId, and vessel
    /// navigation reads Parameter.VesselId.
    /// </summary>
    public class TorvalixSafetyAnalysisSummaryTabViewModel : TabItemViewModel<TorvalixJobDetailResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Searched by RAT_ID when a hazard asks for a risk type. It is replaced only when the
        /// service returns at least one item, so an empty or cancelled fetch keeps the earlier
        /// value, which may be null.
        /// </summary>
        private List<RiskTypeDetailViewModel> _allRiskTypes;
        /// <summary>
        /// Null while a fetch runs, after a cancelled fetch and after Cleanup; readers substitute
        /// an empty list.
        /// </summary>
        private List<GenericHazardAnswerType> _answerTypes;
        private bool isExpanded;
        /// <summary>
        /// Refresh resets this to an empty collection. The job load replaces it only when the job
        /// has crew.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _crewList;
        private TorvalixJobDetailViewModel _torvalixJobDetails;
        /// <summary>
        /// Holds one entry per risk assessment that has active hazards, in assessment order, plus
        /// an "Additional Job Hazards" entry last when the job has additional hazards.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _workActivityList;
        private AttachmentEditableCollectionViewModel _attachmentList;
        private RelayCommand _navigateToVesselCommand;
        #endregion

        #region Properties
        public List<GenericHazardAnswerType> AnswerTypes
        {
            get { return _answerTypes; }
            set { Set(() => AnswerTypes, ref _answerTypes, value); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                Set(() => IsExpanded, ref isExpanded, value);
            }
        }

        public SpecialisedObservableCollection<TorvalixCrewDetailViewModel> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public TorvalixJobDetailViewModel TorvalixJobDetail
        {
            get { return _torvalixJobDetails; }
            set { Set(() => TorvalixJobDetail, ref _torvalixJobDetails, value); }
        }

        public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set { Set(() => WorkActivityList, ref _workActivityList, value); }
        }

        public AttachmentEditableCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set { Set(() => AttachmentList, ref _attachmentList, value); }
        }
        /// <summary>
        /// Built on first read and cached. Cleanup nulls the field, so a later read builds a new
        /// command.
        /// </summary>
        public RelayCommand NavigateToVesselCommand
        {
            get
            {
                return _navigateToVesselCommand ?? (_navigateToVesselCommand =
                    new RelayCommand(NavigateToVesselDetails, CanNavigateToVesselDetails));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor used at design time; it passes a design navigation context and
        /// the same "SUMMARY" string that the runtime constructor passes.
        /// </summary>
        public TorvalixSafetyAnalysisSummaryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", false)
        {
            if (IsInDesignMode)
            {

            }
        }

        public TorvalixSafetyAnalysisSummaryTabViewModel(
            INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "SUMMARY", true, false)
        {
        }

        #endregion
        #region Methods
        private bool CanNavigateToVesselDetails()
        {
            return true;
        }

        /// <summary>
        /// Does nothing when Parameter is null or its VesselId is blank or whitespace.
        /// </summary>
        private void NavigateToVesselDetails()
        {
            if (CanNavigateToVesselDetails())
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselId))
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigateItem(Parameter.VesselId, false, false);
                }
            }
        }

        /// <summary>
        /// Returns the first risk type whose RAT_ID equals ratId, or null when the list is not
        /// loaded or nothing matches; for ids "A", "B", "A", a request for "A" returns the first
        /// entry.
        /// </summary>
        private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
        {
            return _allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_ID == ratId) ? _allRiskTypes.First(x => x.RAT_ID == ratId) : null;
        }

        /// <summary>
        /// Rebuilds WorkActivityList from scratch. TorvalixJobDetail is dereferenced without a null
        /// check, so this must run after the job view model has been assigned.
        /// </summary>
        private void SetTORVALIXWorkOrderList()
        {
            WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
            if (TorvalixJobDetail.Entity != null && TorvalixJobDetail.Entity.RiskAssessments != null &&
                TorvalixJobDetail.Entity.RiskAssessments.Any())
            {

                foreach (var assessment in TorvalixJobDetail.Entity.RiskAssessments)
                {
                    // An assessment with no work activity or no active hazards is skipped and
                    // produces no entry.
                    var riskAssessment = new TorvalixRiskAssessmentDetailViewModel(assessment, NavigationContext);

                    if (riskAssessment.WorkActivity != null && riskAssessment.WorkActivity.ActiveHazards != null &&
                        riskAssessment.WorkActivity.ActiveHazards.Any())
                    {
                        foreach (var hazard in riskAssessment.WorkActivity.ActiveHazards)
                        {
                            // Each hazard only offers the answer types whose RhtType matches its
                            // own answer type. If the AnswerTypes fetch was cancelled it stays
                            // null and no answer types are offered.
                            var selectedAnswerType = hazard.Entity.GetHazardAnswerType(AnswerTypes);

                            hazard.AnswerTypes =
                                (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAnswerType).ToList();
                            // Lets the hazard look up a risk type from this tab and open the
                            // answer details dialog through this tab.
                            hazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                            hazard.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;

                            // Called last, once the filtered answer types and both handlers are
                            // attached.
                            hazard.InitSelectedValues();
                        }

                        // The work activity itself, not the assessment wrapper, becomes the list
                        // entry.
                        WorkActivityList.Add(riskAssessment.WorkActivity);
                        IsExpanded = false;
                    }
                }
            }

            // All additional hazards go under a single synthetic work activity that is built from
            // the navigation context alone.
            if (TorvalixJobDetail.Entity != null && TorvalixJobDetail.Entity.AdditionalHazardList != null &&
                TorvalixJobDetail.Entity.AdditionalHazardList.Any())
            {
                var riskAssessmentAdditional = new TorvalixHazardDetailViewModel(NavigationContext);
                var collection = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();

                foreach (var hazard in TorvalixJobDetail.Entity.AdditionalHazardList)
                {
                    // Each additional hazard gets the same label as its ParentId, matching the
                    // RiskArea set on the group below.
                    var additionalHazard = new TorvalixHazardDetailViewModel(hazard, NavigationContext)
                    {
                        ParentId = "Additional Job Hazards",
                    };
                    // Answer types are filtered the same way as for assessment hazards: only the
                    // types whose RhtType matches this hazard's own answer type are offered.
                    var selectedAdditionalHazardAnswerType = additionalHazard.Entity.GetHazardAnswerType(AnswerTypes);

                    additionalHazard.AnswerTypes =
                        (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAdditionalHazardAnswerType).ToList();

                    additionalHazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                    additionalHazard.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;

                    additionalHazard.InitSelectedValues();

                    collection.Add(additionalHazard);
                }

                if (riskAssessmentAdditional.ActiveHazards == null)
                {
                    riskAssessmentAdditional.ActiveHazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
                }

                // The collection built above replaces whatever ActiveHazards held.
                riskAssessmentAdditional.ActiveHazards = collection;
                // Recomputes the group's average count and maximum risk from the hazards just
                // assigned, so this must follow the assignment.
                riskAssessmentAdditional.UpdateAvgCountAndMaxRiskByActiveHazards();
                riskAssessmentAdditional.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(riskAssessmentAdditional);
            }
        }

        /// <summary>
        /// Sums ActiveHazards.ItemsCount over every work activity into
        /// TorvalixJobDetail.HazardCount; activities with 3 and 2 hazards plus one with null
        /// ActiveHazards give 5. When WorkActivityList is null the count is left unchanged.
        /// </summary>
        public void SetHazardCount()
        {
            if (WorkActivityList != null)
            {
                TorvalixJobDetail.HazardCount = 0;
                foreach (var item in WorkActivityList)
                {
                    if (item.ActiveHazards != null)
                        TorvalixJobDetail.HazardCount += item.ActiveHazards.ItemsCount;
                }
            }
        }

        /// <summary>
        /// Clears AnswerTypes first, so a cancelled fetch leaves it null rather than stale. The
        /// busy count is released in finally; cancellation is swallowed, and other exceptions
        /// propagate after the release.
        /// </summary>
        private async Task FetchAnswerTypesAsync(CancellationToken token)
        {
            AnswerTypes = null;

            AddIsBusy();
            try
            {
                AnswerTypes =
                    await VMService.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cancellation is swallowed and leaves response null. Only a non-empty response replaces
        /// the risk type list, with each item wrapped in a view model.
        /// </summary>
        private async Task FetchRiskTypesAsync(CancellationToken token)
        {
            List<RiskTypeDetail> response = null;

            AddIsBusy();
            try
            {
                response =
                    await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXRiskTypeDetails(token);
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
                _allRiskTypes = response.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// If the fetch is cancelled or returns null, no tab state changes. Otherwise the job view
        /// model is set first, because the work activity list and the hazard count both dereference
        /// it.
        /// </summary>
        private async Task SetTORVALIXJobDetailAsync(string jobId, CancellationToken token)
        {
            TorvalixJobDetail data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXJobDetailById(jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                TorvalixJobDetail = new TorvalixJobDetailViewModel(data, NavigationContext);

                // Without crew, CrewList keeps the empty collection that Refresh created.
                if (data.CrewList != null && data.CrewList.Any())
                {
                    CrewList = new SpecialisedObservableCollection<TorvalixCrewDetailViewModel>(NavigationContext,
                            data.CrewList.Select(x => new TorvalixCrewDetailViewModel(x, NavigationContext)));
                }
                SetTORVALIXWorkOrderList();

                // Must follow SetTORVALIXWorkOrderList, because it sums the list that call just
                // built.
                SetHazardCount();

                // Attachments exist only for jobs that have an extension id. Without one,
                // AttachmentList stays empty.
                AttachmentList = new AttachmentEditableCollectionViewModel(NavigationContext);
                if (!string.IsNullOrWhiteSpace(data.JobExtensionId))
                {
                    await SetTORVALIXDocumentAsync(data.JobExtensionId, token);                    
                }
            }
        }

        /// <summary>
        /// Searches cloud documents by this extension id in the TORVALIX category. Only documents
        /// whose upload status is Approved or Updated are kept, and each is wrapped with a
        /// parameter that carries the extension id.
        /// </summary>
        private async Task SetTORVALIXDocumentAsync(string torvalixExtensionId, CancellationToken token)
        {
            AddIsBusy();
            List<CloudDocumentSearchResponse> documents = null;
            try
            {
                documents =
                 await VMService.DataService.DocumentService.CloudDocumentSearch(null,
                     new List<string> { torvalixExtensionId },
                     new List<DocumentCategory>
                     {
                            DocumentCategory.TORVALIX
                     }, token);

                // A null result leaves the empty AttachmentList that the caller created.
                if (documents != null)
                {
                    // A fresh instance replaces the one the caller created before the filtered
                    // documents are added.
                    AttachmentList = new AttachmentEditableCollectionViewModel(NavigationContext);
                    AttachmentList.AddRange(
                        documents.Where(x => x.CloudUploadStatus == CloudUploadStatus.Approved ||
                            x.CloudUploadStatus == CloudUploadStatus.Updated)
                            .Select(x => new AttachmentWrapper(
                            NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext),
                            new EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TORVALIXAttachmentParameter
                            {
                                TorvalixExtensionId = torvalixExtensionId
                            }))
                            .ToList());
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

        /// <summary>
        /// Opens the answer details dialog with IsInEditMode false, passing the hazard, the risk
        /// types and the crew through the shared parameter slots.
        /// </summary>
        private void OnViewAnswerDetailsRequested(TorvalixHazardDetailViewModel selectedHazard)
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditCrewAnswerDetailsDialogViewModel(NavigationContext,
                new EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter
                {
                    SharedObject = selectedHazard,
                    SharedObjectTarget = _allRiskTypes,
                    SharedObject2 = CrewList,
                    IsInEditMode = false
                });
        }
        #endregion
        #region Interface implementation methods

        /// <summary>
        /// Releases the previous token and takes a fresh one before any fetch, and all the fetches
        /// in this load share it. When the parameter has no entity or a blank JobId, nothing is
        /// loaded and the current state is kept.
        /// </summary>
        public override async void Refresh(TorvalixJobDetailResponseViewModel parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            if (parameter != null && parameter.Entity != null && !string.IsNullOrWhiteSpace(parameter.Entity.JobId))
            {
                CrewList = new SpecialisedObservableCollection<TorvalixCrewDetailViewModel>(NavigationContext);

                // Risk types and answer types load in parallel, and the job is only loaded after
                // both finish. SetTORVALIXWorkOrderList reads AnswerTypes and the hazard handlers read
                // _allRiskTypes, so loading the job first would build hazards with no answer types
                // to filter.
                await Task.WhenAll(FetchRiskTypesAsync(token), FetchAnswerTypesAsync(token));

                await SetTORVALIXJobDetailAsync(parameter.Entity.JobId, token);
            }

        }

        /// <summary>
        /// Each owned collection is cleaned up before its reference is nulled, and base.Cleanup
        /// runs last, after all fields are reset.
        /// </summary>
        public override void Cleanup()
        {
            _navigateToVesselCommand = null;

            if (CrewList != null)
            {
                CrewList.Cleanup();
                CrewList = null;
            }

            if (TorvalixJobDetail != null)
            {
                TorvalixJobDetail.Cleanup();
                TorvalixJobDetail = null;
            }

            if (WorkActivityList != null)
            {
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }

            // The risk type list is a plain list, so it is emptied rather than cleaned up.
            if (_allRiskTypes != null)
            {
                _allRiskTypes.Clear();
                _allRiskTypes = null;
            }

            if (AttachmentList != null)
            {
                AttachmentList.Cleanup();
                AttachmentList = null;
            }
            AnswerTypes = null;
            base.Cleanup();
        }

        
        #endregion
    }
}
