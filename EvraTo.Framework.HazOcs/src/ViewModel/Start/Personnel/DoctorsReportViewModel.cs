/*
 * Tab for the "DOCTORS REPORT" part of a personal-accident incident. Refresh loads the detailed
 * incident and the vessel's onboard crew. It preselects the first-aid crew member and works out
 * whether the user may edit. The Selected* lookup properties turn each chosen Lookup into a yes/no
 * value and write it into the incident. Save, Cancel and EditReport are enabled from the
 * incident's dirty state and its presence. Handlers are attached to the incident after each load
 * and detached in CleanupIncident, so one incident never keeps a stale tab subscribed. Cancel
 * reloads everything.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.HazOcs.Model;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel
{
    public class DoctorsReportViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Starts true; only EditReport toggles it.
        /// </summary>
        bool _isReadOnlyMode;
        /// <summary>
        /// Set first from the security key alone, and on each load from the key and the incident
        /// state together.
        /// </summary>
        bool _hasPermissions;
        IncidentDetailedPerAccViewModel _incident;

        /// <summary>
        /// Onboard crew for the incident's vessel, used to pick the first-aid person.
        /// </summary>
        List<VesselCrewMember> _vesselCrewList;
        VesselCrewMember _selectedCrew;

        /// <summary>
        /// Each of these lookups mirrors one yes/no field of the incident through its setter.
        /// </summary>
        Lookup _selectedFirstAidAdmin;
        Lookup _selectedResusEquip;
        Lookup _selectedAuthWorkplace;
        Lookup _selectedDrugsAlcohol;
        Lookup _selectedSpectacles;
        Lookup _selectedSpectaclesWorn;

        /// <summary>
        /// Built on first read of the matching property, and set back to null in Cleanup.
        /// </summary>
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

        public List<VesselCrewMember> VesselCrewList
        {
            get { return _vesselCrewList; }
            set { Set(() => VesselCrewList, ref _vesselCrewList, value); }
        }

        /// <summary>
        /// Runs only when the value actually changes. A crew member writes its CrewId into
        /// FirstAidPerson, and null writes an empty string, so Incident must be loaded before this
        /// is set.
        /// </summary>
        public VesselCrewMember SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                if (Set(() => SelectedCrew, ref _selectedCrew, value))
                {
                    if (value != null)
                    {
                        Incident.FirstAidPerson = _selectedCrew.CrewId;
                    }
                    else
                    {
                        _incident.FirstAidPerson = "";
                    }
                }
            }
        }

        /// <summary>
        /// Writes into the incident only for a non-null selection while an incident is loaded.
        /// Clearing the selection leaves the incident's FirstAidAdmin unchanged. The next five
        /// setters follow the same rule for their own fields.
        /// </summary>
        public Lookup SelectedFirstAidAdmin
        {
            get { return _selectedFirstAidAdmin; }
            set
            {
                if (Set(() => SelectedFirstAidAdmin, ref _selectedFirstAidAdmin, value))
                {
                    if (_incident != null &&  value != null)
                        _incident.FirstAidAdmin = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }

        public Lookup SelectedResusEquip
        {
            get { return _selectedResusEquip; }
            set
            {
                if (Set(() => SelectedResusEquip, ref _selectedResusEquip, value))
                {
                    if (_incident != null && value != null)
                        _incident.ResusEquip = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }

        public Lookup SelectedAuthWorkplace
        {
            get { return _selectedAuthWorkplace; }
            set
            {
                if (Set(() => SelectedAuthWorkplace, ref _selectedAuthWorkplace, value))
                {
                    if (_incident != null && value != null)
                        _incident.InjPersonAuthPlace = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }

        public Lookup SelectedDrugsAlcohol
        {
            get { return _selectedDrugsAlcohol; }
            set
            {
                if (Set(() => SelectedDrugsAlcohol, ref _selectedDrugsAlcohol, value))
                {
                    if (_incident != null && value != null)
                        _incident.DrugsAlcohol = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }

        public Lookup SelectedSpectacles
        {
            get { return _selectedSpectacles; }
            set
            {
                if (Set(() => SelectedSpectacles, ref _selectedSpectacles, value))
                {
                    if (_incident != null && value != null)
                        _incident.InjPersonSpecs = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }

        public Lookup SelectedSpectaclesWorn
        {
            get { return _selectedSpectaclesWorn; }
            set
            {
                if (Set(() => SelectedSpectaclesWorn, ref _selectedSpectaclesWorn, value))
                {
                    if (_incident != null && value != null)
                        _incident.PersonSpecsWorn = SharedFunctions.HazOccYesNoConverter(value.Identifier);
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Save and Cancel are enabled only while the incident is dirty; EditReport is enabled
        /// whenever an incident is loaded.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        public RelayCommand EditReportCommand => _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
        #endregion

        #region Constructors
        public DoctorsReportViewModel()
        {
        }
        public DoctorsReportViewModel(INavigationContext navigationContext) : base(navigationContext, "DOCTORS REPORT", false)
        {
            // Initial permission comes from the module security key; Refresh later combines it
            // with the incident's closed state.
            _hasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isReadOnlyMode = true;
        }
        #endregion

        #region Commands Methods
        // Commands
        private void EditReport()
        {
            // Without permission the toggle does nothing and the tab stays read-only. With
            // permission, each call switches between read-only and editable.
            if (_hasPermissions)
                IsReadOnlyMode = !IsReadOnlyMode;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled as long as any incident is loaded, whether or not the user has permission.
        /// </summary>
        private bool CanEditReport()
        {
            return Incident != null;
        }

        // Other methods

        public async override void Refresh(object parameter)
        {
            var incidentPreview = parameter as IncidentPreviewViewModel;

            AddIsBusy();

            if (incidentPreview != null)
            {
                try
                {
                    // Detaches the old incident's handlers and clears the crew selection before
                    // anything new is fetched.
                    CleanupIncident();
                    CleanupLookups();

                    // Each reload releases the previous token, so an earlier load still running
                    // gets a different token from this one.
                    CancellationToken token = GetCancellationToken();
                    var entity = await VMService.DataService.VesselHazoccService.GetIncidentDetPerAccById(incidentPreview.Identifier, token);
                    Incident = new IncidentDetailedPerAccViewModel(entity, NavigationContext);

                    // Edit permission needs the module key and an incident that is either open or
                    // a safety observation. For example, a key with permission on a closed
                    // incident that is not a safety observation gives false; on a closed safety
                    // observation it gives true.
                    if (Incident != null)
                        HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission
                            && (!Incident.IncidentCommon.IsClosed || Incident.IncidentCommon.IsSafeObs);

                    VesselCrewList = await VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewMembers(incidentPreview.VesselId, token);

                    // Preselection happens only when both the crew list and a stored first-aid
                    // person exist. If no crew id matches, SelectedCrew stays null from
                    // CleanupLookups.
                    if (VesselCrewList != null && !String.IsNullOrWhiteSpace(_incident.FirstAidPerson))
                    {
                        if (VesselCrewList.Exists(x => x.CrewId == _incident.FirstAidPerson))
                            SelectedCrew = VesselCrewList.Find(x => x.CrewId == _incident.FirstAidPerson);
                    }

                    // Subscribed only after loading and preselection are done, so those steps
                    // raise no command updates through these handlers.
                    Incident.PropertyChanged += Incident_PropertyChanged;
                    Incident.SaveExecuted += Incident_SaveExecuted;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // Any failure other than cancellation shows an error alert instead of
                    // propagating.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Doctor's Report load failed!");
                }
            }
            else
            {
                CleanupIncident();
            }

            // Runs after every load attempt, so a fresh load starts clean and the command states
            // are re-evaluated.
            ClearIsDirty();
            RaiseCommandChanges();

            RemoveIsBusy();

            base.Refresh(parameter);
        }

        private void Incident_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only a save reported as successful (Data true) clears the dirty state; a failed save
        /// leaves it set.
        /// </summary>
        private void Incident_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                ClearIsDirty();
            }
        }

        private void Cancel()
        {
            Refresh(Parameter);
        }

        // Save

        public async void Save()
        {
            // Delegates saving to the incident view model; success comes back through its
            // SaveExecuted event.
            if (_incident!=null)
            {
                await Incident.Save();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "HazOcc Report Save failed!");
            }
        }

        /// <summary>
        /// CanSave and CanCancel share this condition, so both enable together once the incident is
        /// edited.
        /// </summary>
        public bool CanSave()
        {
            return Incident != null && Incident.IsDirty;
        }

        // Cancel

        public bool CanCancel()
        {
            return Incident != null && Incident.IsDirty;
        }

        // Raise Command Changes

        private void RaiseCommandChanges()
        {
            // Reading each property builds any command not created yet, so all three re-check
            // their CanExecute.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (EditReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Other Methods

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
                Incident.PropertyChanged -= Incident_PropertyChanged;
                Incident.SaveExecuted -= Incident_SaveExecuted;
                Incident.Cleanup();
                Incident = null;
            }
        }

        /// <summary>
        /// Clean up the lookup used to store the crew id's
        /// </summary>
        public void CleanupLookups()
        {
            // Sets the backing field directly instead of going through the SelectedCrew setter.
            // This means clearing never writes an empty FirstAidPerson into the incident and works
            // while Incident is null.
            Set(() => SelectedCrew, ref _selectedCrew, null);
            VesselCrewList = null;
        }

        /// <summary>
        /// Dropping the command fields means a later read of a command property builds a new
        /// command. The incident's handlers are detached before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (_editReportCommand != null)
            {
                _editReportCommand = null;
            }

            CleanupIncident();
            CleanupLookups();

            base.Cleanup();
        }
        #endregion

    }
}
