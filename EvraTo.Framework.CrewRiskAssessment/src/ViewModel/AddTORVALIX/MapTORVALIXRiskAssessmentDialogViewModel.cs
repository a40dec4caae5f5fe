/*
 * Lets the user pick one office risk assessment to map, filtered by system/area and activity text,
 * and publishes the choice by messenger. Refresh stores the navigation parameter, then loads
 * system areas and assessments in parallel, preselects the area matching the type id and selects
 * the first assessment. Each new selection rebuilds the details pane and loads that assessment's
 * active hazards into it. Refresh, Search and the hazard load share the base class's single
 * current cancellation token, and each fetch adds to a busy count that CanSave checks. Save
 * rejects an assessment whose RagId is already in the shared hazard list; otherwise it closes the
 * dialog and sends the selection.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    public class MapTORVALIXRiskAssessmentDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private TorvalixRiskAssessmentDetailViewModel _selecteditem;
        private string _popUpOrigin;
        private string _saveButtonLabel;
        private MapTorvalixRiskAssessmentDetailsViewModel _detailsView;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        private SpecialisedObservableCollection<TorvalixRiskAssessmentDetailViewModel> _riskAssessmentList;
        private Lookup _selectedSystemArea;
        private string _activityDescription;
        private string _jobId;
        private string _typeId;
        private RelayCommand _saveCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        /// <summary>
        /// Hazard rows passed in through the navigation parameter, which Save compares by RagId
        /// with the selection. Stays null when the parameter carries another kind of object, and
        /// then no duplicate check happens.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> activityList;

        public TorvalixRiskAssessmentDetailViewModel SelectedItem
        {
            get
            {
                return _selecteditem;
            }
            set
            {
                // Set returns true only when the value actually changes, so picking the already
                // selected item does not reload its hazards.
                if (Set(() => SelectedItem, ref _selecteditem, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        public string SaveButtonLabel
        {
            get
            {
                return _saveButtonLabel;
            }
            set
            {
                Set(() => SaveButtonLabel, ref _saveButtonLabel, value);
            }
        }

        public MapTorvalixRiskAssessmentDetailsViewModel DetailsView
        {
            get
            {
                return _detailsView;
            }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        public SpecialisedObservableCollection<TorvalixRiskAssessmentDetailViewModel> RiskAssessmentList
        {
            get
            {
                return _riskAssessmentList;
            }
            set
            {
                Set(() => RiskAssessmentList, ref _riskAssessmentList, value);
            }
        }

        public Lookup SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                // A change of area re-queries CanSearch and CanSave.
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string ActivityDescription
        {
            get
            {
                return _activityDescription;
            }
            set
            {
                if (Set(() => ActivityDescription, ref _activityDescription, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Commands are built lazily; Cleanup nulls the fields, so the next read builds
                // fresh ones.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails, CanClearDetails));
            }
        }

        /// <summary>
        /// Outside the designer the dialog is filled only by Refresh; in design mode it gets a
        /// visible empty pane and an empty list.
        /// </summary>
        public MapTORVALIXRiskAssessmentDialogViewModel() : base("Map Risk Assessment", "Map Risk Assessment", null)
        {
            if (IsInDesignMode)
            {
                InitialiseData();
                RiskAssessmentList = new SpecialisedObservableCollection<TorvalixRiskAssessmentDetailViewModel>();
            }
        }

        protected override async void Refresh(object parameter)
        {
            // A null or differently typed parameter sets only the vessel and type ids to null; the
            // job id, origin, shared list and button label keep their earlier values.
            TorvalixNavigationParameter refreshParameter = parameter as TorvalixNavigationParameter;
            if (refreshParameter != null)
            {
                _vesselId = refreshParameter.VesselId;
                _jobId = refreshParameter.JobId;
                activityList = refreshParameter.SharedObject as SpecialisedObservableCollection<TorvalixHazardDetailViewModel>;
                _popUpOrigin = refreshParameter.PopupOrigin;
                _typeId = refreshParameter.TypeId;
                SaveButtonLabel = "Add";

            }
            else
            {
                _vesselId = null;
                _typeId = null;
            }
            // The pane created here is torn down again by CleanupDetails inside
            // FetchRiskAssessmentListAsync once that fetch finishes.
            InitialiseData();
            // Both parallel fetches below receive the same freshly created token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The type id serves both as the system-area filter of the first assessment query and
            // as the area to preselect; the activity filter starts empty.
            var dataList = Task.WhenAll(FetchSystemAreaListAsync(_vesselId, token),
                                FetchRiskAssessmentListAsync(_typeId, null, token));
            await dataList;

            // Selecting the first row runs OnSelectedItemChanged, which builds a new pane and
            // loads that row's hazards.
            if (RiskAssessmentList != null && RiskAssessmentList.Any())
            {
                SelectedItem = RiskAssessmentList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Only search and save have conditions that change; the clear command can always run and
        /// is not re-queried. The null checks skip commands not yet read or dropped by Cleanup.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private async Task FetchSystemAreaListAsync(string vesselId, CancellationToken token)
        {
            // The busy count is released in finally, so a cancelled or failed call does not leave
            // the dialog marked busy.
            AddIsBusy();

            List<Lookup> systemAreas = null;
            // Cancellation is swallowed and leaves systemAreas null; other exceptions propagate
            // after the busy count is released.
            try
            {
                systemAreas = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing result keeps the previous SystemAreaList instead of clearing it.
            if (systemAreas != null && systemAreas.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(systemAreas);
            }

            // Preselects the area whose Identifier equals the type id; with no match
            // SelectedSystemArea becomes null.
            if (_typeId != null && SystemAreaList != null)
            {
                SelectedSystemArea = SystemAreaList.FirstOrDefault(x => x.Identifier == _typeId);
            }
        }

        private void CreateValidations()
        {
            // The rule returns its message only while no area is chosen.
            AddPropertyValidation(() => SelectedSystemArea, () => SelectedSystemArea != null ? string.Empty : "System / Area cannot be blank.");
        }

        private bool CanSearch()
        {
            return true;
        }

        /// <summary>
        /// The fetch runs on its own after validation passes; Search returns before the list is
        /// replaced.
        /// </summary>
        private void Search()
        {
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                string systemAreaId = SelectedSystemArea != null ? SelectedSystemArea.Identifier : null;
                var dataList = FetchRiskAssessmentListAsync(systemAreaId, ActivityDescription, token);
            }
        }

        private async Task FetchRiskAssessmentListAsync(string systemAreaId, string activity, CancellationToken token)
        {
            List<GenericRiskAssessmentDetail> result = null;
            // Only active assessments are requested; the activity text goes as WorkActivityName
            // even when null.
            var request = new GenericRiskAssessmentRequestParameter
            {
                WorkActivityName = activity,
                ActiveStatus = true,
                SystemAreaIds = new List<string>()
            };

            // At most one area id is sent; a null id leaves SystemAreaIds empty, as when Refresh
            // runs without a type id.
            if (systemAreaId != null)
            {
                request.SystemAreaIds.Add(systemAreaId);
            }

            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.GetOfficeGenericRiskAssessment(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old pane, list and selection are cleaned up before the result is applied, even
            // after a cancellation, so a cancelled fetch leaves the dialog with no list.
            CleanupDetails();

            if (result != null && result.Any())
            {
                // Each office record is copied into a detail entity under new names, e.g. RagRef
                // becomes RefNumber and RiskCount becomes MaxRiskCount.
                List<TorvalixRiskAssessmentDetail> riskList = (from risk in result
                                                          select new TorvalixRiskAssessmentDetail
                                                          {
                                                              Interval = risk.RagInterval,
                                                              LastAssessment = risk.RagLastUpdatedOn,
                                                              MaxRiskCount = risk.RiskCount,
                                                              MaxRiskFactorDescription = risk.RagResidualRisk,
                                                              Originator = risk.RagUpdatedSite,
                                                              RagId = risk.RagId,
                                                              SystemAreaDescription = risk.SystemAreaDescription,
                                                              SystemAreaId = risk.SystemAreaId,
                                                              WorkActivityDescription = risk.RagActivity,
                                                              RefNumber = risk.RagRef
                                                          }).ToList();
                if (riskList != null && riskList.Any())
                {
                    // The selection is not set here, so after a search the user picks a row; only
                    // Refresh selects the first one itself.
                    RiskAssessmentList = new SpecialisedObservableCollection<TorvalixRiskAssessmentDetailViewModel>
                        (riskList.Select(x => new TorvalixRiskAssessmentDetailViewModel(x, NavigationContext, false)));
                }
            }
            else
            {
                // The selection is already null after CleanupDetails, so Set reports no change and
                // no hazard load starts.
                SelectedItem = null;
            }
        }

        /// <summary>
        /// The details pane is rebuilt on every selection. A later selection, a search or closing
        /// the dialog can replace or tear down the pane and the selection while the hazards load;
        /// the fetch then leaves them alone.
        /// </summary>
        private async void OnSelectedItemChanged()
        {
            // Also runs when the selection becomes null, e.g. from CleanupDetails; then only the
            // command states are refreshed.
            if (RiskAssessmentList != null && SelectedItem != null)
            {
                // Selection and new pane are captured before the await so the ReferenceEquals
                // check after it can tell whether either was replaced meanwhile.
                var selectedItem = SelectedItem;
                var detailsView = new MapTorvalixRiskAssessmentDetailsViewModel(NavigationContext);
                DetailsView = detailsView;

                if (DetailsView != null)
                {
                    // Marking the pane busy before RaiseCommandChanges makes CanSave false until
                    // the hazards arrive.
                    DetailsView.AddIsBusy();
                    RaiseCommandChanges();

                    List<GenericHazardsDetail> hazardList = new List<GenericHazardsDetail>();
                    try
                    {
                        // The hazard load takes over the same current-token slot that Refresh and
                        // Search use.
                        ReleaseCurrentCancelationToken();
                        hazardList = await VMService.DataService.CrewingDataserviceAPI.GetOfficeHazardDetailList(SelectedItem.RagId, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // Uses the captured pane, since DetailsView may by now point to another
                        // pane or be null.
                        detailsView.RemoveIsBusy();
                    }

                    if (!ReferenceEquals(DetailsView, detailsView) || !ReferenceEquals(SelectedItem, selectedItem))
                    {
                        return;
                    }

                    // A null or empty result leaves the item's hazard lists as they were, yet the
                    // pane is still shown and the selection message still sent.
                    if (hazardList != null && hazardList.Any())
                    {
                        // Inactive hazards are dropped; the initial and current likelihood,
                        // severity and risk fields come from the same source values, and
                        // IsApplicableForCrew is true only for RghLevel 1, so level 2 maps to
                        // false.
                        List<TorvalixHazardDetail> torvalixHazardList = (from hazard in hazardList
                                                               where hazard.RghActive
                                                               select new TorvalixHazardDetail
                                                               {
                                                                   Consequences = hazard.RghConsequences,
                                                                   ControlMeasures = hazard.RghControls,
                                                                   Description = hazard.RghDescription,
                                                                   HazardActive = hazard.RghActive,
                                                                   InitialLikelihoodDescription = hazard.RghLikelihoodDescription,
                                                                   InitialLikelihoodId = hazard.RghLikelihood,
                                                                   InitialRiskCount = hazard.RghRiskCount,
                                                                   InitialRiskFactorDescription = hazard.RghRiskFactor,
                                                                   InitialSeverityDescription = hazard.RghSeverityDescription,
                                                                   InitialSeverityId = hazard.RghSeverity,
                                                                   LikelihoodDescription = hazard.RghLikelihoodDescription,
                                                                   LikelihoodId = hazard.RghLikelihood,
                                                                   RagId = hazard.RagId,
                                                                   ReportedDate = hazard.RghUpdatedOn,
                                                                   RghId = hazard.RghId,
                                                                   RiskCount = hazard.RghRiskCount,
                                                                   RiskFactorDescription = hazard.RghRiskFactor,
                                                                   SeverityDescription = hazard.RghSeverityDescription,
                                                                   SeverityId = hazard.RghSeverity,
                                                                   IsApplicableForCrew = hazard.RghLevel == 1 ? true : false,
                                                                   GenericHazardAnswerDetails = hazard.GenericHazardAnswerDetails
                                                               }).ToList();

                        // The hazards are stored on the underlying entity as well as on the item's
                        // bindable list.
                        SelectedItem.Entity.HazardList = torvalixHazardList;
                        SelectedItem.HazardList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>
                            (torvalixHazardList.Select(x => new TorvalixHazardDetailViewModel(x, NavigationContext, false)));
                    }

                    DetailsView.IsVisible = true;
                    // Receivers get the selection tagged with this dialog's navigation context id,
                    // or null when there is no context.
                    Messenger.Default.Send(new SelectionMessage<TorvalixRiskAssessmentDetailViewModel>(SelectedItem, NavigationContext?.ID, null));
                }
            }
            // Reached on the null-selection path and after a completed load; the early return
            // above skips it.
            RaiseCommandChanges();
        }

        private void InitialiseData()
        {
            // The pane starts visible and empty until a selection replaces it.
            DetailsView = new MapTorvalixRiskAssessmentDetailsViewModel(NavigationContext)
            {
                IsVisible = true
            };
        }

        private bool CanSave()
        {
            // Save is blocked while any dialog fetch runs, while no row is selected, or while the
            // current pane is loading hazards.
            return !IsBusy && SelectedItem != null && (DetailsView == null || !DetailsView.IsBusy);
        }
        private void Save()
        {
            // An assessment whose RagId is already in the shared hazard list raises an alert and
            // keeps the dialog open.
            if (activityList != null && activityList.Any(x => x.RagId == SelectedItem.RagId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Critical, "Selected RA is already mapped.");
            }
            else
            {
                // The dialog closes before the selection is sent.
                CloseAfterSave();
                // The message token picks the receiver. Only the job-creation origin gets
                // "TORVALIX_RiskAssessmentMapped"; every other origin, including null, gets the browse
                // token.
                Messenger.Default.Send(SelectedItem, _popUpOrigin == "TORVALIX_CreateJobView" ? "TORVALIX_RiskAssessmentMapped" : "TORVALIX_BrowseMapRiskAssessmentView");
            }
        }

        private bool CanClearDetails()
        {
            return true;
        }

        private void ClearDetails()
        {
            // Clears the filters only; the list keeps the last result until the next search.
            ActivityDescription = null;
            SelectedSystemArea = null;
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Cleared while the command fields still exist, so its RaiseCommandChanges reaches
            // them before they are dropped.
            SelectedSystemArea = null;
            _saveCommand = null;
            _searchCommand = null;
            _clearCommand = null;

            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            // Pane, list and selection are released the same way a new search result releases
            // them.
            CleanupDetails();
            base.Cleanup();
        }

        private void CleanupDetails()
        {
            // Each part is cleaned and nulled only if present, so repeated calls from fetches and
            // Cleanup do no double work.
            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }

            if (RiskAssessmentList != null)
            {
                RiskAssessmentList.Cleanup();
                RiskAssessmentList = null;
            }

            // Nulling the selection last runs OnSelectedItemChanged with no item, which only
            // refreshes command states.
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
        }
    }

}
