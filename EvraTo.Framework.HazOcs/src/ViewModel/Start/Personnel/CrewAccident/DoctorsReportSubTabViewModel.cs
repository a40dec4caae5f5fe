/*
 * Shows and edits the doctor's report for one incident. Refresh takes the incident identifier from
 * its parameter, returns to read-only mode, turns permissions off for a closed incident and then
 * loads the report through the vessel HazOcc data service. The loaded report is wrapped in a
 * report view model and a visit collection, and changes in either call RaiseCommandChanges so the
 * save, cancel and edit commands re-evaluate. Saving attaches only the dirty visits to the report
 * entity, and a completed save, like a cancel, triggers a full Refresh that reloads from the
 * service.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident
{
    public class DoctorsReportSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Taken from the last non-null Refresh parameter; a null parameter leaves the previous
        /// identifier in place.
        /// </summary>
        private string _incidentId;
        private bool _isVesselInManagement;
        private CrewDoctorsReportViewModel _doctorsReport;
        private DoctorVisitEditableCollection _visits;

        /// <summary>
        /// Set from the security key only in the constructor, after which SetPermissions can only
        /// lower it, so once false it stays false for this instance even if a later refresh finds
        /// the incident open.
        /// </summary>
        private bool _hasPermissions;
        /// <summary>
        /// Forced back to true on every Refresh; EditReport toggles it and copies the new value to
        /// the visit collection.
        /// </summary>
        private bool _isReadOnlyMode;

        #region Commands

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;
        #endregion

        #endregion

        #region Proeperties

        public CrewDoctorsReportViewModel DoctorsReport
        {
            get { return _doctorsReport; }
            set { Set(() => this.DoctorsReport, ref _doctorsReport, value); }
        }

        public DoctorVisitEditableCollection Visits
        {
            get { return _visits; }
            set { Set(() => this.Visits, ref _visits, value); }
        }

        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => this.HasPermissions, ref _hasPermissions, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => this.IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        #region Commands

        #region Save

        public RelayCommand SaveCommand
        {
            // Commands are created lazily on first access, which is why RaiseCommandChanges checks
            // the backing fields before touching them.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDoctorReport, CanSave)); }
        }

        #endregion

        #region Cancel

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        #endregion

        #region Edit Report

        public RelayCommand EditReportCommand
        {
            get { return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport)); }
        }

        #endregion

        #endregion

        #endregion

        #region Constructors

        public DoctorsReportSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "DOCTOR'S REPORT", false)
        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs",
                "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;

            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Uses a design-time navigation context and skips the permission lookup, so HasPermissions
        /// stays false.
        /// </summary>
        public DoctorsReportSubTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "DOCTOR'S REPORT", false)
        {
        }

        #endregion

        #region Public Methods

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            base.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (parameter != null)
            {
                _incidentId = parameter.Identifier;
            }

            // Every refresh, including the ones after a save or cancel, returns the tab to
            // read-only until EditReport is used again.
            IsReadOnlyMode = true;

            SetPermissions();
            // The load is started without awaiting it, so Refresh returns while the report may
            // still be being fetched.
            GetCrewDoctorReport();
        }

        /// <summary>
        /// Valid only if the base check passes and, when a report is loaded, the report's own
        /// validation passes; with no report only the base check counts.
        /// </summary>
        public override bool Validate()
        {
            var reportStatus = true;
            if (_doctorsReport != null)
            {
                reportStatus = _doctorsReport.Validate();
            }
            return base.Validate() && reportStatus;
        }

        #endregion

        #region Private Methods

        #region Permissions

        private void SetPermissions()
        {
            // Set report operations are disabled if incident common report is closed

            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // True only if the key allowed it and the incident is still open; an open incident
                // keeps whatever was already granted.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        #endregion

        #region Get Doctors Report

        private async Task GetCrewDoctorReport()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            CrewDoctorsReport doctorReport = null;

            // A cancelled load is swallowed and treated like an empty result, and the finally
            // block balances AddIsBusy whatever happens.
            try
            {
                // With no incident identifier no request is made, doctorReport stays null and the
                // current report and visits are left unchanged.
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    doctorReport =
                        await VMService.DataService.VesselHazoccService.GetCrewDoctorsReport(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Set the report VM

            if (doctorReport != null)
            {
                // Each successful load creates a fresh report view model and subscribes to its
                // change and save events.
                DoctorsReport = new CrewDoctorsReportViewModel(doctorReport, NavigationContext);
                DoctorsReport.PropertyChanged += DoctorsReport_PropertyChanged;
                DoctorsReport.SaveExecuted += DoctorsReport_SaveExecuted;

                // ExternalChanges lets edits inside the visit collection refresh command states
                // the same way report property changes do.
                Visits = new DoctorVisitEditableCollection(NavigationContext, doctorReport.Visits, _incidentId)
                {
                    ExternalChanges = RaiseCommandChanges,

                };
            }
        }

        #endregion

        #region Report Saved

        private void DoctorsReport_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            // After a save the whole tab reloads from the service, which also resets read-only
            // mode and dirty flags.
            Refresh(base.Parameter);
        }

        #endregion
        #region Doctors Report Changes

        private void DoctorsReport_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Update command states if the report changes

            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (_editReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion
        #region Save Report

        private bool CanSave()
        {
            // Save is available when the report or at least one visit has unsaved changes;
            // CanCancel applies the same rule.
            return (DoctorsReport != null && DoctorsReport.IsDirty) ||
                   (Visits != null && Visits.Any(visit => visit.IsDirty));
        }

        private void SaveDoctorReport()
        {
            if (DoctorsReport != null && DoctorsReport.Validate())
            {
                // Only dirty visits are sent, so with three visits of which one was edited, the
                // entity carries a single visit.
                DoctorsReport.Entity.Visits = Visits.Where(x => x.IsDirty).Select(y => y.Entity).ToList();
                SaveDoctorReportAsync();
            }
        }

        private async Task SaveDoctorReportAsync()
        {
            AddIsBusy();
            try
            {
                // A cancelled save is swallowed, and the busy counter is released in finally.
                await DoctorsReport.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Cancel
        private void Cancel()
        {
            // Cancelling discards edits by reloading the report from the service.
            Refresh(base.Parameter);
        }

        private bool CanCancel()
        {
            return(DoctorsReport != null && DoctorsReport.IsDirty) ||
                   (Visits != null && Visits.Any(visit => visit.IsDirty));
        }
        #endregion

        #region EditReport
        private bool CanEditReport()
        {
            // Editing can start only for a vessel in management and only from read-only mode, so
            // the command disables itself once edit mode is entered.
            return _isVesselInManagement && IsReadOnlyMode;
        }
        private void EditReport()
        {
            // Without permission the mode is not toggled, but the visit collection is still synced
            // to the current mode and command states are refreshed.
            if(_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            if(Visits != null)
            {
                Visits.IsReadOnlyMode = IsReadOnlyMode;
            }
            RaiseCommandChanges();
        }
        #endregion
        #endregion

        #region Dispose
        public override void Cleanup()
        {
            // Handlers are detached before the report is cleaned up so its events no longer reach
            // this tab.
            if (DoctorsReport != null)
            {
                DoctorsReport.PropertyChanged -= DoctorsReport_PropertyChanged;
                DoctorsReport.SaveExecuted -= DoctorsReport_SaveExecuted;
                DoctorsReport.Cleanup();
                DoctorsReport = null;
            }

            if (Visits != null)
            {
                Visits.Cleanup();
                Visits = null;
            }

            // Clearing the backing fields means the commands would be rebuilt lazily if the
            // properties are read again.
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
