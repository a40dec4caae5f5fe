/*
 * Drives a detail screen for one inspection rating: it loads the vessel, rating and section
 * context, hosts the tabs that edit the rating, and saves the edited rating back through the
 * vessel service. RefreshAsync copies the incoming InspectionNavigationParameter into fields, then
 * runs five loaders in parallel and builds the tab set only after all of them finish, because the
 * tabs are given results the loaders produce. The same navigation-parameter object is written to
 * by the loaders (vessel name, section name, system area) and then handed to every tab, so tabs
 * see those values. Saving flows from the two commands through Validate, SetSaveRequest and
 * SaveRatingDetailsAsync. After a successful save, the dirty flags are cleared and the screen
 * either closes or reloads itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class InspectionReportDetailViewModel : BaseNavigationViewModel
    {
        #region Private Members

        private string _vesselId;
        private string _ratingId;
        /// <summary>
        /// Shared with every tab built in InitialiseTabs; the header loaders write extra values
        /// into it before the tabs are created.
        /// </summary>
        private InspectionNavigationParameter _navigationParameters;
        private bool _isViewMode;
        private string _sectionId;
        private string _ptrId;
        /// <summary>
        /// Filled from the first historical rating result and passed to the detail tab, so it must
        /// be loaded before InitialiseTabs runs.
        /// </summary>
        private string _previousRatingId;
        private string _previousInspectionId;
        private string _templateId;
        private string _inspectionId;
        /// <summary>
        /// Built by SetSaveRequest and read by SaveRatingDetailsAsync; it keeps its last value
        /// between saves.
        /// </summary>
        private InspectionRatingDetailRequest _ratingDetailRequest;
        private string _parentId;
        /// <summary>
        /// Section id of the first entry after the hierarchy is sorted; sent as the message body
        /// after a successful save that included a rating.
        /// </summary>
        private string _topParentSectionId;
        /// <summary>
        /// Used as the Messenger token, so only recipients registered with this token receive the
        /// saved section id.
        /// </summary>
        private string _parentViewId;
        private DateTime? _inspectionClosedDate;
        private string _inspectionTypeId;

        private List<SectionHierarchyResponseViewModel> _sectionHierarchy;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private InspectionRatingHeaderDetailViewModel _ratingHeaderDetails;
        private TabCollectionViewModel _tabs;
        /// <summary>
        /// Reset to false on each refresh and afterwards driven only by tabs through their
        /// OnTabSelected callback.
        /// </summary>
        private bool _showCloseButton;
        private InspectionRatingStatisticViewModel _ratingStatistics;
        private string _inspectionType;

        #endregion Private Members

        #region Public Properties

        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get { return _sectionHierarchy; }
            set { Set(() => SectionHierarchy, ref _sectionHierarchy, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public InspectionRatingHeaderDetailViewModel RatingHeaderDetails
        {
            get { return _ratingHeaderDetails; }
            set { Set(() => RatingHeaderDetails, ref _ratingHeaderDetails, value); }
        }

        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set { Set(() => Tabs, ref _tabs, value); }
        }

        public bool ShowCloseButton => _showCloseButton;

        public InspectionRatingStatisticViewModel RatingStatistics
        {
            get { return _ratingStatistics; }
            set { Set(() => RatingStatistics, ref _ratingStatistics, value); }
        }

        public string InspectionType => _inspectionType;

        #endregion Public Properties

        #region Commands

        private RelayCommand _saveAndContinueCommand;
        /// <summary>
        /// Created lazily on first access. Its enabled state depends on CanSave, which is
        /// re-evaluated only when RaiseCommandChanges is called.
        /// </summary>
        public RelayCommand SaveAndContinueCommand => _saveAndContinueCommand ?? (_saveAndContinueCommand = new RelayCommand(SaveAndContinue, CanSave));

        private RelayCommand _saveAndCloseCommand;
        public RelayCommand SaveAndCloseCommand => _saveAndCloseCommand ?? (_saveAndCloseCommand = new RelayCommand(SaveAndClose, CanSave));

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Fills the design-time sample header, hierarchy and tabs only when IsInDesignMode is
        /// true. At runtime, everything is populated by RefreshAsync.
        /// </summary>
        public InspectionReportDetailViewModel() : base("Inspection Details", "Inspection Details", null)
        {
            #region Dummy Data

            int sectionOne = 1;
            int sectionTwo = 2;
            int sectionThree = 3;
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(new InspectionRatingHeaderDetail
                {
                    TemplateName = "VIR Template",
                    HasExplosion = true,
                    HasCaution = true
                }, context);

                SectionHierarchy = new List<SectionHierarchyResponseViewModel>
                {
                    new SectionHierarchyResponseViewModel(new SectionHierarchyResponse
                    {
                        SectionCode = "A",
                        SectionName = "HULL",
                        Sequence = sectionOne
                    }, context),
                     new SectionHierarchyResponseViewModel(new SectionHierarchyResponse
                    {
                        SectionCode = "A3",
                        SectionName = "CARGO TANKS",
                        Sequence = sectionTwo
                    }, context),
                     new SectionHierarchyResponseViewModel(new SectionHierarchyResponse
                    {
                        SectionName = "Cargo Tank No 1",
                        Sequence = sectionThree
                    }, context)
                };

                Tabs = new TabCollectionViewModel(context, new ReportDetailTabViewModel(), new ReportFindingsTabViewModel(), new ReportPhotographTabViewModel(), new ReportHistoryTabViewModel());
            }

            #endregion Dummy Data
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// The order matters: parameters must be extracted before the loaders read the id fields,
        /// and the tabs are built last because they use the loaded vessel name, rating header and
        /// previous rating id.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetHeaderDetails();
            _showCloseButton = false;
            RaisePropertyChanged(() => ShowCloseButton);
            InitialiseTabs();
        }

        /// <summary>
        /// Re-queries CanSave for both save commands. The detail tab calls this through
        /// OnDetailsChanged, so edits enable or disable the buttons.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SaveAndCloseCommand?.RaiseCanExecuteChanged();
            SaveAndContinueCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears dirty flags before the base close runs, so base behavior driven by IsDirty does
        /// not see unsaved edits.
        /// </summary>
        public override void Close()
        {
            ClearIsDirtyFromAllTabs();
            base.Close();
        }

        /// <summary>
        /// Only tabs whose runtime type is exactly ReportDetailTabViewModel are validated; other
        /// tabs are ignored. When no such tab exists, as in section mode, the result is true.
        /// </summary>
        public override bool Validate()
        {
            var valid = true;

            foreach (var tab in Tabs)
            {
                if (tab.GetType() == typeof(ReportDetailTabViewModel))
                {
                    var detailTabViewModel = tab as ReportDetailTabViewModel;
                    if (detailTabViewModel != null)
                    {
                        valid = detailTabViewModel.Validate();
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Does nothing when the parameter is not an InspectionNavigationParameter, so the fields
        /// keep their previous values. InspectionType is raised because it is a read-only property
        /// with no setter notification.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            _navigationParameters = parameter as InspectionNavigationParameter;
            if (_navigationParameters != null)
            {
                _vesselId = _navigationParameters.VesselId;
                _ratingId = _navigationParameters.RatingId;
                _templateId = _navigationParameters.TplId;
                _previousInspectionId = _navigationParameters.PreviousInspectionId;
                _sectionId = _navigationParameters.SectionId;
                _ptrId = _navigationParameters.PtrId;
                _inspectionId = _navigationParameters.InspectionId;
                _parentId = _navigationParameters.ParentId;
                _isViewMode = _navigationParameters.IsViewMode;
                _parentViewId = _navigationParameters.ParentViewId;
                _inspectionClosedDate = _navigationParameters.InspectionClosedDate;
                _inspectionTypeId = _navigationParameters.InspectionTypeId;
                _inspectionType = _navigationParameters.InspectionType;
                RaisePropertyChanged(() => InspectionType);
            }
        }

        /// <summary>
        /// Cancels the previous load through the base token helpers and shares one new token across
        /// the loaders. The busy counter is incremented here and also inside each loader, with
        /// every increment matched by a RemoveIsBusy call.
        /// </summary>
        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The five loads run concurrently. Each one catches its own cancellation, so a
                // cancelled load still completes, and falls back to an empty or default result.
                await Task.WhenAll(
                new Task[]
                {
                    GetVesselHeader(),
                    GetSectionHierarchy(token),
                    GetRatingHeaderDetails(token),
                    GetHistoricalRatingReports(token),
                    GetInspectionRatingStatistics(token)
                });
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only changes its vessel id.
        /// This loader is not given the cancellation token.
        /// </summary>
        private async Task GetVesselHeader()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            // Copies the vessel name into the shared parameters only when it is non-blank, so an
            // empty lookup does not overwrite a name already present.
            if (_navigationParameters != null && VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name))
            {
                _navigationParameters.VesselName = VesselHeaderDetail.VesselDetail.Name;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// With a blank rating id, no call is made, and the hierarchy becomes an empty list with no
        /// top parent.
        /// </summary>
        private async Task GetSectionHierarchy(CancellationToken token)
        {
            AddIsBusy();

            List<SectionHierarchyResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_ratingId))
                {

                    response = await VMService.DataService.VesselServiceCoreAPI.GetSectionHierarchyList(_ratingId, token);

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>(response.Select(section => new SectionHierarchyResponseViewModel(section, NavigationContext)));
                // Sorts by Index with the highest first. For example, entries with Index 1, 2 and
                // 3 become 3, 2, 1, and the entry with Index 3 supplies _topParentSectionId.
                SectionHierarchy = SectionHierarchy.OrderByDescending(section => section.Index).ToList();
                _topParentSectionId = SectionHierarchy.FirstOrDefault().SectionId;
            }
            else
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
                _topParentSectionId = null;
            }
        }

        /// <summary>
        /// The request is always built, so the call is made even when the ids are null. A null or
        /// cancelled result yields an empty header view model rather than null.
        /// </summary>
        private async Task GetRatingHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            InspectionRatingHeaderDetail ratingHeaderDetail = null;
            var request = new InspectionRatingHeaderRequest { VesselId = _vesselId, RatingId = _ratingId };
            try
            {

                if (request != null)
                {
                    ratingHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetRatingHeaderDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (ratingHeaderDetail != null)
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(ratingHeaderDetail, NavigationContext);
                if (_navigationParameters != null)
                {
                    // These values go into the shared parameters, which are later given to the
                    // tabs, so they must be set before InitialiseTabs.
                    _navigationParameters.SectionName = ratingHeaderDetail.SectionName;
                    _navigationParameters.IsSectionRiskRatingApplicable = ratingHeaderDetail.IsSectionRiskRatingApplicable;
                    _navigationParameters.SystemAreaId = ratingHeaderDetail.PgrId;
                }
            }
            else
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The request always contains a one-element id list, even when _previousInspectionId is
        /// null. Only the first result's VisId is kept, as the previous rating id.
        /// </summary>
        private async Task GetHistoricalRatingReports(CancellationToken token)
        {
            AddIsBusy();

            List<HistoricalInspectionReportResponse> result = null;
            var request = new HistoricalRatingsRequest { SectionId = _sectionId, InspectionIds = new List<string> { _previousInspectionId }, PtrId = _ptrId };
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetHistoricalRatings(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                _previousRatingId = result.FirstOrDefault().VisId;
            }
            else
            {
                _previousRatingId = null;
            }
        }

        /// <summary>
        /// Skips the service call when the rating id is blank. A null or cancelled result still
        /// produces an empty statistics view model, so bindings never see null.
        /// </summary>
        private async Task GetInspectionRatingStatistics(CancellationToken token)
        {
            AddIsBusy();

            InspectionRatingStatistic statistics = null;
            InspectionRatingFindingRequest request = new InspectionRatingFindingRequest
            {
                RatingId = _ratingId,
                VesselId = _vesselId,
                InspectionId = _inspectionId
            };
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.RatingId))
                {
                    statistics = await VMService.DataService.VesselServiceCoreAPI.GetInspectionRatingStatistics(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (statistics != null)
            {
                RatingStatistics = new InspectionRatingStatisticViewModel(statistics, NavigationContext);
            }
            else
            {
                RatingStatistics = new InspectionRatingStatisticViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Builds a new tab collection on each refresh. Every tab reports its close-button wish
        /// through SetCloseButtonVisibility.
        /// </summary>
        private void InitialiseTabs()
        {
            TabItemViewModel tiFindingsViewModel;
            // A non-null VstVersionNo selects the inspection-specific findings tab. Otherwise, the
            // report findings tab is built from the loaded vessel name and rating header PgrId.
            if (_navigationParameters != null && _navigationParameters.VstVersionNo != null)
            {
                tiFindingsViewModel = new InspectionReportFindingsTabViewModel(NavigationContext, _navigationParameters)
                {
                    OnTabSelected = SetCloseButtonVisibility
                };
            }
            else
            {
                tiFindingsViewModel = new ReportFindingsTabViewModel(NavigationContext, _navigationParameters, VesselHeaderDetail?.VesselDetail?.Name, RatingHeaderDetails?.PgrId)
                {
                    OnTabSelected = SetCloseButtonVisibility
                };
            }
            // In section mode there are only two tabs, findings and photographs. Otherwise, the
            // detail tab leads, followed by findings, photographs and history.
            if (_navigationParameters.IsSection)
            {
                Tabs = new TabCollectionViewModel(
                NavigationContext,
                tiFindingsViewModel,
                new ReportPhotographTabViewModel(NavigationContext, _navigationParameters)
                {
                    OnTabSelected = SetCloseButtonVisibility
                });
            }
            else
            {
                // The same history tab instance is both handed to the detail tab and added to the
                // collection, so the two share state.
                var tiHistoricalViewModel = new ReportHistoryTabViewModel(NavigationContext, _navigationParameters)
                {
                    OnTabSelected = SetCloseButtonVisibility
                };
                // Only the detail tab has OnDetailsChanged wired to RaiseCommandChanges, so only
                // its edits update the save commands directly.
                Tabs = new TabCollectionViewModel(
                NavigationContext,
                new ReportDetailTabViewModel(NavigationContext, _navigationParameters, _previousRatingId, tiHistoricalViewModel)
                {
                    OnTabSelected = SetCloseButtonVisibility,
                    OnDetailsChanged = RaiseCommandChanges
                },
                tiFindingsViewModel,
                new ReportPhotographTabViewModel(NavigationContext, _navigationParameters)
                {
                    OnTabSelected = SetCloseButtonVisibility
                },
                tiHistoricalViewModel);
            }

            // The photographs flag is checked first. When both flags are set, only the photographs
            // tab is selected.
            if (_navigationParameters.IsSelectPhotosTab && Tabs != null && Tabs.Any())
            {

                foreach (var tab in Tabs)
                {
                    if (tab.GetType() == typeof(ReportPhotographTabViewModel))
                    {
                        ((ReportPhotographTabViewModel)tab).IsSelected = true;
                    }
                }
            }
            else if (_navigationParameters.IsSelectFindingsTab && Tabs != null && Tabs.Any())
            {
                foreach (var tab in Tabs)
                {
                    // Exact type comparison: an instance of a type derived from
                    // ReportFindingsTabViewModel is not matched.
                    if (tab.GetType() == typeof(ReportFindingsTabViewModel))
                    {
                        ((ReportFindingsTabViewModel)tab).IsSelected = true;
                    }
                }
            }
        }

        private void SetCloseButtonVisibility(bool showCloseButton)
        {
            _showCloseButton = showCloseButton;
            RaisePropertyChanged(() => ShowCloseButton);
        }

        #endregion Methods

        #region Command Actions

        /// <summary>
        /// Saving is enabled only while some tab or the navigation context reports unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return CheckIfTabDirty();
        }

        private void SaveAndContinue()
        {
            SaveInspectionDetails(false);
        }

        private void SaveAndClose()
        {
            SaveInspectionDetails(true);
        }

        /// <summary>
        /// Nothing is sent when validation fails. The save runs without being awaited, so this
        /// method returns before the service responds.
        /// </summary>
        private void SaveInspectionDetails(bool close)
        {
            if (Validate())
            {
                SetSaveRequest();
                _ = SaveRatingDetailsAsync(close);
            }
        }

        /// <summary>
        /// Stops at the first tab whose own IsDirty is set. The detail tab is also dirty when its
        /// present details or any non-null question is dirty.
        /// </summary>
        private bool CheckIfTabDirty()
        {
            var isDirty = false;
            if (Tabs != null && Tabs.Any())
            {
                foreach (var tab in Tabs)
                {
                    if (tab.IsDirty)
                    {
                        isDirty = true;
                        break;
                    }
                    if (tab.GetType() == typeof(ReportDetailTabViewModel))
                    {
                        var detailTabViewModel = tab as ReportDetailTabViewModel;
                        if (detailTabViewModel != null)
                        {
                            // Since && binds tighter than ||, this reads as isDirty || (details
                            // present && details dirty) || (questions present && any question
                            // dirty). For example, with clean details and one dirty question, the
                            // result is true.
                            isDirty = isDirty || detailTabViewModel?.PresentDetails != null && detailTabViewModel.PresentDetails.IsDirty ||
                        (detailTabViewModel.QuestionsList != null && detailTabViewModel.QuestionsList.Any(x => x != null && x.IsDirty));
                        }
                    }
                }
            }

            // An edit tracked only on the navigation context still enables saving, even when no
            // tab is dirty.
            var result = isDirty || (NavigationContext != null && NavigationContext.IsDirty);
            return result;
        }

        /// <summary>
        /// Builds the request from the detail tab's data. Only questions marked dirty are included,
        /// while the rating entity is sent whether or not it changed.
        /// </summary>
        private void SetSaveRequest()
        {
            if (Tabs != null && Tabs.Any())
            {
                foreach (var tab in Tabs)
                {
                    if (tab.GetType() == typeof(ReportDetailTabViewModel))
                    {
                        var detailTabViewModel = tab as ReportDetailTabViewModel;
                        if (detailTabViewModel != null)
                        {
                            // If more than one detail tab existed, the last one would supply the
                            // request, since each match replaces it.
                            _ratingDetailRequest = new InspectionRatingDetailRequest
                            {
                                RatingId = _ratingId,
                                VstId = _inspectionId,
                                Rating = detailTabViewModel.PresentDetails?.Entity,
                                Questions = detailTabViewModel.QuestionsList?.Where(y => y.IsDirty).Select(x => x.Entity).ToList()

                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current cancellation token with a fresh one before calling the service. A
        /// missing request or a blank rating id means no call is made, and nothing further happens.
        /// </summary>
        private async Task SaveRatingDetailsAsync(bool closeAfterSave)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                if (_ratingDetailRequest != null && !string.IsNullOrWhiteSpace(_ratingDetailRequest.RatingId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingDetails(_ratingDetailRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed, cancelled or skipped save shows no message and leaves the dirty flags
            // unchanged, so the save commands stay enabled.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection rating details updated successfully.");
                ClearIsDirtyFromAllTabs();
                if (_ratingDetailRequest != null && _ratingDetailRequest.Rating != null)
                {
                    // Only sent when the saved request carried a rating. Recipients registered
                    // with _parentViewId receive the top parent section id.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_topParentSectionId, _parentViewId);
                }
                if (closeAfterSave)
                {
                    CloseAfterSave();
                }
                else
                {
                    // Reloads with the same parameters, which rebuilds the tabs. Commands are then
                    // re-queried so the save buttons reflect the now-clean state.
                    await RefreshAsync(_navigationParameters);
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Clears this view model's flag and the detail tab's flag. The navigation context and its
        /// parent are cleared only inside the branch where Tabs has items.
        /// </summary>
        public void ClearIsDirtyFromAllTabs()
        {
            ClearIsDirty();
            if (Tabs != null && Tabs.Any())
            {
                foreach (var tab in Tabs)
                {
                    if (tab.GetType() == typeof(ReportDetailTabViewModel))
                    {
                        ((ReportDetailTabViewModel)tab).ClearTabDirty();

                    }
                }

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
            }
        }
        #endregion Command Actions

        #region Cleanup

        /// <summary>
        /// Releases child view models before the base cleanup and nulls the command fields. If
        /// accessed afterwards, the lazy command properties would create new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigationParameters != null)
            {
                _navigationParameters = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sectionHierarchy != null)
            {
                _sectionHierarchy.Clear();
                _sectionHierarchy = null;
            }

            if (_ratingHeaderDetails != null)
            {
                _ratingHeaderDetails.Cleanup();
                _ratingHeaderDetails = null;
            }

            // Goes through the Tabs property rather than the field, so setting it to null also
            // raises a property change.
            if (Tabs != null)
            {
                Tabs.Cleanup();
                Tabs = null;
            }

            if (_ratingDetailRequest != null)
            {
                _ratingDetailRequest = null;
            }

            if (_ratingStatistics != null)
            {
                _ratingStatistics.Cleanup();
                _ratingStatistics = null;
            }
            _saveAndContinueCommand = null;
            _saveAndCloseCommand = null;
            base.Cleanup();

        }

        #endregion Cleanup

    }
}
