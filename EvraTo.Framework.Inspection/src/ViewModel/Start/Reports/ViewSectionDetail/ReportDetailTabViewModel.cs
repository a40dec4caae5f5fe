/*
 * Backs the details tab of an inspection report rating. It copies the ids it needs from the
 * navigation parameter and decides the starting view mode. Refresh loads the section's
 * user-defined list values first, then loads template scales, present details, previous rating
 * details and questions in parallel on one cancellation token. Questions are matched to list
 * values by QalId, so the list values must be in place before questions load. Property changes on
 * the present details or any question raise OnDetailsChanged. EditCommand switches the tab and all
 * its children from view mode to edit mode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class ReportDetailTabViewModel : TabItemViewModel
    {
        #region Properties

        #region Init values

        /// <summary>
        /// Invoked with false when this tab is selected.
        /// </summary>
        public Action<bool> OnTabSelected;

        /// <summary>
        /// Raised whenever the present details or any loaded question reports a property change.
        /// </summary>
        public Action OnDetailsChanged;

        string _vesselId;
        string _ratingId;
        string _inspectionId;
        string _inspectionTemplateId;
        /// <summary>
        /// Comes from the constructor argument and is used only to load PreviousRatingDetails.
        /// </summary>
        string _previousRatingId;
        string _inspectionTypeName;

        /// <summary>
        /// Receives the ShowRatingDetails flag once the present details are loaded.
        /// </summary>
        ReportHistoryTabViewModel _historyTab;

        string _sectionId;

        /// <summary>
        /// Filled before questions load; each question receives the entries whose QalIdParent
        /// equals its QalId.
        /// </summary>
        List<UserDefinedListLibraryResponse> _userDefinedListValues;

        #endregion Init values

        #region Present details

        private InspectionRatingPresentDetailViewModel _presentDetails;

        public InspectionRatingPresentDetailViewModel PresentDetails
        {
            get { return _presentDetails; }
            set { Set(() => PresentDetails, ref _presentDetails, value); }
        }

        #endregion Present details

        #region Questions list

        private SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel> _questionsList;

        public SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel> QuestionsList
        {
            get { return _questionsList; }
            set { Set(() => QuestionsList, ref _questionsList, value); }
        }

        #endregion Questions list

        #region General Scales

        private List<InspectionTemplateScaleDetail> _generalScales;

        public List<InspectionTemplateScaleDetail> GeneralScales
        {
            get { return _generalScales; }
            set { Set(() => GeneralScales, ref _generalScales, value); }
        }

        #endregion General Scales

        #region Performance Scales

        private List<InspectionTemplateScaleDetail> _performanceScales;

        public List<InspectionTemplateScaleDetail> PerformanceScales
        {
            get { return _performanceScales; }
            set { Set(() => PerformanceScales, ref _performanceScales, value); }
        }

        #endregion Performance Scales

        #region Previous Rating Details

        private InspectionRatingPresentDetailViewModel _previousRatingDetails;

        public InspectionRatingPresentDetailViewModel PreviousRatingDetails
        {
            get { return _previousRatingDetails; }
            set { Set(() => PreviousRatingDetails, ref _previousRatingDetails, value); }
        }

        #endregion Previous Rating Details

        #region Is View Mode

        private bool _isViewMode;

        /// <summary>
        /// Read-only, so every change to _isViewMode is followed by a manual RaisePropertyChanged.
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
        }

        #endregion Is View Mode

        #region AreButtonEnable

        private bool _areButtonEnable;

        public bool AreButtonEnable
        {
            get { return _areButtonEnable; }
            set { Set(() => AreButtonEnable, ref _areButtonEnable, value); }
        }

        #endregion AreButtonEnable

        #region ShowPreviousRatingDetail

        private bool _showPreviousRatingDetail;

        /// <summary>
        /// Computed only after all parallel loads in GetTabDetails finish, and then announced
        /// manually.
        /// </summary>
        public bool ShowPreviousRatingDetail
        {
            get { return _showPreviousRatingDetail; }
        }

        #endregion ShowPreviousRatingDetail

        #region IsRiskRatingApplicable

        bool _isRiskRatingApplicable;

        public bool IsRiskRatingApplicable
        {
            get { return _isRiskRatingApplicable; }
            set { Set(() => IsRiskRatingApplicable, ref _isRiskRatingApplicable, value); }
        }

        #endregion IsRiskRatingApplicable

        #region Edit Command for inspections

        private RelayCommand _editCommand;

        /// <summary>
        /// Created lazily; it can execute only while the tab is in view mode.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(() => EditDetail(), () => CanEdit()));
            }
        }

        #endregion Edit Command

        #endregion Properties

        #region Constructors

        /// <summary>
        /// When navigationParameter is null the ids stay null, so the loads skip their service
        /// calls and build empty or null results.
        /// </summary>
        public ReportDetailTabViewModel(INavigationContext navigationContext, InspectionNavigationParameter navigationParameter, string previousRatingId, ReportHistoryTabViewModel historyTab)
            : base(navigationContext, "DETAILS", false, true)
        {
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _ratingId = navigationParameter.RatingId;
                _sectionId = navigationParameter.SectionId;
                _inspectionId = navigationParameter.InspectionId;
                _inspectionTemplateId = navigationParameter.TplId;
                _inspectionTypeName = navigationParameter.InspectionType;
                IsRiskRatingApplicable = navigationParameter.IsSectionRiskRatingApplicable;

                var areAccessable = navigationParameter.AreAccessible;

                // Buttons are enabled unless AreAccessible is false or the inspection is deleted.
                AreButtonEnable = areAccessable != false && !navigationParameter.IsInspectionDeleted;

                _isViewMode = navigationParameter.IsViewMode;

                // Example: IsViewMode true, grading scale not applicable and buttons enabled gives
                // edit mode; with buttons disabled the tab keeps the view mode it was given.
                if (!navigationParameter.IsTemplateGradingScaleApplicable && AreButtonEnable)
                {
                    _isViewMode = false;
                }

                RaisePropertyChanged(() => IsViewMode);
            }

            _historyTab = historyTab;

            _previousRatingId = previousRatingId;

            // Parameter holds the rating id here, not the navigation parameter.
            Parameter = _ratingId;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///     Initializes tab data.
        /// </summary>
        public override void Refresh(object parameter)
        {
            // The argument is ignored and the loading task is not awaited, so Refresh returns
            // before data arrives; results reach the view through property notifications.
            var t = GetTabDetails();
        }

        protected override void OnSelected()
        {
            RaiseOnTabSelected();
            base.OnSelected();
        }

        public override bool Validate()
        {
            // The tab starts invalid when PresentDetails has not been created yet.
            IsTabValid = PresentDetails != null && PresentDetails.Validate();

            if (QuestionsList != null && QuestionsList.Any())
            {
                foreach (var question in QuestionsList)
                {
                    // Validate runs before the && check, so every question is validated even after
                    // an earlier one fails.
                    IsTabValid = question.Validate() && IsTabValid;
                }
            }

            return IsTabValid;
        }

        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
            {
                OnTabSelected(false);
            }
        }

        #region Get methods

        private async Task GetTabDetails()
        {
            // Awaited before the parallel loads because GetQuestionsList reads
            // _userDefinedListValues when it attaches lists to questions.
            await GetUserDefinedListValues();

            ReleaseCurrentCancelationToken();

            // A fresh current token is shared by all four parallel loads.
            var cancellationToken = CreateCurrentCancelationToken();

            // Each load manages its own busy count and swallows cancellation, so WhenAll completes
            // even when loads are cancelled.
            await Task.WhenAll(
                GetInspectionScaleList(cancellationToken),
                GetRatingsPresentDetails(cancellationToken),
                GetPreviousRatingDetails(cancellationToken),
                GetQuestionsList(cancellationToken)
            );

            // True only when previous details were loaded, present details exist and those present
            // details show rating details.
            _showPreviousRatingDetail = PreviousRatingDetails != null && PresentDetails != null && PresentDetails.ShowRatingDetails;

            RaisePropertyChanged(() => ShowPreviousRatingDetail);
        }

        private async Task GetUserDefinedListValues()
        {
            // Paired with RemoveIsBusy in finally, so the busy count drops whether the call
            // completes, is cancelled or throws.
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Both ids are required; otherwise the field keeps its earlier value, null on
                // first load.
                if (!string.IsNullOrEmpty(_ratingId) && !string.IsNullOrWhiteSpace(_sectionId))
                {
                    _userDefinedListValues = await VMService.DataService.MaintainerService.GetUserDefinedListValuesBySectionId(_ratingId, _sectionId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetInspectionScaleList(CancellationToken cancellationToken)
        {
            AddIsBusy();

            List<InspectionTemplateScaleDetail> result = null;

            // A cancelled call leaves result null, which keeps the current scales.
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionTemplateId))
                {
                    result = await VMService.DataService.MaintainerService
                        .GetInspectionTemplateScale(_inspectionTemplateId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Splits the template scales by grading scale type key; entries of any other type
                // go into neither list.
                GeneralScales = result.Where(x => x.IALGradingScaleType == EnumsHelper.GetKeyValue(InspectionGradeScaleType.GENERAL)).ToList();

                PerformanceScales = result.Where(x => x.IALGradingScaleType == EnumsHelper.GetKeyValue(InspectionGradeScaleType.PERFORMANCE)).ToList();
            }
        }

        private async Task GetRatingsPresentDetails(CancellationToken token)
        {
            AddIsBusy();

            InspectionRatingPresentDetail result = null;

            var request = new InspectionRatingPresentRequest
            {
                RatingId = _ratingId, VesselId = _vesselId
            };

            // Missing ids or cancellation leave result null, which gives an empty present-detail
            // view model below.
            try
            {
                if (request != null
                    && !string.IsNullOrWhiteSpace(request.RatingId)
                    && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingPresentDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // PresentDetails is never null after this method; only a loaded instance receives the
            // current view mode.
            if (result != null)
            {
                PresentDetails = new InspectionRatingPresentDetailViewModel(NavigationContext, result, _vesselId, _inspectionTypeName);
                PresentDetails.SetViewMode(_isViewMode);
            }
            else
            {
                PresentDetails = new InspectionRatingPresentDetailViewModel(NavigationContext);
            }

            if (_historyTab != null)
            {
                // Passes the present details' ShowRatingDetails flag to the history tab.
                _historyTab.ShowRatingDetails = PresentDetails.ShowRatingDetails;
            }

            // Changes to the present details are forwarded as OnDetailsChanged through
            // RaiseCommandChanges.
            PresentDetails.PropertyChanged += PresentDetails_PropertyChanged;
        }

        private async Task GetPreviousRatingDetails(CancellationToken token)
        {
            AddIsBusy();

            InspectionRatingPresentDetail result = null;

            var request = new InspectionRatingPresentRequest
            {
                RatingId = _previousRatingId, VesselId = _vesselId
            };

            try
            {
                if (request != null
                    && !string.IsNullOrWhiteSpace(request.RatingId)
                    && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingPresentDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Uses the overload taking the result first; no view mode is applied to previous
                // details.
                PreviousRatingDetails = new InspectionRatingPresentDetailViewModel(result, NavigationContext);
            }
            else
            {
                // Null hides the previous section, since ShowPreviousRatingDetail requires
                // non-null previous details.
                PreviousRatingDetails = null;
            }
        }

        #endregion Get methods

        #region Notify changes

        private void PresentDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Questions methods

        private async Task GetQuestionsList(CancellationToken token)
        {
            AddIsBusy();

            List<InspectionRatingQuestionDetail> result = null;

            var request = new InspectionRatingQuestionRequest
            {
                RatingId = _ratingId, VesselId = _vesselId
            };

            try
            {
                if (request != null
                    && !string.IsNullOrWhiteSpace(request.RatingId)
                    && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingQuestionList(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Questions are numbered from 1 in enumeration order: the first question gets
                // Index 1, the second 2.
                var count = 0;

                QuestionsList = new SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel>(NavigationContext,
                    result.Select(question => new InspectionRatingQuestionDetailViewModel(NavigationContext, question, _vesselId, _inspectionTypeName)
                    {
                        Index = ++count
                    }));
            }
            else
            {
                // An empty or missing result still gives a non-null collection, so later code can
                // iterate it.
                QuestionsList = new SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel>(NavigationContext);
            }

            // Runs over a copied list; list values are attached before
            // SetQuestionUserDefinedAnswer runs for each question.
            QuestionsList.ToList().ForEach(x =>
            {
                // Example: a question with QalId A and two entries whose QalIdParent is A gets a
                // collection of those two; with no match its list values are left unchanged.
                if (!string.IsNullOrWhiteSpace(x.QalId) && _userDefinedListValues != null
                && _userDefinedListValues.Any(y => y.QalIdParent == x.QalId))
                {
                    x.UserDefinedListValues =
                        new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext,
                        _userDefinedListValues.Where(y => y.QalIdParent == x.QalId).Select(z =>
                        new UserDefinedListLibraryResponseViewModel(z, NavigationContext)));
                }

                x.SetQuestionUserDefinedAnswer();

                x.SetRadioButtonGroupName();

                // Applies the current mode, so questions loaded after EditDetail start editable.
                x.SetViewMode(_isViewMode);

                // Any question property change is forwarded as OnDetailsChanged.
                x.PropertyChanged += Question_PropertyChanged;
            });
        }

        #endregion Questions methods

        #region Notify changes

        private void Question_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Shared by the present-detail and question handlers.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (OnDetailsChanged != null)
            {
                OnDetailsChanged();
            }
        }

        #endregion

        #region Edit Methods

        private bool CanEdit()
        {
            // Returns false once EditDetail has run, because nothing in this class sets view mode
            // back to true.
            return _isViewMode;
        }

        /// <summary>
        /// Turns the whole tab editable: the tab flag first, then each loaded question, then the
        /// present details.
        /// </summary>
        private void EditDetail()
        {
            _isViewMode = false;

            RaisePropertyChanged(() => IsViewMode);

            if (QuestionsList != null && QuestionsList.Any())
            {
                QuestionsList.ToList().ForEach(x => x.SetViewMode(false));
            }

            if (PresentDetails != null)
            {
                PresentDetails.SetViewMode(false);
            }
        }

        #endregion

        /// <summary>
        /// Clears the dirty state of the tab and of each question; PresentDetails is not touched
        /// here.
        /// </summary>
        public void ClearTabDirty()
        {
            ClearIsDirty();

            if (QuestionsList != null && QuestionsList.Any())
            {
                QuestionsList.ToList().ForEach(x => x.ClearIsDirty());
            }
        }

        /// <summary>
        /// Tears down children through backing fields, so no property change notifications fire,
        /// then drops both callbacks so owners are not called after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_presentDetails != null)
            {
                _presentDetails.Cleanup();
                _presentDetails = null;
            }

            if (_questionsList != null) 
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }

            if (_generalScales != null)
            {
                _generalScales.Clear();
                _generalScales = null;
            }

            if (_performanceScales != null)
            {
                _performanceScales.Clear();
                _performanceScales = null;
            }

            if (_userDefinedListValues != null)
            {
                _userDefinedListValues.Clear();
                _userDefinedListValues = null;
            }

            OnTabSelected = null;

            OnDetailsChanged = null;

            _editCommand = null;

            base.Cleanup();
        }

        #endregion

        #region Design Constructors

        /// <summary>
        /// Parameterless constructor for the designer; sample data is set only when IsInDesignMode
        /// is true.
        /// </summary>
        public ReportDetailTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                // The sample grade ids below refer to these SclId values.
                GeneralScales = new List<InspectionTemplateScaleDetail>()
                {
                    new InspectionTemplateScaleDetail
                    {
                        SclId = "1",
                        ScaleValue = 1,
                        ColorDescription = "#D3406D",
                        ScaleDescription = "Unsatisfactory"
                    },
                    new InspectionTemplateScaleDetail
                    {
                        SclId = "2",
                        ScaleValue = 2,
                        ColorDescription = "#606093",
                        ScaleDescription = "Good"
                    }
                };

                PerformanceScales = new List<InspectionTemplateScaleDetail>()
                {
                    new InspectionTemplateScaleDetail
                    {
                        SclId = "3",
                        ScaleValue = 1,
                        ColorDescription = "#C63914",
                        ScaleDescription = "Not Functional"
                    },
                    new InspectionTemplateScaleDetail
                    {
                        SclId = "4",
                        ScaleValue = 2,
                        ColorDescription = "#C2C330",
                        ScaleDescription = "Effective"
                    }
                };

                PresentDetails = new InspectionRatingPresentDetailViewModel(new InspectionRatingPresentDetail()
                {
                    CouldNotInspect = false,
                    GeneralGradeId = "2",
                    PerformanceGradeId = "4",
                    Detail = "Rated"
                }, navigationContext);

                PresentDetails = new InspectionRatingPresentDetailViewModel(new InspectionRatingPresentDetail()
                {
                    CouldNotInspect = false,
                    GeneralGradeId = "1",
                    PerformanceGradeId = "3",
                    Detail = "Poor"
                }, navigationContext);
            }
        }

        #endregion
    }
}
