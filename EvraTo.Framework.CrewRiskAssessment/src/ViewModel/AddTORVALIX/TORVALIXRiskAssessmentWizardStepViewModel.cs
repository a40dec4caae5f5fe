/*
 * Drives the risk assessment step of a job wizard, keeping a list of rows in which each mapped
 * risk assessment becomes a group row holding its hazards, plus one "Additional Job Hazards" group
 * for hazards entered by hand. The constructor loads the risk type and answer type lookups in
 * parallel and only then rebuilds the rows from the saved job entity in SharedData. Rows change
 * through messenger replies from the add and edit dialogs, through map replies, and through the
 * unmap and delete commands, and each change refreshes the hazard count, row visibility and
 * command states. GoNext copies rows with active hazards and the overall risk into SharedData,
 * while SetSharedData writes rows back into the entity and soft-deletes what the user removed.
 * Cleanup unregisters the messenger handlers and releases the lists and child view models.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper;
using GalaSofMessenger = GalaSoft.MvvmLight.Messaging.Messenger;
using NavigationParam = EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// SharedData is the TorvalixJobDetailViewModel given to the constructor; its Entity is read
    /// when rows are built in SetHazardDetails and written back by SetSharedData, and its
    /// WorkActivityList and HazardCount are replaced by GoNext.
    /// </summary>
    public class TORVALIXRiskAssessmentWizardStepViewModel : WizardStepViewModel<TorvalixJobDetailViewModel>
    {
        /// <summary>
        /// Every risk type from the lookup, not filtered by type code; used to fill likelihood,
        /// severity and risk factor definitions, to answer OnRiskTypeDetailRequested, and passed to
        /// the answer details dialog. Stays null until FetchRiskTypesAsync gets a non-empty
        /// response.
        /// </summary>
        List<RiskTypeDetailViewModel> _allRiskTypes;
        private List<GenericHazardAnswerType> _answerTypes;

        private bool _isShowDetails;
        private TORVALIXHazardDetailsDialogViewModel _detailsView;

        #region Properties

        /// <summary>
        /// Null while the lookup loads and after a cancelled load; SetHazardDetails substitutes an
        /// empty list when it is null, so hazards then get no answer types.
        /// </summary>
        public List<GenericHazardAnswerType> AnswerTypes
        {
            get => _answerTypes;
            set => Set(() => AnswerTypes, ref _answerTypes, value);
        }

        /// <summary>
        /// True while the selected row shows hazard details; set together with
        /// DetailsView.IsVisible in SelectedWorkActivityChanged.
        /// </summary>
        public bool IsShowDetails
        {
            get => _isShowDetails;
            set => Set(() => IsShowDetails, ref _isShowDetails, value);
        }

        /// <summary>
        /// Created in the constructor; SelectedWorkActivityChanged creates another only if this is
        /// null. Its ShowDetailsMenu items are copied into the context menu for hazard rows.
        /// </summary>
        public TORVALIXHazardDetailsDialogViewModel DetailsView
        {
            get => _detailsView;
            set => Set(() => DetailsView, ref _detailsView, value);
        }

        /// <summary>
        /// Top-level rows: one group row per mapped risk assessment and at most one "Additional Job
        /// Hazards" group, each holding hazards in ActiveHazards. Replaced wholesale by
        /// SetHazardDetails and set to null by Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _workActivityList;

        public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> WorkActivityList
        {
            get => _workActivityList;
            set => Set(() => WorkActivityList, ref _workActivityList, value);
        }

        private TorvalixHazardDetailViewModel _selectedWorkActivity;

        /// <summary>
        /// The selection can be a group row or a hazard inside a group, which is why the command
        /// checks test RiskArea, ParentId and ActiveHazards. Assigning the same instance again
        /// makes Set return false, so the menu and details are not refreshed.
        /// </summary>
        public TorvalixHazardDetailViewModel SelectedWorkActivity
        {
            get => _selectedWorkActivity;
            set
            {
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    SelectedWorkActivityChanged();
                }
            }
        }

        /// <summary>
        /// Total number of active hazards across all rows, recomputed by UpdateHazardCount after
        /// every change to the rows.
        /// </summary>
        private int _hazardCount;

        public int HazardCount
        {
            get => _hazardCount;
            set => Set(() => HazardCount, ref _hazardCount, value);
        }

        /// <summary>
        /// Rebuilt from scratch on each selection change, so its items depend only on the kind of
        /// row currently selected.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;

        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get => _masterContextMenu;
            set => Set(() => MasterContextMenu, ref _masterContextMenu, value);
        }

        /// <summary>
        /// Set to true when the selection changes and back to false after rows are rebuilt from the
        /// entity.
        /// </summary>
        private bool isExpanded = false;

        public bool IsExpanded
        {
            get => isExpanded;
            set => Set(() => IsExpanded, ref isExpanded, value);
        }
        private KPI _riskColor;

        public KPI RiskColor
        {
            get => _riskColor;
            set => Set(() => RiskColor, ref _riskColor, value);
        }

        private string _riskDescription;

        public string RiskDesription
        {
            get => _riskDescription;
            set => Set(() => RiskDesription, ref _riskDescription, value);
        }

        /// <summary>
        /// Filled by FetchRiskTypesAsync with the RAT_Type 3 entries ordered by RAT_Risk; left
        /// unchanged when the response holds no entry of that type.
        /// </summary>
        private List<RiskTypeDetailViewModel> _likelihoodTypes;

        public List<RiskTypeDetailViewModel> LikelihoodTypes
        {
            get => _likelihoodTypes;
            set => Set(() => LikelihoodTypes, ref _likelihoodTypes, value);
        }

        /// <summary>
        /// The RAT_Type 4 entries of the lookup, ordered by RAT_Risk, with the same fill rule as
        /// LikelihoodTypes.
        /// </summary>
        private List<RiskTypeDetailViewModel> _severityTypes;

        public List<RiskTypeDetailViewModel> SeverityTypes
        {
            get => _severityTypes;
            set => Set(() => SeverityTypes, ref _severityTypes, value);
        }

        /// <summary>
        /// The RAT_Type 5 entries of the lookup, ordered by RAT_Risk, with the same fill rule as
        /// LikelihoodTypes.
        /// </summary>
        private List<RiskTypeDetailViewModel> _riskTypes;

        public List<RiskTypeDetailViewModel> RiskTypes
        {
            get => _riskTypes;
            set => Set(() => RiskTypes, ref _riskTypes, value);
        }

        #endregion Properties

        private RelayCommand _mapRiskAssessmentCommand;

        /// <summary>
        /// Each command is created on first read of its property; Cleanup sets the backing fields
        /// to null, so a later read builds a new command.
        /// </summary>
        public RelayCommand MapRiskAssessmentCommand
        {
            get { return _mapRiskAssessmentCommand ?? (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment)); }
        }

        private RelayCommand _removeRiskAssessmentCommand;

        public RelayCommand RemoveRiskAssessmentCommand
        {
            // Enabled only for a mapped risk assessment group row, as checked by
            // CanRemoveRiskAssessment.
            get { return _removeRiskAssessmentCommand ?? (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment)); }
        }

        private RelayCommand _addHazardCommand;

        public RelayCommand AddHazardCommand
        {
            get { return _addHazardCommand ?? (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard)); }
        }

        private RelayCommand _editHazardCommand;

        public RelayCommand EditHazardCommand
        {
            get { return _editHazardCommand ?? (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard)); }
        }

        private RelayCommand _removeHazardCommand;

        public RelayCommand RemoveHazardCommand
        {
            // Enabled only for a hazard inside the additional group; the predicate matches
            // CanEditHazard.
            get { return _removeHazardCommand ?? (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemovehazard)); }
        }

        private RelayCommand<string> _setSelectedRowCommand;

        public RelayCommand<string> SetSelectedRowCommand
        {
            // The string argument is matched against row RiskArea values by ShowDetails.
            get { return _setSelectedRowCommand ?? (_setSelectedRowCommand = new RelayCommand<string>(ShowDetails)); }
        }

        private RelayCommand _hazardsIdentificationCommand;

        public RelayCommand HazardsIdentificationCommand
        {
            get { return _hazardsIdentificationCommand ?? (_hazardsIdentificationCommand = new RelayCommand(HazardsIdentification)); }
        }
        /// <summary>
        /// Registers the reply handlers, creates the empty row list and details view, then starts
        /// the lookup loads that end by rebuilding rows for a saved job.
        /// </summary>
        public TORVALIXRiskAssessmentWizardStepViewModel(INavigationContext context, System.Action raiseCommandChanges, TorvalixJobDetailViewModel sharedData, int stepNumber)
            : base(context, "Risk Assessment", raiseCommandChanges, sharedData, stepNumber)
        {
            // The tokens for added and edited hazards are the same strings that AddHazard and
            // EditHazard pass as PopupOrigin; Cleanup unregisters all three with the same tokens
            // and handlers.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<TorvalixRiskAssessmentDetailViewModel>(this, "TORVALIX_RiskAssessmentMapped", RiskAssessmentMapped);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<TorvalixHazardDetail>(this, "TORVALIX_HazardAdded", HazardAdded);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<TorvalixHazardDetail>(this, "TORVALIX_HazardEdited", HazardEdited);
            WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(NavigationContext);
            DetailsView = new TORVALIXHazardDetailsDialogViewModel(NavigationContext, false);

            HazardCount = 0;
            // Any earlier token is released before a new one is created, and the new token is
            // shared by both lookup calls so they can be cancelled together.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A constructor cannot await, so the rows are built in the completion callback; this
            // order means SetHazardDetails runs only after AnswerTypes and _allRiskTypes have been
            // loaded or have failed to load.
            var execute = FetchLookupDetailsAsync(
              () =>
              {
                  // Only a job that already has a JobId is loaded from the entity; a new job
                  // starts with the empty list created above.
                  if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JobId))
                  {
                      SetHazardDetails();
                  }
              }, token);
        }

        /// <summary>
        /// Requires at least one row; a row counts here even if it has no active hazards.
        /// </summary>
        public override bool CanGoNext()
        {
            return WorkActivityList != null && WorkActivityList.Any();
        }

        /// <summary>
        /// Publishes the step's result into SharedData: only rows with at least one active hazard
        /// are kept, the total hazard count is recomputed, and the overall risk description and KPI
        /// are derived from the highest hazard risk factor before moving on.
        /// </summary>
        public override void GoNext()
        {
            // A fresh collection on each call means going forward twice does not add the same rows
            // twice.
            SharedData.WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(NavigationContext);
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (var risk in WorkActivityList)
                {
                    if (risk.ActiveHazards != null && risk.ActiveHazards.Any())
                    {
                        SharedData.WorkActivityList.Add(risk);
                    }
                }

                // Reset before summing; rows with null ActiveHazards add 0, so the total matches
                // the rows kept above.
                SharedData.HazardCount = 0;

                foreach (var risk in WorkActivityList)
                {
                    SharedData.HazardCount += risk.ActiveHazards != null ? risk.ActiveHazards.Count() : 0;
                }
             
            }

            if (SharedData != null && SharedData.WorkActivityList != null && SharedData.WorkActivityList.Any())
            {
                // An id that does not parse to a RiskFactorKeyValue falls back to Low for both the
                // description and the KPI, and a blank id leaves the previous overall values in
                // place.
                var riskFactorId = SharedData.WorkActivityList.GetMaxHazardRiskFactorId();
                if (!string.IsNullOrWhiteSpace(riskFactorId))
                {
                    var riskFactorKeyValue = ((int?)(riskFactorId.TryGetEnumById<RiskFactorKeyValue>())).GetValueOrDefault((int)(RiskFactorKeyValue.Low));
                    SharedData.OverAllRiskFactorDescription = (riskFactorId.TryGetEnumById<RiskFactorKeyValue>()).GetValueOrDefault(RiskFactorKeyValue.Low).GetDescription();
                    // GetRiskColor groups the integer value in pairs, so a value of 5 gives
                    // KPI.High and a value of 3 gives KPI.Medium.
                    SharedData.OverAllRiskFactorKPI = GetRiskColor(riskFactorKeyValue);
                }
            }
            // Called last so the next step sees the SharedData values written above.
            base.GoNext();
        }

        /// <summary>
        /// Clears the dirty flags of the details view, every row, the selected row and every menu
        /// item before the base step clears its own.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (DetailsView != null)
            {
                DetailsView.ClearIsDirty();
            }

            if (WorkActivityList != null)
            {
                WorkActivityList.ToList()
                    .ForEach(x => x.ClearIsDirty());
            }

            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.ClearIsDirty();
            }

            if (MasterContextMenu != null)
            {
                MasterContextMenu.ToList()
                    .ForEach(x => x.ClearIsDirty());
            }
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Refreshes commands, then decides whether the selection shows hazard details, and
        /// rebuilds the context menu for the kind of row selected.
        /// </summary>
        private void SelectedWorkActivityChanged()
        {
            // The remove and edit predicates read SelectedWorkActivity, so their CanExecute must
            // be re-evaluated on each change.
            RaiseCommandChange();
            IsExpanded = true;

            if (DetailsView == null)
            {
                DetailsView = new TORVALIXHazardDetailsDialogViewModel(NavigationContext, true);
            }
            if (SelectedWorkActivity != null)
            {
                // The test reduces to "no RiskArea, or no ActiveHazards": hazards and empty group
                // rows show details, while a group row with hazards hides them.
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) || (!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null))
                {
                    IsShowDetails = true;
                    DetailsView.IsVisible = true;
                    if (_allRiskTypes != null)
                    {
                        // Definitions are looked up by id for severity and likelihood but by
                        // description for the risk factor; with no match FirstOrDefault leaves the
                        // definition null.
                        SelectedWorkActivity.SeverityDefinition = _allRiskTypes.Where(x => x.RAT_ID == SelectedWorkActivity.SeverityId).Select(x => x.RAT_Definition).FirstOrDefault();
                        SelectedWorkActivity.LikelihoodDefinition = _allRiskTypes.Where(x => x.RAT_ID == SelectedWorkActivity.LikelihoodId).Select(x => x.RAT_Definition).FirstOrDefault();
                        SelectedWorkActivity.RiskFactorDefinition = _allRiskTypes.Where(x => x.RAT_Description == SelectedWorkActivity.RiskFactorDescription).Select(x => x.RAT_Definition).FirstOrDefault();
                    }
                    // Listeners get the selected hazard together with the navigation context ID,
                    // which is null when there is no context.
                    GalaSofMessenger.Default.Send(new SelectionMessage<TorvalixHazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID));
                }
                else
                {
                    IsShowDetails = false;
                    DetailsView.IsVisible = false;
                    // A null selection is sent for group rows so listeners clear what they showed
                    // for the last hazard.
                    GalaSofMessenger.Default.Send(new SelectionMessage<TorvalixHazardDetailViewModel>(null, NavigationContext?.ID));
                }

                if (MasterContextMenu == null)
                {
                    MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
                }
                // Cleared first so items from the previous selection never remain.
                MasterContextMenu.Clear();
                // Three cases: a mapped group row gets Unmap; a hazard of a mapped group, whose
                // ParentId is its description, gets the details items; an additional hazard gets
                // Edit, Delete and the details items. The additional group row itself matches none
                // of them, so its menu stays empty.
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards"))
                {
                    MasterContextMenu.Add(new MenuItem() { Label = " Unmap RA", Command = RemoveRiskAssessmentCommand, Icon = new ResourceIcon("RemoveGeometry") });
                }
                else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.ParentId.Equals("Additional Job Hazards"))
                {
                    if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                    {
                        MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                    }
                }
                else if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null)
                {
                    MasterContextMenu.Add(new MenuItem() { Label = " Edit Additional Hazard", Command = EditHazardCommand, Icon = new ResourceIcon("EditGeometry") });
                    MasterContextMenu.Add(new MenuItem() { Label = " Delete Additional Hazard", Command = RemoveHazardCommand, Icon = new ResourceIcon("RemoveGeometry") });
                    if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                    {
                        MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                    }
                }
            }
        }

        /// <summary>
        /// Runs both lookups at once and calls onCompleted after both finish, including after
        /// cancellation, since each fetch swallows OperationCanceledException. Any other exception
        /// ends the task before onCompleted runs.
        /// </summary>
        public async Task FetchLookupDetailsAsync(
          System.Action onCompleted, CancellationToken token)
        {
            await Task.WhenAll(
                FetchRiskTypesAsync(token),
                FetchAnswerTypesAsync(token)
            );

            onCompleted?.Invoke();
        }

        private async Task FetchAnswerTypesAsync(CancellationToken token)
        {
            // Reset first so a cancelled load leaves null rather than a list from an earlier load.
            AnswerTypes = null;
            // AddIsBusy is matched by RemoveIsBusy in finally, so the busy state is released on
            // success, cancellation and error alike.
            AddIsBusy();
            try
            {
                AnswerTypes = await VMService.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task FetchRiskTypesAsync(CancellationToken token)
        {
            // Stays null on cancellation, which skips the processing below and keeps the lookups
            // as they were.
            List<RiskTypeDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXRiskTypeDetails(token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // These RAT_Type values split the single lookup response into the likelihood,
                // severity and risk lists.
                var LikelihoodTypeCode = 3;
                var SeverityTypeCode = 4;
                var RiskTypeCode = 5;
                // Every entry is wrapped, so _allRiskTypes also keeps types outside the three
                // codes for definition lookups.
                _allRiskTypes = response.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();
                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == LikelihoodTypeCode))
                {
                    LikelihoodTypes = _allRiskTypes.Where(x => x.RAT_Type == LikelihoodTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }
                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == SeverityTypeCode))
                {
                    SeverityTypes = _allRiskTypes.Where(x => x.RAT_Type == SeverityTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }
                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == RiskTypeCode))
                {
                    RiskTypes = _allRiskTypes.Where(x => x.RAT_Type == RiskTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }
            }
        }

        /// <summary>
        /// Marks a row as showing risk only when it has at least one active hazard; a row whose
        /// ActiveHazards is null or empty gets false.
        /// </summary>
        private void UpdateHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (var workActivity in WorkActivityList)
                {
                    workActivity.IsRiskVisible = workActivity.ActiveHazards != null && workActivity.ActiveHazards.Any();
                }
            }
        }

        /// <summary>
        /// Rebuilds all rows from the saved entity: one group row per non-deleted risk assessment,
        /// then one "Additional Job Hazards" group for the non-deleted additional hazards, after
        /// which the first row is selected and counts, visibility and commands are refreshed.
        /// </summary>
        private void SetHazardDetails()
        {
            // Replacing the collection drops any rows added before the lookups finished.
            WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(NavigationContext);
            if (SharedData.Entity.RiskAssessments != null && SharedData.Entity.RiskAssessments.Any())
            {
                foreach (var risk in SharedData.Entity.RiskAssessments.Where(x => !x.IsDeleted))
                {
                    var torvalixRisk = new TorvalixRiskAssessmentDetailViewModel(risk, NavigationContext, false);
                    if (torvalixRisk.WorkActivity != null && torvalixRisk.WorkActivity.Hazards != null && torvalixRisk.WorkActivity.Hazards.Any())
                    {
                        torvalixRisk.WorkActivity.Hazards.ToList()
                            .ForEach(hazard =>
                            {
                                // Each hazard is limited to the answer types of its own type. If
                                // AnswerTypes did not load, no answer types are offered.
                                var selectedAnswerType = hazard.Entity.GetHazardAnswerType(AnswerTypes);
                                hazard.AnswerTypes = (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAnswerType).ToList();
                                hazard.UpdateIsAnswerTypeValid();
                                // These handlers connect each hazard back to this step for risk
                                // type lookups and for opening the answer dialogs;
                                // InitSelectedValues runs last, after answer types and handlers
                                // are in place.
                                hazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                                hazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;
                                hazard.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;
                                hazard.InitSelectedValues();
                            });
                    }
                    // The row is added even when the assessment has no hazards.
                    WorkActivityList.Add(torvalixRisk.WorkActivity);
                    IsExpanded = false;
                }
            }

            if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
            {
                // The group row has no ParentId and the RiskArea "Additional Job Hazards";
                // RemoveHazard and HazardAdded find the group by exactly these values.
                var newHazName = new TorvalixHazardDetailViewModel(NavigationContext, false);
                var ActiveHazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
                foreach (var hazard in SharedData.Entity.AdditionalHazardList.Where(h => !h.IsDeleted))
                {
                    var hazardVM = new TorvalixHazardDetailViewModel(hazard, NavigationContext, false)
                    {
                        ParentId = "Additional Job Hazards",
                    };
                    var selectedAnswerType = hazard.GetHazardAnswerType(AnswerTypes);
                    hazardVM.AnswerTypes = (AnswerTypes ?? new List<GenericHazardAnswerType>()).Where(x => x.RhtType == selectedAnswerType).ToList();
                    hazardVM.UpdateIsAnswerTypeValid();
                    hazardVM.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                    hazardVM.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;
                    hazardVM.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;
                    hazardVM.InitSelectedValues();
                    ActiveHazards.Add(hazardVM);
                }
                newHazName.ActiveHazards = ActiveHazards;
                // Hazards and ActiveHazards refer to the same collection, so a hazard removed from
                // ActiveHazards is gone from Hazards too.
                newHazName.Hazards = newHazName.ActiveHazards;
                // Group totals are computed only after every hazard has been added.
                newHazName.UpdateAvgCountAndMaxRiskByActiveHazards();
                newHazName.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(newHazName);
            }
            IsExpanded = false;
            // Selecting the first row runs SelectedWorkActivityChanged when it differs from the
            // current selection.
            SelectedWorkActivity = WorkActivityList.FirstOrDefault();
            UpdateHazardCount();
            UpdateHazardsVisibility();
            // RaiseCommandChanges is a different call from RaiseCommandChange below, which only
            // refreshes the three selection-based commands of this class.
            RaiseCommandChanges();
        }

        private void HazardsIdentification()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationHazardsIdentification(NavigationContext);
        }

        /// <summary>
        /// A blank id changes nothing; an id that matches no row sets the selection to null.
        /// </summary>
        private void ShowDetails(string workActivityId)
        {
            if (!string.IsNullOrWhiteSpace(workActivityId))
            {
                SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.RiskArea == workActivityId);
            }
        }

        /// <summary>
        /// After confirmation removes the selected additional hazard from the group, selects the
        /// group, and removes the group row when it has no hazards left.
        /// </summary>
        private void RemoveHazard()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", isConfirmed =>
            {
                // A dismissed dialog gives null, which counts as not confirmed.
                if (isConfirmed == true)
                {
                    WorkActivityList.FirstOrDefault(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").ActiveHazards.Remove(SelectedWorkActivity);
                    // Selecting the group also rebuilds the menu and hides details, since the
                    // group is a row with ActiveHazards.
                    SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards");
                    // With one hazard in the group, removing it leaves the group empty, so the
                    // whole "Additional Job Hazards" row is taken out of the list.
                    if (!SelectedWorkActivity.ActiveHazards.Any())
                    {
                        WorkActivityList.Remove(SelectedWorkActivity);
                    }
                    if (SelectedWorkActivity != null)
                    {
                        SelectedWorkActivity.UpdateAvgCountAndMaxRiskByActiveHazards();
                    }
                    UpdateHazardCount();
                    UpdateHazardsVisibility();
                    RaiseCommandChanges();
                }
            });
        }

        /// <summary>
        /// True only for a hazard inside the additional group: no RiskArea, no child hazards, and
        /// ParentId equal to "Additional Job Hazards".
        /// </summary>
        private bool CanRemovehazard()
        {
            return SelectedWorkActivity != null
                && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                && SelectedWorkActivity.ActiveHazards == null
                && SelectedWorkActivity.ParentId == "Additional Job Hazards";
        }

        /// <summary>
        /// Re-evaluates the three commands whose CanExecute depends on SelectedWorkActivity.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (RemoveRiskAssessmentCommand != null)
            {
                RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();
            }
            if (RemoveHazardCommand != null)
            {
                RemoveHazardCommand.RaiseCanExecuteChanged();
            }
            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Applies the edit dialog's reply to SelectedWorkActivity, which is the hazard whose
        /// entity EditHazard passed, then refreshes the group totals, counts and commands; a null
        /// payload or null selection is ignored.
        /// </summary>
        private void HazardEdited(TorvalixHazardDetail hazardEdited)
        {
            if (hazardEdited != null && SelectedWorkActivity != null)
            {
                SelectedWorkActivity.ReportedDate = hazardEdited.ReportedDate;
                SelectedWorkActivity.Description = hazardEdited.Description;
                SelectedWorkActivity.Consequences = hazardEdited.Consequences;
                SelectedWorkActivity.ControlMeasures = hazardEdited.ControlMeasures;
                SelectedWorkActivity.HazardActive = true;

                SelectedWorkActivity.InitialLikelihoodDescription = hazardEdited.InitialLikelihoodDescription;
                SelectedWorkActivity.InitialSeverityDescription = hazardEdited.InitialSeverityDescription;
                SelectedWorkActivity.InitialLikelihoodId = hazardEdited.InitialLikelihoodId;
                SelectedWorkActivity.InitialSeverityId = hazardEdited.InitialSeverityId;
                SelectedWorkActivity.InitialRiskFactorDescription = hazardEdited.InitialRiskFactorDescription;
                // The initial risk color comes from the first character of
                // InitialRiskFactorDescription read as a number; a description starting with "4"
                // gives 4 and so KPI.Medium.
                SelectedWorkActivity.InitialRiskColor = GetRiskColor(System.Convert.ToInt32(hazardEdited.InitialRiskFactorDescription.Substring(0, 1)));
                SelectedWorkActivity.ParentId = "Additional Job Hazards";
                SelectedWorkActivity.IsApplicableForCrew = hazardEdited.IsApplicableForCrew;
                SelectedWorkActivity.Entity.AdditionalHazardAnswerDetails = hazardEdited.AdditionalHazardAnswerDetails;
                // Runs before JahLevel is copied because UpdateCrewHazardAnswer compares the
                // hazard's old level with the edited one; copying the level first would make the
                // change undetectable.
                UpdateCrewHazardAnswer(SelectedWorkActivity, hazardEdited);
                SelectedWorkActivity.JahLevel = hazardEdited.JahLevel;
                SelectedWorkActivity.RhtId = hazardEdited.RhtId;
                // A hazard inside a group updates the group's totals through Parent.
                if (SelectedWorkActivity.Parent != null)
                {
                    SelectedWorkActivity.Parent.UpdateAvgCountAndMaxRiskByActiveHazards();
                }
                SelectedWorkActivity.UpdateIsAnswerTypeValid();
                SelectedWorkActivity.InitSelectedValues();
                UpdateHazardCount();
                UpdateHazardsVisibility();
                RaiseCommandChanges();
                // The selection is sent again so listeners show the edited values.
                GalaSofMessenger.Default.Send(new SelectionMessage<TorvalixHazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID));
            }
        }

        /// <summary>
        /// Acts only when the hazard's JahLevel changes, with null read as 0. Selected answer,
        /// likelihood, severity and risk are cleared; for level 1 each crew member gets an answer,
        /// and for any other level crew answers are dropped or flagged deleted.
        /// </summary>
        private void UpdateCrewHazardAnswer(TorvalixHazardDetailViewModel target, TorvalixHazardDetail updatedValue)
        {
            if (target.JahLevel.GetValueOrDefault() != updatedValue.JahLevel.GetValueOrDefault())
            {
                target.SelectedAnswer = null;
                target.SelectedLikelihood = null;
                target.SelectedSeverity = null;
                target.SelectedRisk = null;

                // True for every level but 1, null included; such hazards keep no per-crew
                // answers.
                var isLevelJobHazard = updatedValue.JahLevel.GetValueOrDefault() != 1;

                if (target?.Entity != null && target.Entity.HazardAnswerDetails == null)
                {
                    // Creates the answer list so answers can be added for a level 1 hazard.
                    target.Entity.HazardAnswerDetails = new List<TorvalixHazardAnswerDetail>();
                }

                if (target?.Entity?.HazardAnswerDetails != null)
                {
                    if (SharedData.CrewDetailsList != null && SharedData.CrewDetailsList.Any())
                    {
                        foreach (var crew in SharedData.CrewDetailsList)
                        {
                            // A crew member's answer is found by SetId or by JclId, ignoring blank
                            // ids on the answer side.
                            var answer = target.Entity.HazardAnswerDetails.FirstOrDefault(a => (!string.IsNullOrWhiteSpace(a.SetId) && Equals(a.SetId, crew.SetId)) || (!string.IsNullOrWhiteSpace(a.JclId) && Equals(a.JclId, crew.JclId)));
                            if (isLevelJobHazard)
                            {

                                // Answers without a JclId are removed from the list; answers with
                                // one stay but are flagged JchIsDeleted.
                                if (answer != null && string.IsNullOrWhiteSpace(answer.JclId))
                                {
                                    target.Entity.HazardAnswerDetails.Remove(answer);

                                }
                                else if (answer != null && !string.IsNullOrWhiteSpace(answer.JclId))
                                {
                                    answer.JchIsDeleted = true;
                                }
                            }
                            else
                            {
                                // A crew member with no answer gets a new one keyed by SetId,
                                // filled from the hazard's first answer type only when the hazard
                                // has answer types.
                                if (answer == null)
                                {
                                    var newAnswer = new TorvalixHazardAnswerDetail()
                                    {
                                        SetId = crew.SetId,
                                    };
                                    if (target.AnswerTypes != null && target.AnswerTypes.Any())
                                    {
                                        var answerType = target.AnswerTypes.First().RhtType;
                                        newAnswer.UpdateAnswerDetails(target, crew, answerType);
                                    }
                                    target.Entity.HazardAnswerDetails.Add(newAnswer);
                                }
                                else if (answer != null)
                                {
                                    // An answer flagged deleted by an earlier level change is
                                    // restored.
                                    answer.JchIsDeleted = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the add dialog's reply: finds or creates the "Additional Job Hazards" group,
        /// builds a hazard from the payload, fills its answers according to its level, and appends
        /// it to the group before refreshing totals, counts and commands.
        /// </summary>
        private void HazardAdded(TorvalixHazardDetail hazardAdded)
        {
            //Find additional hazards
            if (WorkActivityList == null)
            {
                WorkActivityList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
            }

            TorvalixHazardDetailViewModel additionalJobHazards = null;

            // Exactly one of these two checks holds, so additionalJobHazards is either a new row
            // or the existing group.
            if (!WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
            {
                additionalJobHazards = new TorvalixHazardDetailViewModel(NavigationContext, false);
            }

            if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
            {
                additionalJobHazards = WorkActivityList.First(x => x.RiskArea == "Additional Job Hazards");
            }

            var newTorvalixHazard = new TorvalixHazardDetailViewModel(hazardAdded, NavigationContext, false)
            {
                ReportedDate = hazardAdded.ReportedDate,
                Description = hazardAdded.Description,
                Consequences = hazardAdded.Consequences,
                ControlMeasures = hazardAdded.ControlMeasures,
                HazardActive = true,
                IsDeleted = false,

                LikelihoodDescription = hazardAdded.LikelihoodDescription,
                InitialLikelihoodDescription = hazardAdded.InitialLikelihoodDescription,
                SeverityDescription = hazardAdded.SeverityDescription,
                InitialSeverityDescription = hazardAdded.InitialSeverityDescription,
                LikelihoodId = hazardAdded.LikelihoodId,
                InitialLikelihoodId = hazardAdded.InitialLikelihoodId,
                SeverityId = hazardAdded.SeverityId,
                InitialSeverityId = hazardAdded.InitialSeverityId,
                RiskFactorDescription = hazardAdded.RiskFactorDescription,
                InitialRiskFactorDescription = hazardAdded.InitialRiskFactorDescription,
                RiskCount = hazardAdded.RiskCount,
                InitialRiskCount = hazardAdded.InitialRiskCount,

                IsAdditionalHazard = true,
                ParentId = "Additional Job Hazards",
                IsApplicableForCrew = hazardAdded.IsApplicableForCrew,
                JahLevel = hazardAdded.JahLevel,
                RhtId = hazardAdded.RhtId,
            };

            // Offered answer types are limited to those of the type the entity resolves to, as in
            // SetHazardDetails.
            var answerType = newTorvalixHazard.Entity.GetHazardAnswerType(AnswerTypes);
            newTorvalixHazard.AnswerTypes = AnswerTypes.Where(x => x.RhtType == answerType).ToList();
            // A level 1 hazard is answered per crew member: its job-level likelihood, severity and
            // risk are cleared and one answer per crew member, keyed by SetId, is created.
            if (newTorvalixHazard.JahLevel.GetValueOrDefault() == 1)
            {
                newTorvalixHazard.LikelihoodId = null;
                newTorvalixHazard.LikelihoodDescription = null;
                newTorvalixHazard.SeverityId = null;
                newTorvalixHazard.SeverityDescription = null;
                newTorvalixHazard.RiskCount = 0;
                newTorvalixHazard.RiskFactorDescription = null;

                newTorvalixHazard.Entity.HazardAnswerDetails = SharedData.CrewDetailsList.Select(x =>
                {
                    var answerDetail = new TorvalixHazardAnswerDetail()
                    {
                        SetId = x.SetId
                    };
                    // Answers are filled only when the dialog returned additional answer details;
                    // otherwise each crew member gets an answer with only SetId set.
                    if (newTorvalixHazard.Entity.AdditionalHazardAnswerDetails != null && newTorvalixHazard.Entity.AdditionalHazardAnswerDetails.Any())
                    {
                        var crewDetail = SharedData.CrewDetailsList.FirstOrDefault(y => Equals(x.SetId, y.SetId));
                        answerDetail.UpdateAnswerDetails(newTorvalixHazard, crewDetail, answerType);
                    }
                    return answerDetail;
                }).ToList();
            }
            else if (newTorvalixHazard.JahLevel.GetValueOrDefault() != 1 && newTorvalixHazard?.Entity != null && newTorvalixHazard.Entity.AdditionalHazardAnswerDetails != null)
            {
                // Any other level takes likelihood, severity, risk and RhtId from the first
                // additional answer detail; a JarRisk that does not parse counts as Low.
                var additionaHazard = newTorvalixHazard.Entity.AdditionalHazardAnswerDetails.FirstOrDefault();
                if (additionaHazard != null)
                {
                    newTorvalixHazard.LikelihoodId = additionaHazard.JarLikelihood;
                    newTorvalixHazard.SeverityId = additionaHazard.JarSeverity;
                    // RiskCount holds the integer value of the parsed RiskFactorKeyValue.
                    newTorvalixHazard.RiskCount = (int)additionaHazard.JarRisk.TryGetEnumById<RiskFactorKeyValue>().GetValueOrDefault(RiskFactorKeyValue.Low);
                    newTorvalixHazard.RhtId = additionaHazard.RhtId;
                }
            }
            // Handlers are attached before InitSelectedValues, matching the order used when rows
            // are built.
            newTorvalixHazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
            newTorvalixHazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;
            newTorvalixHazard.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;
            newTorvalixHazard.InitSelectedValues();
            // A new group gets a single collection, used as both Hazards and ActiveHazards, that
            // holds the new hazard, and the group is appended after the mapped rows.
            if (!WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards").Any())
            {
                additionalJobHazards.ActiveHazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>() { newTorvalixHazard };
                additionalJobHazards.Hazards = additionalJobHazards.ActiveHazards;
                additionalJobHazards.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(additionalJobHazards);
            }
            else
            {
                additionalJobHazards?.ActiveHazards?.Add(newTorvalixHazard);
            }
            // Validity is checked once answer types and answers are final, and the group's totals
            // are updated afterwards.
            newTorvalixHazard.UpdateIsAnswerTypeValid();
            additionalJobHazards.UpdateAvgCountAndMaxRiskByActiveHazards();
            UpdateHazardCount();
            UpdateHazardsVisibility();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Same test as CanRemovehazard, so only additional hazards can be edited; hazards of
        /// mapped assessments carry their description as ParentId.
        /// </summary>
        private bool CanEditHazard()
        {
            return SelectedWorkActivity != null
                && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                && SelectedWorkActivity.ActiveHazards == null
                && SelectedWorkActivity.ParentId == "Additional Job Hazards";
        }

        /// <summary>
        /// Opens the shared add/edit dialog on the hazard's entity. The "TORVALIX_HazardEdited" origin
        /// is the messenger token the dialog replies on, which HazardEdited handles.
        /// </summary>
        private void EditHazard()
        {
            // Nothing opens unless a hazard with an entity is selected.
            if (WorkActivityList != null && WorkActivityList.Any()
                && SelectedWorkActivity != null && SelectedWorkActivity.Entity != null)
            {
                NavigationParam param = new NavigationParam()
                {
                    SharedObject = SelectedWorkActivity.Entity,
                    PopupOrigin = "TORVALIX_HazardEdited",
                };
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditTORVALIXAdditionalHazardsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Adding is enabled whatever is selected.
        /// </summary>
        private bool CanAddHazard()
        {
            return true;
        }

        /// <summary>
        /// The same dialog with no entity is an add. Its reply comes back on "TORVALIX_HazardAdded".
        /// </summary>
        private void AddHazard()
        {
            NavigationParam param = new NavigationParam()
            {
                PopupOrigin = "TORVALIX_HazardAdded",
            };
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditTORVALIXAdditionalHazardsDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Handles a mapped risk assessment: a new detail view model is built from its Entity,
        /// turned into a row by SetWorkActivity and appended; the first row is then selected, not
        /// the new one.
        /// </summary>
        private void RiskAssessmentMapped(TorvalixRiskAssessmentDetailViewModel risk)
        {
            if (risk != null)
            {
                WorkActivityList.Add(SetWorkActivity(new TorvalixRiskAssessmentDetailViewModel(risk.Entity, NavigationContext)));
                SelectedWorkActivity = WorkActivityList.FirstOrDefault();
                UpdateHazardCount();
                UpdateHazardsVisibility();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Turns a mapped assessment into a group row whose hazards start with their initial values
        /// equal to the current ones. Each hazard gets answer types and either one answer per crew
        /// member or the assessment's default answer. When the assessment has no hazards, a bare
        /// row without RiskArea or ids is returned.
        /// </summary>
        private TorvalixHazardDetailViewModel SetWorkActivity(TorvalixRiskAssessmentDetailViewModel risk)
        {
            var workActivity = new TorvalixHazardDetailViewModel(NavigationContext);

            if (risk.Entity.HazardList != null && risk.Entity.HazardList.Any())
            {
                // RiskArea joins the risk number and description with a space, so "7" and
                // "Painting" give "7 Painting"; SetSharedData later takes its first character as
                // Originator.
                workActivity.RiskArea = risk.RiskNumber + " " + risk.WorkActivityDescription;
                workActivity.NextAssessment = risk.NextAssessment;
                workActivity.SystemAreaDescription = risk.SystemAreaDescription;
                // Each hazard's ParentId is its description, which keeps edit and remove disabled
                // for it and gives it the details menu when the description is not blank.
                workActivity.Hazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(
                    risk.Entity.HazardList.Select(x => new TorvalixHazardDetailViewModel(x, NavigationContext)
                    {
                        ParentId = x.Description
                    }));

                if (workActivity.Hazards != null && workActivity.Hazards.Any())
                {
                    foreach (var hazard in workActivity.Hazards)
                    {
                        hazard.HazardActive = true;
                        // Copying the current values into the Initial fields makes the mapped
                        // assessment's rating the starting point of this job.
                        hazard.InitialLikelihoodDescription = hazard.LikelihoodDescription;
                        hazard.InitialLikelihoodId = hazard.LikelihoodId;
                        hazard.InitialRiskColor = hazard.RiskColor;
                        hazard.InitialRiskCount = hazard.RiskCount;
                        hazard.InitialRiskFactorDescription = hazard.RiskFactorDescription;
                        hazard.InitialSeverityDescription = hazard.SeverityDescription;
                        hazard.InitialSeverityId = hazard.SeverityId;

                        if (hazard?.Entity != null && hazard.Entity.GenericHazardAnswerDetails != null && hazard.Entity.GenericHazardAnswerDetails.Any())
                        {
                            // The answer type is the type of the AnswerTypes entry whose RhtId
                            // matches the hazard's first generic answer detail.
                            var selectedAnswerType = AnswerTypes.First(x => x.RhtId == hazard.Entity.GenericHazardAnswerDetails.First().RhtId).RhtType;
                            hazard.AnswerTypes = AnswerTypes.Where(x => x.RhtType == selectedAnswerType).ToList();
                        }

                        // A hazard applicable for crew loses its job-level likelihood and severity
                        // and gets one answer per crew member, filled only when answer types were
                        // found.
                        if (hazard.IsApplicableForCrew)
                        {
                            hazard.LikelihoodId = null;
                            hazard.SeverityId = null;

                            hazard.Entity.HazardAnswerDetails = SharedData.CrewDetailsList.Select(x =>
                            {
                                var answerDetail = new TorvalixHazardAnswerDetail()
                                {
                                    SetId = x.SetId
                                };
                                if (hazard.AnswerTypes != null && hazard.AnswerTypes.Any())
                                {
                                    var answerType = hazard.AnswerTypes.First().RhtType;
                                    var crewDetail = SharedData.CrewDetailsList.FirstOrDefault(y => Equals(x.SetId, y.SetId));
                                    answerDetail.UpdateAnswerDetails(hazard, crewDetail, answerType);
                                }
                                return answerDetail;
                            }).ToList();
                        }
                        else if (!hazard.IsApplicableForCrew && hazard?.Entity != null && hazard.Entity.GenericHazardAnswerDetails != null)
                        {
                            // Otherwise the generic answer marked RhaDefault supplies likelihood,
                            // severity, risk and RhtId; an unparsed RhaRisk counts as Low.
                            var detail = hazard.Entity.GenericHazardAnswerDetails.FirstOrDefault(x => x.RhaDefault == true);
                            if (detail != null)
                            {
                                hazard.LikelihoodId = detail.RhaLikelihood;
                                hazard.SeverityId = detail.RhaSeverity;
                                hazard.RiskCount = (int)detail.RhaRisk.TryGetEnumById<RiskFactorKeyValue>().GetValueOrDefault(RiskFactorKeyValue.Low);
                                hazard.RhtId = detail.RhtId;
                            }
                        }
                        hazard.UpdateIsAnswerTypeValid();
                        hazard.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                        hazard.EditAnswerDetailsRequested += OnEditAnswerDetailsRequested;
                        hazard.ViewAnswerDetailsRequested += OnViewAnswerDetailsRequested;
                        hazard.InitSelectedValues();
                    }
                    // ActiveHazards shares the Hazards collection before the group totals are
                    // computed.
                    workActivity.ActiveHazards = workActivity.Hazards;
                    workActivity.UpdateAvgCountAndMaxRiskByActiveHazards();
                }

                // Both RAGId and RagId get the assessment's id; SetSharedData matches entity
                // records by RagId.
                workActivity.RAGId = risk.RagId;
                workActivity.RagId = risk.RagId;
                workActivity.RefNum = risk.RefNumber;
                workActivity.WorkActivityDescription = risk.WorkActivityDescription;
                workActivity.WorkActivityId = risk.WorkActivityId;
                workActivity.SystemAreaId = risk.SystemAreaId;
            }
            return workActivity;
        }

        /// <summary>
        /// Returns the loaded risk type with that RAT_ID, or null when the lookup is not loaded or
        /// has no such id.
        /// </summary>
        private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
        {
            return (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_ID == ratId)) ? _allRiskTypes.First(x => x.RAT_ID == ratId) : null;
        }

        /// <summary>
        /// True only for a group row of a mapped assessment: RiskArea is set and is not the
        /// additional group.
        /// </summary>
        private bool CanRemoveRiskAssessment()
        {
            return SelectedWorkActivity != null && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards");
        }

        /// <summary>
        /// Unmapping only removes the row here; the entity record is soft-deleted later by
        /// SetSharedData when no row keeps its RagId.
        /// </summary>
        private void RemoveRiskAssessment()
        {
            VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", obj =>
            {
                if (obj.HasValue && obj == true)
                {
                    WorkActivityList.Remove(SelectedWorkActivity);
                    UpdateHazardCount();
                    UpdateHazardsVisibility();
                    RaiseCommandChanges();
                }
            });
        }

        /// <summary>
        /// Opens the map dialog with the vessel, the system area and the current row list; JobId is
        /// passed only in edit mode.
        /// </summary>
        private void MapRiskAssessment()
        {
            NavigationParam param = new NavigationParam
            {
                VesselId = SharedData.VesselId,
                JobId = SharedData.IsInEditMode ? SharedData.JobId : null,
                SharedObject = WorkActivityList,
                PopupOrigin = "TORVALIX_CreateJobView",
                TypeId = SharedData.SystemAreaId,
            };

            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateMapRiskAssessmentView(NavigationContext, param);
        }

        /// <summary>
        /// A row with ActiveHazards null counts as zero. That can happen for an empty mapped row
        /// from SetWorkActivity.
        /// </summary>
        public void UpdateHazardCount()
        {
            // Rows with 3 and 2 active hazards and one row with none give a count of 5.
            HazardCount = WorkActivityList != null ? WorkActivityList.Sum(risk => risk.ActiveHazards != null ? risk.ActiveHazards.Count : 0) : 0;
        }

        /// <summary>
        /// Buckets a risk value in pairs: 1 or 2 is Low, 3 or 4 is Medium, 5 or 6 is High, and any
        /// other value, 0 included, falls back to Low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Low;

                case 3:
                case 4:
                    return KPI.Medium;

                case 5:
                case 6:
                    return KPI.High;

                default:
                    return KPI.Low;
            }
        }

        /// <summary>
        /// Writes the rows back into SharedData.Entity. Mapped rows update or create risk
        /// assessment records by RagId and their hazards by RghId, new additional hazards are
        /// appended, and records with no matching row are soft-deleted. Nothing is written when the
        /// row list is null or empty.
        /// </summary>
        public void SetSharedData()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                if (SharedData.Entity.RiskAssessments == null)
                {
                    SharedData.Entity.RiskAssessments = new List<TorvalixRiskAssessmentDetail>();
                }

                if (SharedData.Entity.AdditionalHazardList == null)
                {
                    SharedData.Entity.AdditionalHazardList = new List<TorvalixHazardDetail>();
                }

                foreach (var activity in WorkActivityList)
                {
                    // Each mapped row is matched to a non-deleted record with the same RagId; a
                    // new record is added when none exists, and the lookup that follows finds
                    // either.
                    if (activity.RiskArea != "Additional Job Hazards")
                    {
                        TorvalixRiskAssessmentDetail riskAssessment = null;
                        if (SharedData.Entity.RiskAssessments != null && !SharedData.Entity.RiskAssessments.Any(x => x.RagId == activity.RagId && !x.IsDeleted))
                        {
                            riskAssessment = new TorvalixRiskAssessmentDetail();
                            SharedData.Entity.RiskAssessments.Add(riskAssessment);
                        }

                        if (SharedData.Entity.RiskAssessments != null && SharedData.Entity.RiskAssessments.Any(x => x.RagId == activity.RagId && !x.IsDeleted))
                        {
                            riskAssessment = SharedData.Entity.RiskAssessments.First(x => x.RagId == activity.RagId && !x.IsDeleted);
                        }

                        if (riskAssessment != null)
                        {
                            // Originator is the first character of RiskArea, which SetWorkActivity
                            // starts with the risk number.
                            riskAssessment.Originator = activity.RiskArea.Substring(0, 1);
                            riskAssessment.SystemAreaId = activity.SystemAreaId;
                            riskAssessment.RagId = activity.RagId;
                            riskAssessment.WorkActivityId = activity.WorkActivityId;
                            riskAssessment.WorkActivityDescription = activity.WorkActivityDescription;
                            riskAssessment.RefNumber = activity.RefNum;
                            if (riskAssessment.HazardList == null)
                            {
                                riskAssessment.HazardList = new List<TorvalixHazardDetail>();
                            }

                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                foreach (var hazard in activity.ActiveHazards)
                                {
                                    // Hazards are matched to the record's hazard list by RghId,
                                    // and a new entry is appended when none matches; all shown
                                    // fields are then copied from the row.
                                    var hazardEntity = riskAssessment.HazardList.FirstOrDefault(x => Equals(x.RghId, hazard.RghId));
                                    if (hazardEntity == null)
                                    {
                                        hazardEntity = new TorvalixHazardDetail();
                                        riskAssessment.HazardList.Add(hazardEntity);
                                    }
                                    hazardEntity.JraId = hazard.JRaId;
                                    hazardEntity.RghId = hazard.RghId;
                                    hazardEntity.RagId = hazard.RagId;
                                    hazardEntity.RhtId = hazard.RhtId;
                                    // Hazards of mapped assessments are stored as not additional.
                                    hazardEntity.IsAdditionalHazard = false;
                                    hazardEntity.RghId = hazard.RghId;

                                    hazardEntity.InitialLikelihoodDescription = hazard.InitialLikelihoodDescription;
                                    hazardEntity.InitialLikelihoodId = hazard.InitialLikelihoodId;
                                    hazardEntity.LikelihoodDescription = hazard.LikelihoodDescription;
                                    hazardEntity.LikelihoodId = hazard.LikelihoodId;
                                    hazardEntity.SeverityDescription = hazard.SeverityDescription;
                                    hazardEntity.SeverityId = hazard.SeverityId;
                                    hazardEntity.InitialSeverityDescription = hazard.InitialSeverityDescription;
                                    hazardEntity.InitialSeverityId = hazard.InitialSeverityId;
                                    hazardEntity.RiskFactorDescription = hazard.RiskFactorDescription;
                                    hazardEntity.RiskCount = hazard.RiskCount;
                                    hazardEntity.InitialRiskFactorDescription = hazard.InitialRiskFactorDescription;
                                    hazardEntity.InitialRiskCount = hazard.InitialRiskCount;
                                    hazardEntity.JahLevel = hazard.JahLevel;
                                    hazardEntity.Description = hazard.Description;
                                    hazardEntity.ControlMeasures = hazard.ControlMeasures;
                                    hazardEntity.Consequences = hazard.Consequences;
                                    hazardEntity.IsDeleted = hazard.IsDeleted;
                                    hazardEntity.JahAnswerComment = hazard.JahAnswerComment;
                                    hazardEntity.AdditionalHazardAnswerDetails = hazard.Entity.AdditionalHazardAnswerDetails;
                                    hazardEntity.HazardAnswerDetails = hazard.Entity.HazardAnswerDetails;
                                    hazardEntity.HazardActive = hazard.HazardActive;
                                }
                            }
                        }
                    }
                    if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
                    {
                        foreach (var hazard in activity.ActiveHazards)
                        {
                            // Only new additional hazards, with no JahId and not yet in the list,
                            // are appended. Saved ones are already in the list and are soft-deleted
                            // below if removed.
                            if (hazard.JahId == null && !SharedData.Entity.AdditionalHazardList.Contains(hazard.Entity))
                            {
                                SharedData.Entity.AdditionalHazardList.Add(hazard.Entity);
                            }
                        }
                    }
                }

                // canSave is true for a job that has a JobId but is not in edit mode; together
                // with edit mode it decides whether removed records may be soft-deleted.
                var canSave = SharedData != null && !SharedData.IsInEditMode && !string.IsNullOrWhiteSpace(SharedData.JobId);

                foreach (var risk in SharedData.Entity.RiskAssessments)
                {
                    // A record whose RagId no longer has a non-deleted row is flagged deleted
                    // together with its hazards; for a new job without a JobId it is left as it
                    // is.
                    if (!WorkActivityList.Any(x => x.RagId == risk.RagId && !x.IsDeleted))
                    {
                        if (SharedData.IsInEditMode || canSave)
                        {
                            risk.IsDeleted = true;
                            if (risk.HazardList != null && risk.HazardList.Any())
                            {
                                risk.HazardList.ForEach(x => x.IsDeleted = true);
                            }
                        }
                    }

                    if (!WorkActivityList.Any())
                    {
                        if (SharedData.IsInEditMode || canSave)
                        {
                            risk.IsDeleted = true;
                            if (risk.HazardList != null && risk.HazardList.Any())
                            {
                                risk.HazardList.ForEach(x => x.IsDeleted = true);
                            }
                        }
                    }
                }

                // In edit mode each additional hazard is flagged deleted when the group row is
                // gone, empty, or no longer holds an active hazard with the same JahId.
                foreach (var hazard in SharedData.Entity.AdditionalHazardList)
                {
                    var parent = WorkActivityList.FirstOrDefault(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted);
                    if (parent != null && !parent.ActiveHazards.Any(x => x.JahId == hazard.JahId && !x.IsDeleted))
                    {
                        if (SharedData.IsInEditMode)
                        {
                            hazard.IsDeleted = true;
                        }
                    }
                    if (parent != null && !parent.ActiveHazards.Any())
                    {
                        if (SharedData.IsInEditMode)
                        {
                            hazard.IsDeleted = true;
                        }
                    }
                    if (parent == null)
                    {
                        if (SharedData.IsInEditMode)
                        {
                            hazard.IsDeleted = true;
                        }
                    }
                }
                // Reads SharedData.WorkActivityList, the list GoNext fills, not the rows of this
                // step.
                if (SharedData != null && SharedData.WorkActivityList != null && SharedData.WorkActivityList.Any())
                {
                    SharedData.RiskFactorId = SharedData.WorkActivityList.GetMaxHazardRiskFactorId();
                }
            }
        }

        /// <summary>
        /// Opens the crew answer dialog for the hazard in edit mode, passing all risk types and the
        /// crew list.
        /// </summary>
        private void OnEditAnswerDetailsRequested(TorvalixHazardDetailViewModel selectedHazard)
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditCrewAnswerDetailsDialogViewModel(NavigationContext, new NavigationParam()
            {
                SharedObject = selectedHazard,
                SharedObjectTarget = _allRiskTypes,
                SharedObject2 = SharedData.CrewDetailsList,
                IsInEditMode = true
            });
        }

        /// <summary>
        /// Opens the same dialog with the same data but with IsInEditMode false.
        /// </summary>
        private void OnViewAnswerDetailsRequested(TorvalixHazardDetailViewModel selectedHazard)
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToAddEditCrewAnswerDetailsDialogViewModel(NavigationContext, new NavigationParam()
            {
                SharedObject = selectedHazard,
                SharedObjectTarget = _allRiskTypes,
                SharedObject2 = SharedData.CrewDetailsList,
                IsInEditMode = false
            });
        }

        /// <summary>
        /// Unregisters the three messenger handlers with the same tokens used to register them,
        /// cleans up the child view models, and sets command fields and lookup lists to null before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<TorvalixRiskAssessmentDetailViewModel>(this, "TORVALIX_RiskAssessmentMapped", RiskAssessmentMapped);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<TorvalixHazardDetail>(this, "TORVALIX_HazardAdded", HazardAdded);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<TorvalixHazardDetail>(this, "TORVALIX_HazardEdited", HazardEdited);
            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }
            _mapRiskAssessmentCommand = null;
            _removeRiskAssessmentCommand = null;
            _addHazardCommand = null;
            _editHazardCommand = null;
            _removeHazardCommand = null;
            _hazardsIdentificationCommand = null;
            if (WorkActivityList != null)
            {
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }
            if(_allRiskTypes!=null) {
                _allRiskTypes.Clear();
                _allRiskTypes = null;
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;
            }
            if(AnswerTypes!=null)
            {
                AnswerTypes = null;
            }
            if(LikelihoodTypes!=null)
            {
                LikelihoodTypes.Clear();
                LikelihoodTypes = null;
            }
            if(SeverityTypes!=null)
            {
                SeverityTypes.Clear();
                SeverityTypes = null;
            }
            if(RiskTypes!=null)
            {
                RiskTypes.Clear();
                RiskTypes = null;
            }
            base.Cleanup();
        }
    }
}
