/*
 * Drives a questionnaire sub-tab for one HazOcc record: Refresh tears down and rebuilds the
 * section headers, resets the tab to read-only, narrows permissions and then loads the
 * questionnaire and the familiarity lookup concurrently before wiring the crew lookup and the
 * familiarity selection. User edits flow back into the questionnaire through the
 * SelectedCrewChanged callback (planning authoriser fields) and the SelectedFamiliarity setter
 * (JobFactor). Save validates and hands off to the questionnaire, whose SaveExecuted event calls
 * Refresh again; Cancel also calls Refresh, so both end in a full reload. Any state change that
 * can affect the Edit, Save or Cancel buttons goes through RaiseCommandChanges.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    public class QuestionnaireSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields
        private HazOccPreviewResponseViewModel _parameter;
        /// <summary>
        /// Starts true and is set back to true on every Refresh; only EditReport clears it, and
        /// CanEditReport requires it to be true.
        /// </summary>
        private bool _isReadOnlyMode = true;
        /// <summary>
        /// False while a questionnaire load is running, so a crew selection made by the load itself
        /// is not written back into the questionnaire.
        /// </summary>
        private bool _isDataLoaded;
        /// <summary>
        /// Fixed at construction and checked only by CanEditReport.
        /// </summary>
        private bool _isVesselInManagement;
        private ExpanderHeaderViewModel _planningAndPracticeHeader;
        private ExpanderHeaderViewModel _jobFactorsHeader;
        private ExpanderHeaderViewModel _toolsAndEquipmentsHeader;
        private ExpanderHeaderViewModel _trainingAndSupervisionHeader;
        private HazOccQuestionnaireResponseViewModel _questionnnaire;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private List<Lookup> _familiarity;
        private Lookup _selectedFamiliarity;
        /// <summary>
        /// Starts from the module security key in the constructor; SetPermissions can only turn it
        /// from true to false, never back to true.
        /// </summary>
        private bool _hasPermissions;

        #endregion

        #region Properties

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        public ExpanderHeaderViewModel PlanningAndPracticeHeader
        {
            get => _planningAndPracticeHeader;
            set => Set(() => PlanningAndPracticeHeader, ref _planningAndPracticeHeader, value);
        }

        public ExpanderHeaderViewModel JobFactorsHeader
        {
            get => _jobFactorsHeader;
            set => Set(() => JobFactorsHeader, ref _jobFactorsHeader, value);
        }

        public ExpanderHeaderViewModel ToolsAndEquipmentsHeader
        {
            get => _toolsAndEquipmentsHeader;
            set => Set(() => ToolsAndEquipmentsHeader, ref _toolsAndEquipmentsHeader, value);
        }

        public ExpanderHeaderViewModel TrainingAndSupervisionHeader
        {
            get => _trainingAndSupervisionHeader;
            set => Set(() => TrainingAndSupervisionHeader, ref _trainingAndSupervisionHeader, value);
        }

        public HazOccQuestionnaireResponseViewModel Questionnaire
        {
            get => _questionnnaire;
                
            set => Set(() => Questionnaire, ref _questionnnaire, value);
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;

            set => Set(() => CrewLookup, ref _crewLookup, value);
        }

        public List<Lookup> Familiarity
        {
            get => _familiarity;

            set => Set(() => Familiarity, ref _familiarity, value);
        }

        public Lookup SelectedFamiliarity
        {
            get => _selectedFamiliarity;

            set
            {
                // Set returns true only when the value actually changes, so choosing the same
                // lookup again leaves JobFactor and the command states untouched.
                if (Set(() => SelectedFamiliarity, ref _selectedFamiliarity, value))
                {
                    OnSelectedFamiliarityChanged();
                }
            }
        }

        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }
        #endregion

        #region Commands
        private RelayCommand _editReportCommand;
        public RelayCommand EditReportCommand
        {
            get
            {
                // Commands are created on first access; RaiseCommandChanges skips any that have
                // not been created yet.
                return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        #endregion

        #region Constructors
        public QuestionnaireSubTabViewModel(INavigationContext context, bool isVesselInManagement) : base(context, "QUESTIONNAIRE")
        {
            // The security key's Permission is the starting value; a closed incident later
            // overrides it in SetPermissions.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "261A58AE-E79D-4261-B3D5-0EC607755A6E").Permission;

            // SelectedCrewChanged is the callback the lookup uses to report selections back to
            // this tab.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);

            _isVesselInManagement = isVesselInManagement;
        }

        public QuestionnaireSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "QUESTIONNAIRE")
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The order matters: headers are cleaned up before InitialiseHeaders so that all four are
        /// recreated, and the tab returns to read-only before the loads start. A new cancellation
        /// token is created for this round of loads after the previous one is released.
        /// </summary>
        public override async void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _parameter = parameter;
            CleanupHeaders();
            CleanupQuestionnaire();

            InitialiseHeaders();

            IsReadOnlyMode = true;

            RaiseCommandChanges();

            SetPermissions();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Both loads share the token and run together; SetDropDownValues runs after both
            // because it needs the questionnaire's JobFactor and the familiarity list.
            await Task.WhenAll(GetQuestionnnaires(token), GetFamiliarity(token));

            // Cleanup sets the lookup to null, so a Refresh after Cleanup needs to create it
            // again.
            if (CrewLookup == null)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            }

            CrewLookup.VesselId = _parameter?.VesselId;

            if (_parameter != null && _parameter.IncidentDate.HasValue)
            {
                // Only the date part is kept; for example, an incident at 14:30 on a day becomes
                // that day at midnight.
                CrewLookup.SelectedTransactionDate = _parameter.IncidentDate.Value.Date;
            }

            SetDropDownValues();
        }

        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // For example, a lookup item with CrewId "A1" and a blank CrewTempId sets
            // PlanningAuthorisedBy to "A1" and PlanningAuthorisedByCrwIdTp to blank; a null item,
            // or one with both ids blank, clears both fields.
            if (_isDataLoaded && Questionnaire != null)
            {
                if (selectedCrew != null && selectedCrew.Entity != null && 
                    (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
                {
                    Questionnaire.PlanningAuthorisedBy = selectedCrew.Entity.CrewId;
                    Questionnaire.PlanningAuthorisedByCrwIdTp = selectedCrew.Entity.CrewTempId;
                }
                else
                {
                    Questionnaire.PlanningAuthorisedBy = null;
                    Questionnaire.PlanningAuthorisedByCrwIdTp = null;
                }
            }
            // Raised even when nothing was written, because the lookup selection itself may change
            // what Save and Cancel allow.
            RaiseCommandChanges();
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // For example, a user with the permission who opens a closed incident ends up with
                // false, and later refreshes keep it false.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        private void SetDropDownValues()
        {
            SetSelectedFamiliarity();
        }

        private void SetSelectedFamiliarity()
        {
            // The selection is made only when JobFactor matches the Identifier of an entry in the
            // loaded list; a blank or unmatched JobFactor leaves the current selection as it is.
            if(_questionnnaire != null && !string.IsNullOrWhiteSpace(_questionnnaire.JobFactor) && _familiarity != null && _familiarity.Any(fam => fam.Identifier == _questionnnaire.JobFactor))
            {
                // Writes the field directly rather than through the setter, so loading does not
                // rewrite JobFactor or trigger OnSelectedFamiliarityChanged.
                _selectedFamiliarity = _familiarity.FirstOrDefault(fam => fam.Identifier == _questionnnaire.JobFactor);
                RaisePropertyChanged(() => SelectedFamiliarity);
            }
        }

        private async Task GetFamiliarity(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // If the load is cancelled, Familiarity keeps its previous list, and the busy
                // counter is still decremented in finally.
                Familiarity = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(HazOccStatCodes.Familiarity.GetKeyValue(), token);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSelectedFamiliarityChanged()
        {
            if(_questionnnaire != null && _selectedFamiliarity != null)
            {
                // Copies the lookup's Identifier into the questionnaire; this is the reverse of
                // SetSelectedFamiliarity.
                _questionnnaire.JobFactor = _selectedFamiliarity.Identifier;
                RaiseCommandChanges();
            }
        }

        private bool CanCancel()
        {
            // Cancel is enabled when this tab, the questionnaire or any of its questions reports
            // changes; CanSave uses the same test.
            return IsDirty || (Questionnaire != null && (Questionnaire.IsDirty || Questionnaire.IsAnyQuestionDirty()));
        }

        private void Cancel()
        {
            // Discards unsaved edits by reloading from the service, which also puts the tab back
            // into read-only mode.
            Refresh(Parameter);
        }

        private bool CanSave()
        {
            return IsDirty || (Questionnaire != null && (Questionnaire.IsDirty || Questionnaire.IsAnyQuestionDirty()));
        }

        private void Save()
        {
            if (_questionnnaire != null)
            {
                _questionnnaire.SetSave(); //To mark all dropdown values as changed
            }

            // If validation fails nothing is saved, but SetSave has already run.
            if (Validate())
            {
                // Not awaited; when the save completes, the reload is triggered by the
                // questionnaire's SaveExecuted event through SaveExecuted.
                Task t = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                await _questionnnaire.Save();
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Afterwards Questionnaire is never null, because a failed, cancelled or skipped load
        /// falls back to an empty questionnaire.
        /// </summary>
        private async Task GetQuestionnnaires(CancellationToken token)
        {
            _isDataLoaded = false;

            AddIsBusy();
            EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestionnaireResponse questionnaire = null;

            try
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.Identifier))
                {
                    // The service is called only when the parameter has a non-blank Identifier;
                    // otherwise questionnaire stays null.
                    questionnaire = await VMService.DataService.VesselHazoccService.GetHazOccQuestionnaires(_parameter.Identifier, GetLookupCodes(), token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // ExternalChanges lets edits made inside the questionnaire update this tab's command
            // states.
            if (questionnaire != null)
                Questionnaire = new HazOccQuestionnaireResponseViewModel(questionnaire, NavigationContext, false) { ExternalChanges = RaiseCommandChanges };
            else
                Questionnaire = new HazOccQuestionnaireResponseViewModel(NavigationContext, false) { ExternalChanges = RaiseCommandChanges };

            if (Questionnaire != null && CrewLookup != null)
            {
                // Cleared first so that a crew member from a previously loaded incident does not
                // stay selected when the new questionnaire has no authoriser.
                CrewLookup.SelectedItem = null;
                if (!string.IsNullOrWhiteSpace(Questionnaire.PlanningAuthorisedBy) || !string.IsNullOrWhiteSpace(Questionnaire.PlanningAuthorisedByCrwIdTp))
                {
                    // A search result is built from the stored ids and names so that the lookup
                    // can show the saved authoriser without running a search.
                    CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse()
                    {
                        CrewId = Questionnaire.PlanningAuthorisedBy,
                        CrewTempId = Questionnaire.PlanningAuthorisedByCrwIdTp,
                        FirstName = Questionnaire.PlanningAuthorisedByFirstName,
                        LastName = Questionnaire.PlanningAuthorisedByLastName,
                    }, NavigationContext));
                }
            }

            // Set only after the lookup has been seeded, so from now on SelectedCrewChanged writes
            // user choices into the questionnaire.
            _isDataLoaded = true;

            Questionnaire.SetStartMarkDirty();
            // Subscribed once per questionnaire instance; CleanupQuestionnaire unsubscribes before
            // the instance is dropped, so a Refresh does not add a second handler.
            Questionnaire.SaveExecuted += SaveExecuted;

            Questionnaire.IncidentId = _parameter?.Identifier;
        }
        /// <summary>
        /// Lists the five question groups requested with the questionnaire load.
        /// </summary>
        private List<HazOccStatCodes> GetLookupCodes()
        {
            var ret = new List<HazOccStatCodes>();

            ret.Add(HazOccStatCodes.PlanningAndPracticeQuestions);
            ret.Add(HazOccStatCodes.JobFactorQuestions);
            ret.Add(HazOccStatCodes.ToolsAndEquipmentsRelatedQuestions);
            ret.Add(HazOccStatCodes.TrainingAndSupervisionRelatedQuestions);
            ret.Add(HazOccStatCodes.RelationshipBetweenFactorsQuestion);

            return ret;
        }

        private bool CanEditReport()
        {
            // For example, a managed vessel in read-only mode with permission gives true; once
            // EditReport clears read-only mode, the button is disabled.
            return _isVesselInManagement && _isReadOnlyMode && _hasPermissions;
        }

        private void EditReport()
        {
            IsReadOnlyMode = false;
            RaiseCommandChanges();
        }

        private void InitialiseHeaders()
        {
            // Only missing headers are created; because Refresh calls CleanupHeaders first, each
            // Refresh produces four new headers.
            if(_planningAndPracticeHeader == null)
                PlanningAndPracticeHeader = new ExpanderHeaderViewModel(NavigationContext, "Planning And Practice");
            if (_jobFactorsHeader == null)
                JobFactorsHeader = new ExpanderHeaderViewModel(NavigationContext, "Job Factors");
            if (_toolsAndEquipmentsHeader == null)
                ToolsAndEquipmentsHeader = new ExpanderHeaderViewModel(NavigationContext, "Tools & Equipments");
            if (_trainingAndSupervisionHeader == null)
                TrainingAndSupervisionHeader = new ExpanderHeaderViewModel(NavigationContext, "Training & Supervision");
        }

        private void RaiseCommandChanges()
        {
            // Checks the backing fields so that raising change notifications never creates a
            // command as a side effect.
            if (_editReportCommand != null)
                EditReportCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (_cancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
        }

        private void CleanupQuestionnaire()
        {
            if(_questionnnaire != null)
            {
                // Unsubscribing before Cleanup stops the questionnaire being discarded from
                // triggering a Refresh through SaveExecuted.
                _questionnnaire.SaveExecuted -= SaveExecuted;
                _questionnnaire.Cleanup();
                _questionnnaire = null;
            }
        }

        private void CleanupHeaders()
        {
            if(_planningAndPracticeHeader != null)
            {
                _planningAndPracticeHeader.Cleanup();
                _planningAndPracticeHeader = null;
            }
            if (_jobFactorsHeader != null)
            {
                _jobFactorsHeader.Cleanup();
                _jobFactorsHeader = null;
            }
            if(_toolsAndEquipmentsHeader != null)
            {
                _toolsAndEquipmentsHeader.Cleanup();
                _toolsAndEquipmentsHeader = null;
            }
            if (_trainingAndSupervisionHeader != null)
            {
                _trainingAndSupervisionHeader.Cleanup();
                _trainingAndSupervisionHeader = null;
            }
        }
        
        public override void Cleanup()
        {
            _editReportCommand = null;
            CleanupQuestionnaire();
            CleanupHeaders();
            // Releases the parameter received by the last Refresh along with the objects this tab
            // created.
            if(_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_familiarity != null)
            {
                _familiarity.Clear();
                _familiarity = null;
            }
            if (_selectedFamiliarity != null)
            {
                _selectedFamiliarity = null;
            }

            // The base cleanup runs last, after this tab's own children have been released.
            base.Cleanup();
        }
        #endregion
    }
}
