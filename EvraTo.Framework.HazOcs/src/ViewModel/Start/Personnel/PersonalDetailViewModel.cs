/*
 * Drives the personal details tab of an accident report. It loads one incident's per-accident
 * details and lets the user edit and save them. Refresh takes an IncidentPreviewViewModel and
 * fetches the entity by its Identifier under a fresh cancellation token. It then wraps the entity
 * in IncidentDetailedPerAccViewModel and subscribes to the wrapper's PropertyChanged and
 * SaveExecuted events, which CleanupIncident later detaches. The Save, Cancel and EditReport
 * commands are created on first access, and RaiseCommandChanges re-evaluates whichever of them
 * exist. Save delegates to the loaded incident, and Cancel reloads by calling Refresh with the
 * last Parameter.
 */
using System;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel
{
    /// <summary>
    /// Personal details tab of an accident report: the injured person's details. It loads the incident's per-accident details and edits them in place; editing is
    /// allowed while the incident is open (or a safe observation).
    /// </summary>
    public class PersonalDetailViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Set to true by the navigation constructor. Only EditReport changes it after that.
        /// </summary>
        bool _isReadOnlyMode;
        /// <summary>
        /// Computed in Refresh from the loaded incident's IsClosed and IsSafeObs flags.
        /// </summary>
        bool _hasPermissions;
        IncidentDetailedPerAccViewModel _incident;

        RelayCommand _saveCommand;
        RelayCommand _cancelCommand;
        RelayCommand _editReportCommand;
        #endregion

        #region Properties
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        public IncidentDetailedPerAccViewModel Incident
        {
            get { return _incident; }
            set { Set(() => Incident, ref _incident, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first access. Until then its field is null, and
        /// RaiseCommandChanges skips it.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        public RelayCommand EditReportCommand => _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
        #endregion

        #region Constructors
        /// <summary>
        /// This parameterless constructor leaves _isReadOnlyMode false, unlike the navigation
        /// constructor.
        /// </summary>
        public PersonalDetailViewModel()
        {
        }

        /// <summary>
        /// Passes the tab caption and false to TabItemViewModel, then starts the tab in read-only
        /// mode.
        /// </summary>
        public PersonalDetailViewModel(INavigationContext navigationContext) : base(navigationContext, "PERSONAL DETAILS", false)
        {
            _isReadOnlyMode = true;
        }
        #endregion

        #region Methods

        private void EditReport()
        {
            // Without permission the command runs but the mode stays read-only.
            if (_hasPermissions)
                IsReadOnlyMode = !IsReadOnlyMode;

            RaiseCommandChanges();
        }

        private bool CanEditReport()
        {
            // EditReport is available as soon as an incident is loaded, whatever the permissions.
            return Incident != null;
        }

        /// <summary>
        /// Refresh is async void, so callers, including Cancel, cannot await the reload.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            var incidentPreview = parameter as IncidentPreviewViewModel;

            AddIsBusy();

            if (incidentPreview != null)
            {
                try
                {
                    // Handlers of a previous incident are detached before loading, so its events
                    // no longer reach this tab.
                    CleanupIncident();

                    CancellationToken token = GetCancellationToken();
                    // A cancelled fetch throws OperationCanceledException, which the empty catch
                    // below swallows. Incident then stays null, because CleanupIncident already
                    // ran, while dirty state, commands and busy state are still reset afterwards.
                    var entity = await VMService.DataService.VesselHazoccService.GetIncidentDetPerAccById(incidentPreview.Identifier, token);
                    Incident = new IncidentDetailedPerAccViewModel(entity, NavigationContext);

                    if (Incident != null)
                    {
                        // For example, a closed incident that is not a safe observation gives
                        // false. An open incident gives true whatever IsSafeObs is.
                        HasPermissions = !Incident.IncidentCommon.IsClosed || Incident.IncidentCommon.IsSafeObs;
                        Incident.PropertyChanged += Incident_PropertyChanged;
                        Incident.SaveExecuted += Incident_SaveExecuted;
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            else
            {
                // A parameter that is not an IncidentPreviewViewModel, including null, unloads the
                // current incident.
                CleanupIncident();
            }

            // Values set while loading do not count as user edits.
            ClearIsDirty();
            RaiseCommandChanges();

            RemoveIsBusy();

            // The base Refresh runs last, after the incident, dirty state and commands have been
            // updated.
            base.Refresh(parameter);
        }

        private void Incident_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Every property change on the incident re-evaluates the commands, so Save and Cancel
            // become enabled as soon as the incident turns dirty.
            RaiseCommandChanges();
        }

        private void Incident_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventArgs)
        {
            // Only a successful save clears the dirty state.
            if (eventArgs != null && eventArgs.Data)
            {
                ClearIsDirty();
            }
        }

        private void Cancel()
        {
            // Reloads the same incident from the service and replaces the edited wrapper, so
            // unsaved edits are dropped.
            Refresh(Parameter);
        }

        public async void Save()
        {
            if (_incident != null)
            {
                // The loaded incident wrapper performs the save.
                await Incident.Save();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "HazOcc Report Save failed!");
            }
        }

        public bool CanSave()
        {
            // Save and Cancel follow the same rule: both need a loaded incident with unsaved
            // changes.
            return Incident != null && Incident.IsDirty;
        }

        public bool CanCancel()
        {
            return Incident != null && Incident.IsDirty;
        }

        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_editReportCommand != null)
            {
                _editReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Resets previously requested cancellation token and gets a new cancellation token
        /// </summary>
        private CancellationToken GetCancellationToken()
        {
            ReleaseCurrentCancelationToken();
            return CreateCurrentCancelationToken();
        }

        /// <summary>
        /// Cleans up the incident and detaches its event handlers
        /// </summary>
        public void CleanupIncident()
        {
            if (Incident != null)
            {
                // The handlers are detached before Cleanup and before the property is nulled, so
                // the old wrapper keeps no reference back to this tab.
                Incident.PropertyChanged -= Incident_PropertyChanged;
                Incident.SaveExecuted -= Incident_SaveExecuted;
                Incident.Cleanup();
                Incident = null;
            }
        }

        public override void Cleanup()
        {
            // With these fields null, RaiseCommandChanges does nothing for them. Reading a command
            // property again would create a new command.
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            CleanupIncident();

            base.Cleanup();
        }
        #endregion
    }
}
