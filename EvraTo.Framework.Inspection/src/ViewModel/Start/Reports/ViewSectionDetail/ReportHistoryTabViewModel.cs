/*
 * Backs the history tab of a report section. Refresh loads the past inspection ratings for the
 * vessel, section and template, and selecting an entry loads that rating's present details,
 * questions and findings. The first entry is selected after each load, and every selection change
 * disposes the question and findings lists so they are rebuilt for the newly selected rating id.
 * The findings view depends on whether the selected entry carries a version number:
 * ReportFindingsList when it does, FindingsList otherwise. Loads are started without being awaited
 * and share the busy counter and a single current cancellation token, which each load replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

using GalaSoft.MvvmLight.Command;

using System.Windows;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.Patterns.Tabs;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module;
using EvraTo.Contracts.Custom.Inspections;
using Telerik.Windows.Documents.Proofing;
using EvraTo.Framework.Resource.Language.Common;
using EvraTo.Framework.Resource.Language.Module;
using System.Threading;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class ReportHistoryTabViewModel : TabItemViewModel
    {

        #region Action
        public System.Action<bool> OnTabSelected;
        #endregion

        #region Privates Members

        /// <summary>
        /// Ids copied from the navigation parameter in the constructor; they feed the history
        /// request and stay null when no parameter was given.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Starts as the navigated rating but is overwritten with the selected entry's VisId on
        /// each selection change, so later lists and requests follow the selection.
        /// </summary>
        private string _ratingId;
        private string _inspectionId;
        private string _inspectionTemplateId;
        private DateTime? _inspectionStartDate;
        private string _inspectionTypeId;
        private string _sectionId;
        private string _ptrId;

        /// <summary>
        /// Replaced with a new collection on each history load; it holds one view model per
        /// returned history detail, or is empty.
        /// </summary>
        private SpecialisedObservableCollection<InspectionRatingHistoryDetailViewModel> _sectionRatingHistory;
        private InspectionRatingHistoryDetailViewModel _selectedSectionRatingHistory;

        private RatingQuestionCollectionViewModel _questionsList;
        private RatingFindingCollectionViewModel _findingsList;
        private InspectionRatingPresentDetailViewModel _presentDetails;
        private bool _showRatingDetails;
        /// <summary>
        /// Findings view for entries with a version number, while FindingsList serves entries
        /// without one. Both are disposed and nulled on every selection change.
        /// </summary>
        private ReportFindingsCollectionViewModel _reportFindingsList;
        /// <summary>
        /// True only when an entry is selected and its VstVersionNo is non-null; set by
        /// InitialiseFindingsList.
        /// </summary>
        private bool _showNewReportFindingsList;
        #endregion

        #region Public Membmers


        /// <summary>
        /// Gets or sets the section rating history.
        /// </summary>
        /// <value>
        /// The section rating history.
        /// </value>
        public SpecialisedObservableCollection<InspectionRatingHistoryDetailViewModel> SectionRatingHistory
        {
            get
            {
                return this._sectionRatingHistory;
            }
            set
            {
                this.Set(() => SectionRatingHistory, ref _sectionRatingHistory, value);

            }
        }
        /// <summary>
        /// Gets or sets the selected section rating history.
        /// </summary>
        /// <value>
        /// The selected section rating history.
        /// </value>
        public InspectionRatingHistoryDetailViewModel SelectedSectionRatingHistory
        {
            get
            {
                return this._selectedSectionRatingHistory;
            }
            set
            {
                // Set reports whether the value changed, so assigning the same entry again does
                // not reload its details. A real change, including to null, triggers the reload.
                if (this.Set(() => SelectedSectionRatingHistory, ref _selectedSectionRatingHistory, value))
                    OnSelectedHistoryChanged();
            }
        }

        /// <summary>
        /// Gets or sets the questions list.
        /// </summary>
        /// <value>
        /// The questions list.
        /// </value>
        public RatingQuestionCollectionViewModel QuestionsList
        {
            get
            {
                return this._questionsList;
            }
            set
            {
                this.Set(() => QuestionsList, ref _questionsList, value);
            }
        }
        /// <summary>
        /// Gets or sets the findings list.
        /// </summary>
        /// <value>
        /// The findings list.
        /// </value>
        public RatingFindingCollectionViewModel FindingsList
        {
            get
            {
                return this._findingsList;
            }
            set
            {
                this.Set(() => FindingsList, ref _findingsList, value);
            }
        }
        /// <summary>
        /// Gets or sets the present details.
        /// </summary>
        /// <value>
        /// The present details.
        /// </value>
        public InspectionRatingPresentDetailViewModel PresentDetails
        {
            get
            {
                return this._presentDetails;
            }
            set
            {
                this.Set(() => PresentDetails, ref _presentDetails, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show rating details].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show rating details]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowRatingDetails
        {
            get
            {
                return this._showRatingDetails;

            }
            set
            {
                this.Set(() => ShowRatingDetails, ref _showRatingDetails, value);
            }
        }
        public ReportFindingsCollectionViewModel ReportFindingsList
        {
            get
            {
                return this._reportFindingsList;
            }
            set
            {
                this.Set(() => ReportFindingsList, ref _reportFindingsList, value);
            }
        }
        public bool ShowNewReportFindingsList
        {
            get
            {
                return this._showNewReportFindingsList;

            }
            set
            {
                this.Set(() => ShowNewReportFindingsList, ref _showNewReportFindingsList, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _navigateViewPhotographCommand;
        /// <summary>
        /// Gets the navigate view photograph command.
        /// </summary>
        /// <value>
        /// The navigate view photograph command.
        /// </value>
        public RelayCommand NavigateViewPhotographCommand
        {
            get
            {
                // Created on first access and kept until Cleanup nulls the field.
                return _navigateViewPhotographCommand ?? (_navigateViewPhotographCommand = new RelayCommand(NavigateViewPhotograph, CanNavigateViewPhotograph));
            }
        }
        #endregion

        #region Constructors

        public ReportHistoryTabViewModel(INavigationContext navigationContext, InspectionNavigationParameter navigationParameter)
            : base(navigationContext, "HISTORY", false, false)
        {
            // Only copies identifiers for later requests; no data is loaded until Refresh runs.
            if (navigationParameter != null)
            {
                this._vesselId = navigationParameter.VesselId;
                this._ratingId = navigationParameter.RatingId;
                this._inspectionId = navigationParameter.InspectionId;
                this._inspectionTemplateId = navigationParameter.TplId;
                this._inspectionStartDate = navigationParameter.InspectionStartDate;
                this._inspectionTypeId = navigationParameter.InspectionTypeId;
                this._sectionId = navigationParameter.SectionId;
                this._ptrId = navigationParameter.PtrId;

            }

            // The navigated rating id becomes the tab's parameter. It keeps this constructor value
            // even after selection changes overwrite _ratingId.
            base.Parameter = _ratingId;


        }

        /// <summary>
        /// Design-time constructor; it passes a different header and flags than the runtime one and
        /// does no work.
        /// </summary>
        public ReportHistoryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true, false)
        {
            if (this.IsInDesignMode)
            {
            }
        }
        #endregion

        #region Overriden Method

        public override void Refresh(object parameter)
        {
            // The returned task is not awaited, so Refresh returns before the history has arrived
            // and before the first entry is selected.
            GetSectionRatingHistory();
        }


        #endregion

        #region Event Members

        protected override void OnSelected()
        {
            RaiseOnTabSelected();
            base.OnSelected();
        }

        #endregion

        #region Event Handler


        /// <summary>
        /// Raises the on tab selected.
        /// </summary>
        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
                OnTabSelected(true);
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the section rating history.
        /// </summary>
        /// <returns></returns>
        private async Task GetSectionRatingHistory()
        {

            // The busy counter is raised before the request and lowered in finally, so it stays
            // balanced whether the call succeeds, fails or is cancelled.
            this.AddIsBusy();
            // Any earlier token is released before a new one is created, so this load holds the
            // current token.
            this.ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();


            // Maps the stored ids onto the request: the inspection id goes to VstId, the
            // inspection type id to VrpId, and the start date serves as FromDate.
            HistoricalInspectionReportRequest historyRequest = new HistoricalInspectionReportRequest()
            {
                VesselId = this._vesselId,
                VstId = this._inspectionId,
                FromDate = this._inspectionStartDate,
                TplId = this._inspectionTemplateId,
                VrpId = this._inspectionTypeId,
                SectionId = this._sectionId,
                PtrId = this._ptrId
                
            };

            List<InspectionRatingHistoryDetail> history = null;

            try
            {
                history = await VMService.DataService.VesselServiceCoreAPI.GetInspectionRatingHistory(historyRequest, token);

            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown after the finally block lowers the busy counter, so the
                // rest of the method is skipped; other exceptions propagate the same way.
                throw;
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (history != null
                 && history.Any())
            {
                // Each returned detail becomes one view model sharing this tab's navigation
                // context.
                SectionRatingHistory = new SpecialisedObservableCollection<InspectionRatingHistoryDetailViewModel>(this.NavigationContext, history.Select(x => new InspectionRatingHistoryDetailViewModel(x, this.NavigationContext)));
                 
            }
            else
            {
                // With no history, an empty collection is shown and the questions are loaded
                // directly for the current rating id. InitialiseFindingsList then sees whatever
                // entry is still selected from a previous load, and it builds no findings view
                // when none is.
                SectionRatingHistory = new SpecialisedObservableCollection<InspectionRatingHistoryDetailViewModel>(NavigationContext);

                if (QuestionsList == null)
                    this.QuestionsList = new RatingQuestionCollectionViewModel(this.NavigationContext, this._vesselId, this._ratingId);

                this.QuestionsList.Refresh();

                this.InitialiseFindingsList();

            }


            // Selecting the first entry (null for an empty list) runs OnSelectedHistoryChanged
            // through the setter whenever the selection actually changes.
            SelectedSectionRatingHistory = SectionRatingHistory.FirstOrDefault();
        }
        /// <summary>
        /// Chooses the findings view for the selected entry: ReportFindingsList when it has a
        /// version number, FindingsList otherwise, and neither when nothing is selected. Each list
        /// is created once per selection from the vessel, the entry's VstId and the current rating
        /// id, then refreshed on every call.
        /// </summary>
        private void InitialiseFindingsList()
        {
            // The new report-findings list is shown for any entry with a version number.
            ShowNewReportFindingsList = SelectedSectionRatingHistory != null && SelectedSectionRatingHistory.VstVersionNo != null;

            if (SelectedSectionRatingHistory != null && SelectedSectionRatingHistory.VstVersionNo != null)
            {

                if (ReportFindingsList == null)
                {
                    // The parameter is built from the selected entry, so a list created here
                    // belongs to that entry; OnSelectedHistoryChanged disposes it before the next
                    // selection builds its own.
                    var findingsListNavigationParam = new InspectionNavigationParameter()
                    {
                        VesselId = this._vesselId,
                        InspectionId = SelectedSectionRatingHistory?.VstId,
                        RatingId = this._ratingId
                    };

                    ReportFindingsList = new ReportFindingsCollectionViewModel(this.NavigationContext, findingsListNavigationParam);
                }

                this.ReportFindingsList.Refresh();

            }
            else if (SelectedSectionRatingHistory != null)
            {

                if (FindingsList == null)
                {
                    // Same parameter shape as the versioned case, used for the older findings
                    // collection.
                    var findingsListNavigationParam = new InspectionNavigationParameter()
                    {
                        VesselId = this._vesselId,
                        InspectionId = SelectedSectionRatingHistory?.VstId,
                        RatingId = this._ratingId
                    };

                    FindingsList = new RatingFindingCollectionViewModel(this.NavigationContext, findingsListNavigationParam);
                }
                    

                this.FindingsList.Refresh();

            }
        }
        /// <summary>
        /// Called when [selected history changed].
        /// </summary>
        private void OnSelectedHistoryChanged()
        {

            // The selected entry's VisId becomes the rating id used by every request and list that
            // follows; clearing the selection sets it to null.
            _ratingId = SelectedSectionRatingHistory?.VisId;

        
            // All three lists are disposed and nulled because they are only created when null;
            // keeping them would reuse lists bound to the previous rating.
            if (QuestionsList != null)
            {
                QuestionsList.Cleanup();
                QuestionsList = null;
            }

            if (FindingsList != null)
            {
                FindingsList.Cleanup();
                FindingsList = null;
            }

            if (ReportFindingsList != null)
            {
                ReportFindingsList.Cleanup();
                ReportFindingsList = null;
            }

            // The load is started and its task discarded, so the setter returns at once and the
            // details arrive later.
            _ = GetSelectedRatingDetails();

        }
        /// <summary>
        /// Gets the selected rating details.
        /// </summary>
        /// <returns></returns>
        private async Task GetSelectedRatingDetails()
        {
            
            
              // Present details are awaited first, so questions and findings are only rebuilt
              // after that request finishes.
              await GetRatingsPresentDetails();

            // QuestionsList was nulled by the selection change, so it is normally recreated here
            // for the new rating id.
            if (QuestionsList == null)
                this.QuestionsList = new RatingQuestionCollectionViewModel(this.NavigationContext, this._vesselId, this._ratingId);

            this.QuestionsList.Refresh();

            InitialiseFindingsList();


        }


           
        

        /// <summary>
        /// Gets the ratings present details.
        /// </summary>
        /// <returns></returns>
        private async Task GetRatingsPresentDetails()
        {
            this.AddIsBusy();

            // Replaces the tab's current token with a new one for this request.
            this.ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            InspectionRatingPresentDetail result = null;

            InspectionRatingPresentRequest request = new InspectionRatingPresentRequest() { RatingId = _ratingId, VesselId = _vesselId};

            // Unlike the history load, cancellation here is swallowed, so the method carries on
            // and shows empty details.
            try
            {
                // The service is only called when both the vessel id and the rating id are
                // non-blank; otherwise result stays null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.RatingId))
                {

                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingPresentDetails(request, token);
                }


            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // PresentDetails is always replaced, either with the returned detail or with an empty
            // view model when the call was skipped, cancelled or returned nothing.
            if (result != null)
                PresentDetails = new InspectionRatingPresentDetailViewModel(result, this.NavigationContext);
            else
                PresentDetails = new InspectionRatingPresentDetailViewModel(this.NavigationContext);

        }


        #endregion


        #region Private Method



        /// <summary>
        /// Always true, so the command is never disabled.
        /// </summary>
        private bool CanNavigateViewPhotograph()
        {
            return true;
        }

        private void NavigateViewPhotograph()
        {
            this.VMService.ModuleNavigationService.Inspection.NavigateImageViewer(this.NavigationContext, GetPhotographParameters());
        }

        /// <summary>
        /// Gets the photograph parameters.
        /// </summary>
        /// <returns></returns>
        private InspectionNavigationParameter GetPhotographParameters()
        {




            // Opens the image viewer in view mode for the selected entry's VisId and VstId, both
            // null when nothing is selected, with this tab's ID as parent.
            return new InspectionNavigationParameter()
            {
                ParentId = this.ID,
                VesselId = _vesselId,
                RatingId = SelectedSectionRatingHistory?.VisId,
                SectionId = this._sectionId,
                Title = "View Photographs",
                InspectionId = this.SelectedSectionRatingHistory?.VstId,
                IsViewMode=true
            };




        }

        #endregion

        public override void Cleanup()
        {
            // Child view models are cleaned up through their fields, so no change notifications
            // are raised. The selected entry is cleaned up separately from the collection that
            // holds it.
            if(_questionsList!=null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }
            if (_presentDetails!=null)
            {
                _presentDetails.Cleanup();
                _presentDetails = null;
            }

            if(_findingsList!=null)
            {
                _findingsList.Cleanup();
                _findingsList = null;
            }

            if(_reportFindingsList!=null)
            {
                _reportFindingsList.Cleanup();
                _reportFindingsList = null;
            }

            if(_sectionRatingHistory!=null)
            {
                _sectionRatingHistory.Cleanup();
                _sectionRatingHistory = null;
            }

            if(_selectedSectionRatingHistory!=null)
            {
                _selectedSectionRatingHistory.Cleanup();
                _selectedSectionRatingHistory = null;
            }

           
            // The command and subscriber are dropped before the base cleanup, which runs last.
            _navigateViewPhotographCommand = null;
            OnTabSelected = null;

            base.Cleanup();
        }
    }
}
