/*
 * Drives the add/edit dialog for one injured party statement. RefreshAsync reads a
 * HazOcsParameter, loads the statement by id or builds a new one, and links it to an on-board crew
 * lookup whose selection copies crew details into the statement. Property changes on the statement
 * and crew selections re-evaluate whether Save is enabled. Save validates, then hands off to the
 * statement's own Save; the result arrives through its SaveExecuted event, which on success
 * notifies the parent under its id and closes the dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    /// <summary>
    /// The Statement Details Dialog View Model
    /// </summary>
    public class StatementDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// These context fields are copied from the HazOcsParameter in RefreshAsync and keep their
        /// previous values if a later parameter is not of that type.
        /// </summary>
        private string _vesselId;
        private string _reportId;
        private HazOcsParameter _hazOccParamenter;
        private string _statementId;
        private string _parentId;
        private DateTime? _incidentDate;

        #endregion Members

        #region Properties

        #region UI Members

        /// <summary>
        /// Created once in RefreshAsync with SelectedCrewChanged as its selection callback;
        /// GetDataForEdit relies on it already existing.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Gets or sets the onboard crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        /// <summary>
        /// Replaced on every GetDataForEdit call, which subscribes Statement_PropertyChanged and
        /// Statement_SaveExecuted to the new instance; Cleanup unsubscribes them.
        /// </summary>
        private IncidentWitnessViewModel _statement;

        /// <summary>
        /// Gets or sets the statement
        /// </summary>
        public IncidentWitnessViewModel Statement
        {
            get
            {
                return _statement;
            }
            set
            {
                Set(() => Statement, ref _statement, value);
            }
        }

        #endregion UI Member

        #region Command

        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets a command that can execute save logic
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily on first access, so this getter never returns null; CanSave is
                // queried again whenever RaiseCanExecuteChanged is called.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Command

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StatementDetailsDialogViewModel()
            : base("Add Injured Party Statement", "Add Injured Party Statement", null)
        {
            // Gets the design time data.
            if (IsInDesignMode)
            {
                GetDesignTimeData();
            }
        }

        #endregion Constructor

        #region Navigation Method

        /// <summary>
        /// Refreshes the view
        /// </summary>
        /// <param name="parameter">as parameters (eg: Selected object while page load)</param>
        public override async Task RefreshAsync(object parameter)
        {
            // The lookup must exist before GetDataForEdit runs, because that method assigns
            // CrewLookup.SelectedItem when the statement already has a crew id.
            if (CrewLookup == null)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            }
            if (parameter != null)
            {
                _hazOccParamenter = parameter as HazOcsParameter;
                if (_hazOccParamenter != null)
                {
                    _vesselId = _hazOccParamenter.VesselId;
                    _reportId = _hazOccParamenter.ReportId;
                    _parentId = _hazOccParamenter.ParentId;
                    _statementId = _hazOccParamenter.StatementId;
                    _incidentDate = _hazOccParamenter.IncidentDate;
                }
                // A non-empty statement id means an existing statement is being edited, so the
                // title switches from the constructor's "Add" wording.
                if (!string.IsNullOrEmpty(_statementId))
                {
                    Title = "Edit Injured Party Statement";
                }
                await GetDataForEdit();
            }
            // Vessel and date are pushed after loading so the lookup searches crew of this vessel
            // on the incident day; only the date part of the incident date is used.
            if (CrewLookup != null)
            {
                CrewLookup.VesselId = _vesselId;
                if (_incidentDate.HasValue)
                {
                    CrewLookup.SelectedTransactionDate = _incidentDate.Value.Date;
                }
            }
        }

        /// <summary>
        /// Method to raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Method to validate screens on UI changes
        /// </summary>
        /// <returns>returns true on valid else return false</returns>
        public override bool Validate()
        {
            var isValid = true;
            // The statement is validated before base.Validate is called, so both checks always run
            // even when one of them fails.
            if (_statement != null)
            {
                isValid = _statement.Validate();
            }

            return base.Validate() && isValid;
        }

        #region Crew Lookups

        /// <summary>
        /// Selected CrewChanged
        /// </summary>
        /// <param name="selectedCrew">selectedCrew as parameter</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Selections made before data has loaded are ignored; only the command state is
            // refreshed.
            if (IsDataLoaded)
            {
                if (selectedCrew != null && selectedCrew.Entity != null && Statement != null)
                {
                    Statement.CrwId = selectedCrew.Entity.CrewId;
                    Statement.IcwCrwIdTp = selectedCrew.Entity.CrewTempId; //To set Temp CrewId
                    // The crew id takes precedence; the temporary id is used only when the crew id
                    // is null.
                    Statement.NewCrewId = selectedCrew.Entity.CrewId ?? selectedCrew.Entity.CrewTempId;
                    Statement.Surname = selectedCrew.Entity.LastName;
                    Statement.Forename = selectedCrew.Entity.FirstName;

                    if (Statement.CrewRanks != null)
                    {
                        // Rank and nationality are matched by Identifier against the statement's
                        // lists; FirstOrDefault leaves the selection null when no entry matches.
                        Statement.SelectedCrewRank = Statement.CrewRanks.FirstOrDefault(x => x.Identifier == selectedCrew.Entity.RankId);
                    }
                    if (Statement.CrewNationality != null)
                    {
                        Statement.SelectedCrewNationality = Statement.CrewNationality.FirstOrDefault(x => x.Identifier == selectedCrew.Entity.Nationality);
                    }
                }
                else
                {
                    // A null selection, or one without an entity, wipes every crew field on the
                    // statement.
                    ClearCrew();
                }
            }
            RaiseCommandChanges();
        }

        #endregion Crew Lookups

        #endregion Navigation Method

        #region Statement

        /// <summary>
        /// Gets statement initial data.
        /// </summary>
        private async Task GetDataForEdit()
        {
            AddIsBusy();
            // Any earlier pending load is released before a new token is created, so only the
            // latest load can be canceled by the next refresh.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            IncidentWitness entity = null;
            try
            {
                // Without a statement id nothing is fetched, and a canceled fetch also leaves
                // entity null; either way the else branch below builds a new statement.
                if (!string.IsNullOrWhiteSpace(_statementId))
                {
                    entity = await VMService.DataService.VesselHazoccService.GetIncidentStatementById(_statementId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null)
            {
                Statement = new IncidentWitnessViewModel(entity, _vesselId, NavigationContext, false);
            }
            else
            {
                Statement = new IncidentWitnessViewModel(NavigationContext, _vesselId, false);
                // A new statement is attached to the report id and flagged as an injured person's
                // statement rather than a plain witness.
                Statement.ImrId = _reportId;
                Statement.InjPersonStatement = true;
            }
            // Select Crew while navigation for Edit
            if (!string.IsNullOrWhiteSpace(Statement.CrwId) || !string.IsNullOrWhiteSpace(Statement.IcwCrwIdTp))
            {
                // Assigns the CrewId by CrwId or CrwIdTemp.
                Statement.NewCrewId = Statement.CrwId ?? Statement.IcwCrwIdTp;
                // The lookup gets an item built from the saved crew fields, so an edited statement
                // shows its existing crew without a search.
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                {
                    CrewId = Statement.CrwId,
                    CrewTempId = Statement.IcwCrwIdTp,
                    FirstName = Statement.Forename,
                    LastName = Statement.Surname
                }
                , NavigationContext, false));
            }
            else if (!string.IsNullOrWhiteSpace(_statementId))
            {
                // Editing a statement that has neither a crew id nor a temporary crew id marks it
                // as crew-not-found.
                Statement.CrewNotFound = true;
            }
            // Sets the start marker and handler.
            Statement.SetStartMarkDirty();
            // The handlers are attached only after the setup above, so those assignments do not
            // trigger ClearCrew or command refreshes.
            Statement.PropertyChanged += Statement_PropertyChanged;
            Statement.SaveExecuted += Statement_SaveExecuted;
        }

        /// <summary>
        /// Occurs while changes in Statement properties.
        /// </summary>
        private void Statement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // A change to CrewNotFound in either direction clears the crew selection; every other
            // property change just refreshes the Save command.
            if (eventArgs != null && Statement != null && eventArgs.PropertyName == GetPropertyName(() => Statement.CrewNotFound))
            {
                ClearCrew();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the temp crew details.
        /// </summary>
        private void ClearCrew()
        {
            // Has no effect before data has loaded or while there is no statement, matching the
            // guard in SelectedCrewChanged.
            if (Statement != null && IsDataLoaded)
            {
                if (CrewLookup != null)
                {
                    CrewLookup.SelectedItem = null;
                }
                // Temp crew details.
                Statement.CrwId = null;
                Statement.IcwCrwIdTp = null;
                Statement.NewCrewId = null;
                Statement.SelectedCrewRank = null;
                Statement.Surname = null;
                Statement.Forename = null;
                Statement.SelectedCrewNationality = null;
            }
        }

        /// <summary>
        /// Determines whether save can execute.
        /// </summary>
        public bool CanSave()
        {
            // Save stays disabled until the statement reports unsaved changes.
            return Statement != null && Statement.IsDirty;
        }

        /// <summary>
        /// Saves current instance.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // The save runs without being awaited here; its result is reported through the
                // statement's SaveExecuted event.
                _ = SaveAsync();
            }
        }

        /// <summary>
        /// Saves the statement.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and the busy counter is always released, so the dialog
                // does not stay busy after a canceled save.
                await Statement.Save();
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
        /// Occurs while save executed.
        /// </summary>
        /// <param name="sender">sender as parameter</param>
        /// <param name="eventArgs">eventArgs as parameter</param>
        private void Statement_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // A null event argument is treated the same as a failed save.
            if (eventArgs != null && eventArgs.Data)
            {
                // Sends true to the recipients registered under the parent id given by the caller,
                // before the dialog closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Statement Save failed!");
            }
        }

        #endregion Statement

        #region Design Time Sample Data

        /// <summary>
        /// Gets the design time data.
        /// </summary>
        private void GetDesignTimeData()
        {
            // Sample Details.
            Statement = new IncidentWitnessViewModel();
            Statement.Forename = "FIRST NAME";
            Statement.Surname = "LAST NAME";
            Statement.Date = DateTime.Today;
        }

        #endregion Design Time Sample Data

        #region Base

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public override void Cleanup()
        {
            // Removes the event handler.
            if (_statement != null)
            {
                // Handlers are removed before the statement is cleaned up so it holds no reference
                // back to this dialog.
                _statement.PropertyChanged -= Statement_PropertyChanged;
                _statement.SaveExecuted -= Statement_SaveExecuted;
                _statement.Cleanup();
                _statement = null;
            }
            if (_hazOccParamenter != null)
            {
                _hazOccParamenter = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            // Clearing the command means the next SaveCommand access builds a fresh command.
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Base
    }
}
