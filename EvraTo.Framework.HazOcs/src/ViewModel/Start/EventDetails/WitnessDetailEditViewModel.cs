/*
 * Creates or edits one witness statement for a report. RefreshAsync unpacks a HazOcsParameter and
 * sets the title and the investigator-comments flag. It creates the onboard crew lookup once,
 * points it at the vessel and incident date, and then loads the statement. Picking a crew member
 * in the lookup copies that person's ids, names, rank and nationality into the statement, while
 * clearing the pick wipes them. Save validates and asks the statement to save itself. The
 * statement's SaveExecuted event then either notifies the parent through the messenger and closes,
 * or shows an alert. Cleanup unhooks the statement events before releasing it and the lookup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class WitnessDetailEditViewModel : BaseNavigationViewModel
    {
        //PARAMETERS
        private string _vesselId;
        /// <summary>
        /// These fields are filled by ExtractParameters and keep their previous values if the
        /// parameter is null or not a HazOcsParameter.
        /// </summary>
        private string _reportId;
        private HazOcsParameter _hazOccParamenter;
        private string _statementId;
        private string _parentId;
        private IncidentCommon _incidentVisibilities;
        private DateTime? _incidentDate;

        //PROPERTIES
        private bool _isInvestorCommentsVisibile;

        /// <summary>
        /// Gets or sets a value indicating whether the investor comments are visible or not
        /// </summary>
        public bool IsInvestorCommentsVisible
        {
            get { return _isInvestorCommentsVisibile; }
            set { Set(() => this.IsInvestorCommentsVisible, ref _isInvestorCommentsVisibile, value); }
        }

        private bool _isReadOnlyMode;

        /// <summary>
        /// Gets or sets a value indicating whether the witness statement view is in readonly mode.
        /// </summary>
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => this.IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        private IncidentWitnessViewModel _witnessStatement;

        /// <summary>
        /// Gets or sets the witness statement that is being viewed or edited
        /// </summary>
        public IncidentWitnessViewModel WitnessStatement
        {
            get { return _witnessStatement; }
            set { Set(() => this.WitnessStatement, ref _witnessStatement, value); }
        }

        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Gets or sets the onboard crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        //COMMANDS
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the relay command to save the witness statement
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created on first read. Its enabled state comes from CanSave and is re-queried
            // through RaiseCommandChanges.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }


        /// <summary>
        /// Initialises a new instance of the <see cref="WitnessDetailEditViewModel" /> class.
        /// </summary>
        public WitnessDetailEditViewModel() : base("Add Witness Statement", "Add Witness Statement", null)
        {
            if (IsInDesignMode)
            {
                // Supplies sample names and today's date for the designer only.
                GetDesignTimeData();
            }
        }

        /// <summary>
        /// Refreshes this view model using the supplied parameter
        /// </summary>
        /// <param name="parameter">The object that represents the parameter value</param>
        /// <returns>The task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the title, comment visibility, lookup vessel and data load
            // all read the extracted fields.
            ExtractParameters(parameter);
            SetTitle();
            SetInvestigatorCommentsVisibility();

            if (CrewLookup == null)
            {

                // Created only on the first refresh and reused afterwards. SelectedCrewChanged is
                // wired as its selection callback.
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            }

            if (CrewLookup != null)
            {
                CrewLookup.VesselId = _vesselId;
                if (_incidentDate.HasValue)
                {
                    // Date drops the time of day, so an incident at 14:30 filters crew by midnight
                    // of that day.
                    CrewLookup.SelectedTransactionDate = _incidentDate.Value.Date;
                }
            }

            // Runs after the lookup exists, because GetDataForEdit sets the lookup's selected item
            // for a statement that already has a crew member.
            await GetDataForEdit();
        }


        /// <summary>
        /// Raises the command changed events
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it does not exist yet, so the requery
            // always has a command to act on.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates this instance
        /// </summary>
        /// <returns>Whether the model is valid or not</returns>
        public override bool Validate()
        {
            bool isValid = true;

            // A missing statement counts as valid, so the result then depends only on
            // base.Validate.
            if (_witnessStatement != null)
            {
                isValid = _witnessStatement.Validate();
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// A method that is called when the selected crew has been changed
        /// </summary>
        /// <param name="selectedCrew">The chosen crew member</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Selections made before the data is marked loaded leave the statement untouched, but
            // the commands are still re-queried below.
            if (IsDataLoaded)
            {


                if (selectedCrew != null && selectedCrew.Entity != null && WitnessStatement != null)
                {
                    WitnessStatement.CrwId = selectedCrew.Entity.CrewId;
                    WitnessStatement.IcwCrwIdTp = selectedCrew.Entity.CrewTempId;
                    // The permanent crew id wins and the temporary id is used only when CrewId is
                    // null.
                    WitnessStatement.NewCrewId = selectedCrew.Entity.CrewId ?? selectedCrew.Entity.CrewTempId;

                    WitnessStatement.Surname = selectedCrew.Entity.LastName;
                    WitnessStatement.Forename = selectedCrew.Entity.FirstName;

                    if (WitnessStatement.CrewRanks != null)
                    {
                        // FirstOrDefault sets the rank to null when no rank Identifier matches the
                        // crew member's RankId.
                        WitnessStatement.SelectedCrewRank = WitnessStatement.CrewRanks.FirstOrDefault(x => x.Identifier == selectedCrew.Entity.RankId);
                    }

                    if (WitnessStatement.CrewNationality != null)
                    {
                        WitnessStatement.SelectedCrewNationality = WitnessStatement.CrewNationality.FirstOrDefault(x => x.Identifier == selectedCrew.Entity.Nationality);
                    }
                }
                else
                {
                    // A null pick, a pick without an entity, or no statement all route here, and
                    // ClearCrew does nothing when the statement is null.
                    ClearCrew();
                }
            }


            RaiseCommandChanges();
        }


        /// <summary>
        /// Set the title if this is an Edit
        /// </summary>
        private void SetTitle()
        {
            // A non-blank statement id means an existing statement; otherwise the constructor's
            // "Add Witness Statement" title stays.
            if (!string.IsNullOrWhiteSpace(_statementId))
            {
                Title = "Edit Witness Statement";
            }
        }

        /// <summary>
        /// Extracts the parameters from the passed in parameter
        /// </summary>
        /// <param name="parameter">passed in parameter</param>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null)
            {
                // The as cast yields null for any other type, so the fields below are left as they
                // were.
                _hazOccParamenter = parameter as HazOcsParameter;
                if (_hazOccParamenter != null)
                {

                    _vesselId = _hazOccParamenter.VesselId;
                    _reportId = _hazOccParamenter.ReportId;
                    _parentId = _hazOccParamenter.ParentId;
                    _statementId = _hazOccParamenter.StatementId;
                    // If the visibilities are not an IncidentCommon, this is null and
                    // SetInvestigatorCommentsVisibility leaves the flag unchanged.
                    _incidentVisibilities = _hazOccParamenter.IncidentVisibilities as IncidentCommon;
                    _incidentDate = _hazOccParamenter.IncidentDate;
                }
            }
        }


        /// <summary>
        /// Sets the visibility of the Investigator comments column
        /// </summary>
        private void SetInvestigatorCommentsVisibility()
        {
            if (_incidentVisibilities != null)
            {
                // The comments show only for incidents and crew accidents; other event types hide
                // them.
                IsInvestorCommentsVisible = _incidentVisibilities.IsIncident || _incidentVisibilities.IsCrewAccident;
            }
        }

        /// <summary>
        /// Gets The data for edit.
        /// </summary>
        /// <returns>The task.</returns>
        private async Task GetDataForEdit()
        {
            // The busy count is raised here and lowered in the finally block even if the fetch
            // throws.
            AddIsBusy();
            // Replaces any token from an earlier load so each load uses its own cancellation
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            IncidentWitness entity = null;

            // A cancelled fetch is swallowed and leaves entity null, so a blank statement is built
            // below instead.
            try
            {
                if (!string.IsNullOrWhiteSpace(_statementId))
                {
                    // Only an existing statement id triggers a fetch; a new statement skips the
                    // service call entirely.
                    entity = await VMService.DataService.VesselHazoccService.GetIncidentWitnessById(_statementId, token);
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
                WitnessStatement = new IncidentWitnessViewModel(entity, _vesselId, NavigationContext, false);
            }
            else
            {
                // The new statement is tied to the current report through ImrId.
                WitnessStatement = new IncidentWitnessViewModel(NavigationContext, _vesselId, false);
                WitnessStatement.ImrId = _reportId;
            }

            // When the stored statement has either crew id, the lookup is given a search item
            // built from the stored ids and names, so it shows the current witness. NewCrewId uses
            // the same permanent-before-temporary rule as SelectedCrewChanged.
            if (!string.IsNullOrWhiteSpace(WitnessStatement.CrwId) || !string.IsNullOrWhiteSpace(WitnessStatement.IcwCrwIdTp))
            {
                WitnessStatement.NewCrewId = WitnessStatement.CrwId ?? WitnessStatement.IcwCrwIdTp;
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                {
                    CrewId = WitnessStatement.CrwId,
                    CrewTempId = WitnessStatement.IcwCrwIdTp,
                    FirstName = WitnessStatement.Forename,
                    LastName = WitnessStatement.Surname

                }, NavigationContext, false));

                
            }
            else if(!string.IsNullOrWhiteSpace(_statementId))
            {
                // Marks an existing statement with no crew ids as having no crew match.
                WitnessStatement.CrewNotFound = true;
            }

            WitnessStatement.SetStartMarkDirty();

            // These handlers are removed again in Cleanup before the statement is released.
            WitnessStatement.PropertyChanged += WitnessStatement_PropertyChanged;
            WitnessStatement.SaveExecuted += WitnessStatement_SaveExecuted;
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>Whether the model can save or not.</returns>
        private bool CanSave()
        {
            // Save is enabled only once a statement exists and reports itself dirty.
            return WitnessStatement != null && WitnessStatement.IsDirty;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // Invalid input stops here, and nothing is saved.
            if (Validate())
            {
                // Started without waiting; the outcome reaches this view model through
                // SaveExecuted rather than through this task.
                Task executedTask = SaveAsync();
            }
        }


        /// <summary>
        /// Saves the witness statement.
        /// </summary>
        /// <returns>
        /// The task.
        /// </returns>
        private async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                // Cancellation during the save is swallowed, and the busy count is still released
                // in finally.
                await WitnessStatement.Save();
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
        /// Called when witness detail property changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">event arguments</param>
        private void WitnessStatement_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs != null && WitnessStatement != null)
            {
                // When CrewNotFound changes, the crew fields and the lookup selection are wiped.
                // Every property change also re-queries the commands, so edits that make the
                // statement dirty enable Save.
                if (eventArgs.PropertyName == GetPropertyName(() => WitnessStatement.CrewNotFound))
                {
                    ClearCrew();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when the save has been executed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">event arguments</param>
        private void WitnessStatement_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                // Sends true with _parentId as the messenger token, so only recipients registered
                // under that token receive it, before the view closes.
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                // A false or missing result keeps the view open and tells the user the save
                // failed.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Witness Statement save failed!");
            }
        }

        /// <summary>
        /// Clears the crew
        /// </summary>
        private void ClearCrew()
        {
            if (WitnessStatement != null)
            {
                // Before the data is loaded, clearing is skipped so the initial load is not wiped.
                if (IsDataLoaded)
                {
                    if (CrewLookup != null)
                    {
                        CrewLookup.SelectedItem = null;
                    }

                    WitnessStatement.CrwId = null;
                    WitnessStatement.IcwCrwIdTp = null;
                    WitnessStatement.NewCrewId = null;

                    WitnessStatement.SelectedCrewRank = null;
                    WitnessStatement.Surname = null;
                    WitnessStatement.Forename = null;
                    WitnessStatement.SelectedCrewNationality = null;
                }
            }
        }


        /// <summary>
        /// Gets the design time data
        /// </summary>
        private void GetDesignTimeData()
        {
            WitnessStatement = new IncidentWitnessViewModel()
            {
                Forename = "FIRST NAME",
                Surname = "LAST NAME",
                Date = DateTime.Today
            };
        }

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Events are unhooked before the statement's own cleanup so no handler runs on a
            // released view model.
            if (_witnessStatement != null)
            {
                _witnessStatement.PropertyChanged -= WitnessStatement_PropertyChanged;
                _witnessStatement.SaveExecuted -= WitnessStatement_SaveExecuted;
                _witnessStatement.Cleanup();
                _witnessStatement = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            _incidentVisibilities = null;
            _hazOccParamenter = null;
            // Dropped so a later read of SaveCommand would build a fresh command.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
