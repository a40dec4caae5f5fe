/*
 * Shows and edits the overview of one occurrence inside the event-details tab. Each Refresh reads
 * vessel data and edit permission from the preview parameter, then builds a near-miss, incident or
 * accident overview view model from the IncidentCommon flags and keeps it in Incident. The Edit,
 * Save and Cancel commands work on that child. Edit toggles a shared read-only flag and pushes it
 * into the child, Save and Cancel are enabled only while the child has unsaved changes, and Cancel
 * rebuilds everything through Refresh. Children call RaiseCommandChanges when their properties
 * change, so the command states follow the user's edits.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class EventDetailOverviewSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region public fields

        private string _vesselId;

        private string _vesselName;

        private bool _isVesselInManagement;

        private bool _hasPermissions;

        /// <summary>
        /// Security-key result, read once in the constructor and kept so each Refresh can recompute
        /// HasPermissions from it instead of from a value an earlier occurrence may have narrowed.
        /// </summary>
        private bool _hasSecurityKeyPermission;

        private bool _isReadOnlyMode;

        private BaseViewModel _incident;

        /// <summary>
        /// These compare the exact runtime type, so a subclass of either overview view model
        /// matches neither flag and is handled by the near-miss branch wherever the flags are
        /// tested.
        /// </summary>
        private bool _isAccident => Incident is not null && Incident.GetType() == typeof(AccidentOverviewViewModel);

        private bool _isIncident => Incident is not null && Incident.GetType() == typeof(IncidentOverviewViewModel);

        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        public BaseViewModel Incident
        {
            get => _incident;
            set => Set(() => Incident, ref _incident, value);
        }

        /// <summary>
        /// Reports whether the loaded child has unsaved changes. An accident counts its detail or
        /// any PPE-worn lookup row, an incident counts its detail or hierarchy explorer, and any
        /// other child counts its near-miss event detail. It is false with no child or when the
        /// checked parts are null, and it is the sole condition for both CanSave and CanCancel.
        /// </summary>
        private bool _isIncidentDirty
        {
            get
            {
                if (_incident is not null)
                {
                    if (_isAccident)
                    {
                        var vwAccident = (AccidentOverviewViewModel)Incident;
                        if (vwAccident is not null)
                            return (vwAccident.AccidentDetail is not null && vwAccident.AccidentDetail.IsDirty) ||
                                (vwAccident.PPEWornLookup is not null && vwAccident.PPEWornLookup.Any(x => x.IsDirty));
                    }
                    else if (_isIncident)
                    {
                        var vwIncident = (Incident as IncidentOverviewViewModel);
                        if (vwIncident is not null)
                            return (vwIncident.IncidentDetail is not null && vwIncident.IncidentDetail.IsDirty) ||
                                (vwIncident.HierarchyExplorer is not null && vwIncident.HierarchyExplorer.IsDirty);
                    }
                    else
                    {
                        var vwNearMiss = ((NearMissOverviewViewModel)Incident).EventDetail;
                        if (vwNearMiss is not null)
                            return vwNearMiss.IsDirty;
                    }
                }

                return false;
            }
        }

        private RelayCommand _editReportCommand;
        /// <summary>
        /// Each command is created on first access together with its can-execute predicate, so
        /// merely reading the property is enough to bring it into existence.
        /// </summary>
        public RelayCommand EditReportCommand => _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        #endregion

        /// <summary>
        /// The screen always starts read-only; isVesselInManagement only gates the Edit command
        /// through CanEditReport.
        /// </summary>
        public EventDetailOverviewSubTabViewModel(INavigationContext context, bool isVesselInManagement) : base(context, "OVERVIEW", true)
        {
            _hasSecurityKeyPermission = VMService.ModuleService.GetSecurityKey("HazOcs",
                    "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            HasPermissions = _hasSecurityKeyPermission;

            IsReadOnlyMode = true;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor; only in design mode does it set a placeholder near-miss child
        /// for the designer to render.
        /// </summary>
        public EventDetailOverviewSubTabViewModel() : base(NavigationContext.DesignContext(), "OVERVIEW", true)
        {
            if (IsInDesignMode)
            {
                HasPermissions = true;
                IsReadOnlyMode = true;
                Incident = new NearMissOverviewViewModel();
            }
        }

        /// <summary>
        /// Clears dirty state on this tab and its navigation context before rebuilding the child,
        /// so every refresh, including one started by Cancel, begins clean and read-only.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            ExtractParameters(parameter);
            IsReadOnlyMode = true;
            // Runs after ExtractParameters, which recomputes HasPermissions from the security-key
            // result kept by the constructor. A closed occurrence ends with no edit permission,
            // unless it is a safety observation.
            SetPermissions();

            // The busy indicator spans only the child construction below.
            AddIsBusy();

            if (Parameter is not null && Parameter.IncidentCommon is not null)
            {
                // Exactly one branch is taken, tested in the order near miss, incident, accident;
                // if no flag is set or IncidentCommon is null, the previous Incident stays in
                // place. Only the near-miss child gets SaveExecuted, so only its save calls
                // RefreshTab.
                if (Parameter.IncidentCommon.IsNearMiss)
                    Incident =
                            new NearMissOverviewViewModel(NavigationContext, Parameter.Identifier, _isReadOnlyMode)
                            {
                                OnPropertyChanged = RaiseCommandChanges,
                                SaveExecuted = RefreshTab
                            };

                else if (Parameter.IncidentCommon.IsIncident)
                    Incident = new IncidentOverviewViewModel(NavigationContext, Parameter,
                        _isReadOnlyMode, _vesselId, _vesselName)
                    {
                        OnPropertyChanged = RaiseCommandChanges
                    };

                else if (Parameter.IncidentCommon.IsAccident)
                    Incident = new AccidentOverviewViewModel(NavigationContext, Parameter.Identifier,
                        _isReadOnlyMode, _vesselId, Parameter.IncidentCommon, Parameter.IncidentDate)
                    {
                        OnPropertyChanged = RaiseCommandChanges
                    };
            }

            RemoveIsBusy();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Both the child's and the base validation are always evaluated, because neither result
        /// short-circuits the other; the tab is valid only if both pass.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (_incident is not null)
                isValid = _incident.Validate();

            return base.Validate() && isValid;
        }

        #region private methods

        /// <summary>
        /// Can only clear HasPermissions, never set it. For example, an open occurrence with the
        /// key granted stays true, while a closed one that is not a safety observation becomes
        /// false.
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter is not null && Parameter.IncidentCommon is not null)
                HasPermissions = (!Parameter.IncidentCommon.IsClosed || Parameter.IncidentCommon.IsSafeObs) && HasPermissions;
        }

        /// <summary>
        /// Discards unsaved child edits by rebuilding the child from the same Parameter, which also
        /// returns the tab to read-only.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }

        public bool CanCancel()
        {
            return _isIncidentDirty;
        }

        /// <summary>
        /// Validation runs synchronously, but the returned task is not awaited, so Save returns
        /// before the child's save completes.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// Picks the save path by the child's exact type; with no child loaded it only shows an
        /// error alert.
        /// </summary>
        private async Task SaveAsync()
        {
            if (_incident is null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "HazOcc Report Save failed!");
                return;
            }

            // After each awaited save the tab returns to read-only and re-raises the commands,
            // which re-enables Edit because CanEditReport requires read-only mode.
            if (_isAccident)
            {
                await ((AccidentOverviewViewModel)Incident).Save();
                IsReadOnlyMode = true;
                RaiseCommandChanges();
            }
            else if (_isIncident && ((IncidentOverviewViewModel)Incident).Validate())
            {
                await ((IncidentOverviewViewModel)Incident).Save();
                IsReadOnlyMode = true;
                RaiseCommandChanges();
            }
            else
            {
                await ((NearMissOverviewViewModel)Incident).Save();
                IsReadOnlyMode = true;
                RaiseCommandChanges();
            }
        }

        public bool CanSave()
        {
            return _isIncidentDirty;
        }

        /// <summary>
        /// A null parameter leaves the vessel fields and HasPermissions unchanged.
        /// </summary>
        private void ExtractParameters(HazOccPreviewResponseViewModel parameter)
        {
            if (parameter is not null)
            {
                _vesselId = parameter.VesselId;
                _vesselName = parameter.VesselName;

                // Editable with the security key when the occurrence is open, or closed but marked
                // a safety observation; no IncidentCommon means no permission.
                HasPermissions = _hasSecurityKeyPermission && parameter.IncidentCommon is not null &&
                    (!parameter.IncidentCommon.IsClosed || parameter.IncidentCommon.IsSafeObs);
            }
        }

        /// <summary>
        /// Re-queries can-execute on all three commands. It is handed to each child as
        /// OnPropertyChanged, so child edits update Save and Cancel.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand is not null)
                SaveCommand.RaiseCanExecuteChanged();

            if (CancelCommand is not null)
                CancelCommand.RaiseCanExecuteChanged();

            if (EditReportCommand is not null)
                EditReportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Without permission nothing changes except the re-raise at the end. With permission the
        /// flipped flag is pushed into the child: an incident also enables its hierarchy explorer
        /// button when editable, and an accident re-checks its area supervisor rank enability.
        /// Since CanEditReport demands read-only mode, running the command normally switches into
        /// edit mode.
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
                if (Parameter.IncidentCommon.IsNearMiss)
                {
                    ((NearMissOverviewViewModel)Incident).IsReadOnlyMode = _isReadOnlyMode;
                }
                else if (Parameter.IncidentCommon.IsIncident)
                {
                    if (Incident is IncidentOverviewViewModel incidentOverview)
                    {
                        incidentOverview.IsReadOnlyMode = _isReadOnlyMode;

                        if (incidentOverview.HierarchyExplorer is not null)
                            incidentOverview.HierarchyExplorer.IsButtonEnabled = !IsReadOnlyMode;
                    }
                }
                else if (Parameter.IncidentCommon.IsAccident)
                {
                    ((AccidentOverviewViewModel)Incident).IsReadOnlyMode = _isReadOnlyMode;
                    ((AccidentOverviewViewModel)Incident).CheckAreaSupervisorRankEnability();
                }
            }
            RaiseCommandChanges();
        }


        /// <summary>
        /// Permission is not part of this predicate; a user without it can still run the command,
        /// but EditReport then changes nothing.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && IsReadOnlyMode &&  Incident is not null;
        }

        /// <summary>
        /// Runs after the near-miss child saves: it clears the navigation dirty flag and sends a
        /// Modified entity-change message for the parameter so that subscribers are notified.
        /// </summary>
        private void RefreshTab()
        {
            NavigationContext?.ClearIsDirty();
            Parameter?.RaiseEntityChangeMessage(ChangeTypes.Modified);
        }

        #endregion

        /// <summary>
        /// Drops the cached commands so any later access builds new ones, and cleans up the child
        /// before the base class.
        /// </summary>
        public override void Cleanup()
        {
            _editReportCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            if (Incident is not null)
            {
                Incident.Cleanup();
                Incident = null;
            }

            base.Cleanup();
        }
    }
}
