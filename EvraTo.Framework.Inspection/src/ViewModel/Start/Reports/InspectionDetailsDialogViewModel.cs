/*
 * Drives a dialog that shows one inspection rating report for a vessel, along with older reports
 * of the same section or area that the user can switch between. RefreshAsync copies the navigation
 * dictionary into private id fields. It then loads present details, headers and historical reports
 * in parallel under one cancellation token, and only after that builds and refreshes the question
 * and finding collections. Picking another historical report copies its ids into those shared
 * fields, pushes them into both collections and reloads the ratings. A bool message registered
 * under this view model's ID clears dirty flags and reloads on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    /// <summary>
    /// Busy state is counted: each loader calls AddIsBusy before its request and RemoveIsBusy after
    /// it. Collection refreshes add one count that the collection's OnRefreshComplete removes.
    /// </summary>
    public class InspectionDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Local members

        private string _sectionId;
        private string _areaId;
        /// <summary>
        /// Used only to build the historical request; a null or empty list means no historical
        /// query is made.
        /// </summary>
        private List<string> _inspectionIds;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Starts as the navigation "ReportId" and is replaced by the selected report's VisId in
        /// ResetIds. Every rating, question, finding and photograph request keys on it.
        /// </summary>
        private string _reportRatingId;
        /// <summary>
        /// Starts as the navigation "InspectionId" and is replaced by the selected report's VstId.
        /// SetCurrentReport compares against it to decide which entry is labelled "Current Report".
        /// </summary>
        private string _inspectionId;
        /// <summary>
        /// Set only when a present-detail result arrives; if no result arrives, it keeps its
        /// earlier value. It is passed on to the edit-ratings navigation.
        /// </summary>
        private string _templateId;
        /// <summary>
        /// Chooses between section and area ids: a component rating sends _sectionId as the section
        /// and _areaId as PtrId, otherwise _areaId is the section.
        /// </summary>
        private bool _isComponentRating;
        #endregion

        #region Properties

        private List<HistoricalInspectionReportResponseViewModel> _historicalRatingReports;
        public List<HistoricalInspectionReportResponseViewModel> HistoricalRatingReports
        {
            get => _historicalRatingReports;
            set
            {
                Set(() => HistoricalRatingReports, ref _historicalRatingReports, value);
            }
        }

        private HistoricalInspectionReportResponseViewModel _selectedReportDetail;
        public HistoricalInspectionReportResponseViewModel SelectedReportDetail
        {
            get => _selectedReportDetail;
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // report again does not reset ids or reload.
                if (Set(() => SelectedReportDetail, ref _selectedReportDetail, value))
                {
                    OnSelectedReportDetailChanged();
                }
            }
        }
        private List<SectionHierarchyResponseViewModel> _sectionHierarchy;
        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get => _sectionHierarchy;
            set
            {
                Set(() => SectionHierarchy, ref _sectionHierarchy, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private InspectionRatingHeaderDetailViewModel _ratingHeaderDetails;
        public InspectionRatingHeaderDetailViewModel RatingHeaderDetails
        {
            get => _ratingHeaderDetails;
            set
            {
                Set(() => RatingHeaderDetails, ref _ratingHeaderDetails, value);
            }
        }

        private RatingQuestionCollectionViewModel _questionsList;
        public RatingQuestionCollectionViewModel QuestionsList
        {
            get => _questionsList;
            set
            {
                Set(() => QuestionsList, ref _questionsList, value);
            }
        }

        private RatingFindingCollectionViewModel _findingsList;
        public RatingFindingCollectionViewModel FindingsList
        {
            get => _findingsList;
            set
            {
                Set(() => FindingsList, ref _findingsList, value);
            }
        }

        private InspectionRatingPresentDetailViewModel _presentDetails;
        public InspectionRatingPresentDetailViewModel PresentDetails
        {
            get => _presentDetails;
            set
            {
                Set(() => PresentDetails, ref _presentDetails, value);
            }
        }

        private bool _showPerformanceIndex;
        /// <summary>
        /// Read-only for bindings; RefreshAsync computes the backing field and raises the change
        /// itself.
        /// </summary>
        public bool ShowPerformanceIndex => _showPerformanceIndex;


        #endregion

        #region Commands

        private RelayCommand _navigateViewPhotographCommand;
        /// <summary>
        /// Created lazily on first access and reused afterwards; Cleanup drops the instance.
        /// </summary>
        public RelayCommand NavigateViewPhotographCommand =>
            _navigateViewPhotographCommand ?? (_navigateViewPhotographCommand = new RelayCommand(NavigateViewPhotograph, CanNavigateViewPhotograph));


        private RelayCommand _navigateEditRatingsCommand;
        public RelayCommand NavigateEditRatingsCommand =>
            _navigateEditRatingsCommand ?? (_navigateEditRatingsCommand = new RelayCommand(NavigateEditRatings, CanNavigateEditRatings));


        #endregion

        #region Constructors

        public InspectionDetailsDialogViewModel()
            : base("Inspection Details", "Inspection details dialog.")
        {
            // The token is this view model's ID, which is also passed as "ParentId" to the
            // edit-ratings view, so only bool messages sent with that ID reach
            // RefreshCurrentRating.
            Messenger.Default.Register<bool>(this, ID, RefreshCurrentRating);
        }

        #endregion

        #region Command Methods

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Earlier loads used the token being released. Each loader catches
            // OperationCanceledException and falls back to an empty view model.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The three loads run concurrently and share the one token; the code below runs only
            // after all of them finish.
            await Task.WhenAll(GetRatingsPresentDetails(token),
                                                        GetHeaders(token),
                                                        GetHistoricalRatingReports(token));

            if (RatingHeaderDetails != null && PresentDetails != null)
            {
                // Example: with CouldNotInspect true, the index stays hidden even when the header
                // says it is applicable; it shows only when inspected and applicable.
                _showPerformanceIndex = !PresentDetails.CouldNotInspect && RatingHeaderDetails.IsPerformanceIndexApplicable;
                RaisePropertyChanged(() => ShowPerformanceIndex);
            }
            // The collections are created only after the headers have loaded, so the findings list
            // can take PgrId from RatingHeaderDetails and the vessel name from VesselHeaderDetail.
            InitialiseQuestionsList();
            InitialiseFindingsList();
            RefreshDetails();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing fields rather than the properties, because reading the properties
            // would create the commands through their lazy getters.
            if (_navigateViewPhotographCommand != null)
            {
                NavigateViewPhotographCommand.RaiseCanExecuteChanged();
            }

            if (_navigateEditRatingsCommand != null)
            {
                _navigateEditRatingsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private bool CanNavigateEditRatings()
        {
            // Editing is allowed only for the entry SetCurrentReport labelled "Current Report",
            // i.e. the one whose VstId equals _inspectionId.
            return SelectedReportDetail != null && SelectedReportDetail.ReportDescription == "Current Report";
        }

        private void NavigateEditRatings()
        {
            VMService.ModuleNavigationService.Inspection.NavigateEditRatings(NavigationContext, GetEditRatingsParameters());
        }

        /// <summary>
        /// Keys must match what the edit-ratings view expects; "ParentId" carries this view model's
        /// ID so the reply message can be routed back here.
        /// </summary>
        private Dictionary<string, object> GetEditRatingsParameters()
        {
            return new Dictionary<string, object>()
            {
                {"VesselId" , _vesselId},
                {"ParentId" , ID },
                {"ReportId", _reportRatingId },
                {"InspectionId", _inspectionId },
                {"SectionId", _sectionId },
                {"AreaId", _areaId},
                {"TemplateId", _templateId},
                {"IsComponentRating", _isComponentRating }
            };
        }

        private void RefreshQuestionsList()
        {
            if (_questionsList != null)
            {
                // Adds one busy count, which the collection removes via the OnRefreshComplete
                // callback assigned in InitialiseQuestionsList.
                AddIsBusy();
                _questionsList.Refresh();
            }
        }

        private void RefreshFindingsList()
        {
            if (_findingsList != null)
            {
                AddIsBusy();
                _findingsList.Refresh();
            }
        }

        private bool CanNavigateViewPhotograph()
        {
            return true;
        }

        private void NavigateViewPhotograph()
        {
            VMService.ModuleNavigationService.Inspection.NavigateImageViewer(NavigationContext, GetPhotographParameters());
        }

        private InspectionNavigationParameter GetPhotographParameters()
        {
            // SectionId follows the same component-versus-area rule as
            // GetHistoricalRatingsRequest.
            return new InspectionNavigationParameter
            {
                ParentId = ID,
                VesselId = _vesselId,
                RatingId = _reportRatingId,
                SectionId = _isComponentRating ? _sectionId : _areaId,
                Title = "View Photographs",
                InspectionId = _inspectionId
            };
        }

        private AttachmentParameters GetAttachmentParameters()
        {
            // Builds attachment settings for the current rating and vessel, using one security id
            // for the add, edit, delete and view actions.
            return new AttachmentParameters
            {
                DocumentSubModule = SubModule.Inspection,
                Category = DocumentCategory.InspectionRatingAttachments,
                IsFinalSave = true,
                AddAttachmentSecurityId = "211CB626-8D18-4702-8E2F-0A5986392398",
                EditAttachmentSecurityId = "211CB626-8D18-4702-8E2F-0A5986392398",
                DeleteAttachmentSecurityId = "211CB626-8D18-4702-8E2F-0A5986392398",
                ViewAttachmentSecurityId = "211CB626-8D18-4702-8E2F-0A5986392398",
                ModuleName = "Inspection",
                IsInlineEditing = false,
                ShowApplicableToOffice = true,
                SourceId = _reportRatingId,
                VesselId = _vesselId
            };
        }

        private void OnSelectedReportDetailChanged()
        {
            // Commands are re-evaluated first so edit availability follows the new selection.
            // ResetIds runs before RefreshRatings so the reload uses the new report's ids.
            RaiseCommandChanges();
            ResetIds();
            RefreshRatings();
        }

        /// <summary>
        /// Reloads present and header details in parallel, then hands the new PgrId to the findings
        /// list before refreshing both collections.
        /// </summary>
        private async Task RefreshRatings()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetRatingsPresentDetails(token), GetRatingHeaderDetails(token));
            // The findings list is null until RefreshAsync has initialised it, so a selection made
            // earlier only reloads the detail view models.
            if (_findingsList != null && RatingHeaderDetails != null)
            {
                _findingsList.SetDetail(RatingHeaderDetails.PgrId);
            }
            RefreshFindingsList();
            RefreshQuestionsList();
        }

        private void ResetIds()
        {
            // With no selection the ids stay unchanged, but they are still pushed into the
            // collections below.
            if (_selectedReportDetail != null)
            {
                _inspectionId = _selectedReportDetail.VstId;
                _reportRatingId = _selectedReportDetail.VisId;
            }

            if (_findingsList != null)
            {
                _findingsList.ResetIds(_inspectionId, _reportRatingId);
            }

            if (_questionsList != null)
            {
                _questionsList.ResetIds(_reportRatingId);
            }
        }

        private void InitialiseFindingsList()
        {
            // The collection is built once with the ids current at that moment; later id changes
            // reach it through ResetIds, and later calls only update its detail.
            if (_findingsList == null)
            {
                var navigationParameters = new InspectionNavigationParameter()
                {
                    VesselId = _vesselId,
                    InspectionId = _inspectionId,
                    RatingId = _reportRatingId
                };

                FindingsList = new RatingFindingCollectionViewModel(NavigationContext, navigationParameters)
                {
                    OnRefreshComplete = RemoveIsBusy,
                    VesselName = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null
                };
            }

            if (RatingHeaderDetails != null)
            {
                FindingsList.SetDetail(RatingHeaderDetails.PgrId);
            }
        }

        private async Task GetRatingsPresentDetails(CancellationToken token)
        {
            // A missing request, a cancellation or a null response all end in an empty
            // InspectionRatingPresentDetailViewModel, so PresentDetails is never left null after
            // this runs.
            AddIsBusy();
            InspectionRatingPresentDetail result = null;
            var request = GetRequest();

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetRatingPresentDetails(request, token);
                }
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
                PresentDetails = new InspectionRatingPresentDetailViewModel(result, NavigationContext);
                _templateId = result.TemplateId;
            }
            else
            {
                PresentDetails = new InspectionRatingPresentDetailViewModel(NavigationContext);
            }
            // Commands are re-evaluated because PresentDetails has just been replaced.
            RaiseCommandChanges();
        }

        private InspectionRatingPresentRequest GetRequest()
        {
            // Both the rating id and the vessel id are required; an empty or whitespace-only value
            // counts as missing and yields no request.
            if (!string.IsNullOrWhiteSpace(_reportRatingId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new InspectionRatingPresentRequest
                {
                    RatingId = _reportRatingId,
                    VesselId = _vesselId
                };
            }
            return null;
        }

        private void InitialiseQuestionsList()
        {
            if (_questionsList == null)
            {
                // Built with the vessel and rating ids current at creation; ResetIds updates the
                // rating id on later report changes.
                QuestionsList = new RatingQuestionCollectionViewModel(NavigationContext, _vesselId, _reportRatingId)
                {
                    OnRefreshComplete = RemoveIsBusy
                };
            }
        }

        private async Task GetRatingHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            InspectionRatingHeaderDetail ratingHeaderDetail = null;
            // Like the present-detail loader, a missing request, a cancellation or a null response
            // leaves an empty header view model rather than null.
            var request = GetHeaderRequest();

            try
            {
                if (request != null)
                {
                    ratingHeaderDetail = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetRatingHeaderDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (ratingHeaderDetail != null)
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(ratingHeaderDetail, NavigationContext);
            }
            else
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(NavigationContext);
            }
        }

        private InspectionRatingHeaderRequest GetHeaderRequest()
        {
            // Only the rating id is required here; the vessel id is sent even when empty.
            if (!string.IsNullOrWhiteSpace(_reportRatingId))
            {
                return new InspectionRatingHeaderRequest()
                {
                    VesselId = _vesselId,
                    RatingId = _reportRatingId
                };
            }
            return null;
        }


        private void RefreshDetails()
        {
            RefreshQuestionsList();
            RefreshFindingsList();
        }

        private async Task GetSectionHierarchy(CancellationToken token)
        {
            AddIsBusy();
            List<SectionHierarchyResponse> response = null;

            try
            {
                // Without a rating id no call is made and the hierarchy becomes an empty list.
                if (!string.IsNullOrWhiteSpace(_reportRatingId))
                {
                    response = await VMService
                    .DataService
                    .VesselServiceCoreAPI
                    .GetSectionHierarchyList(_reportRatingId, token);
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
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>(response.Select(section => new SectionHierarchyResponseViewModel(section, NavigationContext)));
                // Sorts by Index from highest to lowest, e.g. indexes 1, 2, 3 become 3, 2, 1. The
                // property is assigned twice, so bindings see two change notifications.
                SectionHierarchy = SectionHierarchy.OrderByDescending(section => section.Index).ToList();
            }
            else
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter that is not a dictionary leaves every id field unchanged. Each key read
            // below must be present, because the dictionary indexer throws when a key is missing.
            if (parameter is Dictionary<string, object>)
            {
                var viewModelParameter = parameter as Dictionary<string, object>;
                if (viewModelParameter != null)
                {
                    // Convert.ToString turns a null value into an empty string, which the request
                    // builders then treat as a missing id.
                    _vesselId = Convert.ToString(viewModelParameter["VesselId"]);
                    _parentId = Convert.ToString(viewModelParameter["ParentId"]);
                    _reportRatingId = Convert.ToString(viewModelParameter["ReportId"]);
                    _inspectionId = Convert.ToString(viewModelParameter["InspectionId"]);
                    _sectionId = Convert.ToString(viewModelParameter["SectionId"]);
                    // Any value that is not a List<string> becomes null, which turns off the
                    // historical query.
                    _inspectionIds = viewModelParameter["InspectionIds"] as List<string>;
                    _areaId = Convert.ToString(viewModelParameter["AreaId"]);
                    // Convert.ToBoolean gives false for a null value, so a missing flag means an
                    // area rating.
                    _isComponentRating = Convert.ToBoolean(viewModelParameter["IsComponentRating"]);
                }
            }
        }

        private async Task GetHeaders(CancellationToken token)
        {
            // The vessel header does not take the token, so a new refresh does not cancel it.
            await Task.WhenAll(GetVesselHeader(),
                                        GetSectionHierarchy(token),
                                        GetRatingHeaderDetails(token));
        }

        private async Task GetVesselHeader()
        {
            // The header view model is created once and reused; each refresh only updates its
            // vessel id before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetHistoricalRatingReports(CancellationToken token)
        {
            AddIsBusy();
            var request = GetHistoricalRatingsRequest();
            List<HistoricalInspectionReportResponse> result = null;

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetHistoricalRatings(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                HistoricalRatingReports = new List<HistoricalInspectionReportResponseViewModel>(result.Select(rating => new HistoricalInspectionReportResponseViewModel(rating, NavigationContext)));
            }
            else
            {
                // When the query gives nothing, a single entry is built from the current rating
                // and inspection ids, so the selector still offers the current report and editing
                // stays possible.
                HistoricalRatingReports = new List<HistoricalInspectionReportResponseViewModel>()
                {
                    new HistoricalInspectionReportResponseViewModel(new HistoricalInspectionReportResponse()
                    {
                        VisId = _reportRatingId,
                        VstId = _inspectionId
                    }, NavigationContext)
                };
            }
            SetCurrentReport();
        }

        private void SetCurrentReport()
        {
            // Example: with _inspectionId "A" and reports whose VstId is "A" and "B", "A" becomes
            // "Current Report" and "B" shows its FromDate as month and year, such as "Mar 2021".
            if (_historicalRatingReports != null && _historicalRatingReports.Any())
            {
                foreach (var report in _historicalRatingReports)
                {
                    if (report.VstId == _inspectionId)
                    {
                        report.ReportDescription = "Current Report";
                    }
                    else
                    {
                        report.ReportDescription = report.FromDate.Value.ToString("MMM yyyy");
                    }
                }
                // The backing field is set directly so OnSelectedReportDetailChanged does not run.
                // Running it would reset ids and start a second rating reload during the initial
                // refresh.
                _selectedReportDetail = HistoricalRatingReports.FirstOrDefault(report => report.VstId == _inspectionId);
                RaisePropertyChanged(() => SelectedReportDetail);
                RaiseCommandChanges();
            }
        }

        private HistoricalRatingsRequest GetHistoricalRatingsRequest()
        {
            // Requires an area id and at least one inspection id; otherwise no history is
            // requested and the fallback single entry is used.
            if (!string.IsNullOrWhiteSpace(_areaId)
                && _inspectionIds != null
                && _inspectionIds.Any())
            {
                return new HistoricalRatingsRequest()
                {
                    SectionId = _isComponentRating ? _sectionId : _areaId,
                    InspectionIds = _inspectionIds,
                    PtrId = _isComponentRating ? _areaId : null
                };
            }
            return null;
        }

        private void RefreshCurrentRating(bool success)
        {
            // Dirty flags are cleared on this view model, its navigation context and the parent
            // context whatever the outcome, so closing after an edit raises no unsaved-changes
            // state.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            // Ratings reload only when the message reports success; they reload for the selected
            // report's ids.
            if (success)
            {
                RefreshRatings();
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Unregistering first stops a late bool message from reloading ratings on fields that
            // are being cleared.
            Messenger.Default.Unregister<bool>(this, ID, RefreshCurrentRating);
            _navigateEditRatingsCommand = null;
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_ratingHeaderDetails != null)
            {
                _ratingHeaderDetails.Cleanup();
                _ratingHeaderDetails = null;
            }

            if (_questionsList != null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }


            if (_presentDetails != null)
            {
                _presentDetails.Cleanup();
                _presentDetails = null;
            }

            if (_findingsList != null)
            {
                _findingsList.Cleanup();
                _findingsList = null;
            }

            if (_historicalRatingReports != null)
            {
                if (_historicalRatingReports.Any())
                {
                    // Each historical report view model is cleaned up before the list is emptied
                    // and released.
                    _historicalRatingReports.ForEach(report => report.Cleanup());
                }
                _historicalRatingReports.Clear();
                _historicalRatingReports = null;
            }


            if (_selectedReportDetail != null)
            {
                _selectedReportDetail.Cleanup();
                _selectedReportDetail = null;
            }

            if (_sectionHierarchy != null)
            {
                if (_sectionHierarchy.Any())
                {
                    // Each section view model is cleaned up before the hierarchy list is emptied
                    // and released.
                    _sectionHierarchy.ForEach(section => section.Cleanup());
                }
                _sectionHierarchy.Clear();
                _sectionHierarchy = null;
            }

            _selectedReportDetail = null;

            _navigateViewPhotographCommand = null;
            base.Cleanup();
        }

    }
}
