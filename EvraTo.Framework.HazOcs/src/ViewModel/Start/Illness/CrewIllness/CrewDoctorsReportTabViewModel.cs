/*
 * Drives the doctor's report tab of a crew illness incident. It loads the report for the current
 * incident into a report view model and an editable visit collection, and exposes edit, save and
 * cancel commands. Refresh clears dirty state, switches to read-only, narrows permissions and
 * starts the load without awaiting it. A completed save or a cancel both run Refresh again, which
 * reloads the data and puts the tab back into read-only mode. Changes in the report or the visits
 * re-evaluate all three commands through RaiseCommandChanges.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.CrewIllness
{
    public class CrewDoctorsReportTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Incident identifier used for loading. It is only replaced when Refresh gets a non-null
        /// parameter, so a null parameter reloads the previous incident.
        /// </summary>
        private string _incidentId;
        /// <summary>
        /// Fixed at construction. CanEditReport requires it to be true, so editing is only offered
        /// when it is set.
        /// </summary>
        private bool _isVesselInManagement;

        private CrewDoctorsReportViewModel _doctorsReport;
        private DoctorVisitEditableCollection _visits;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        #endregion

        #region Properties
        public CrewDoctorsReportViewModel DoctorsReport
        {
            get => _doctorsReport;
            set => Set(() => DoctorsReport, ref _doctorsReport, value);
        }

        public DoctorVisitEditableCollection Visits
        {
            get => _visits;
            set => Set(() => Visits, ref _visits, value);
        }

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

        /// <summary>
        /// Each command is created on first read and then reused. Cleanup clears the fields, so a
        /// later read builds a new command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(SaveDoctorReport, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand ??
                    (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// HasPermissions starts from the Permission flag of the module security key.
        /// SetPermissions can later lower it but never raise it.
        /// </summary>
        public CrewDoctorsReportTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "DOCTOR'S REPORT", isEditable: false)
        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4")
                .Permission;

            _isVesselInManagement = isVesselInManagement;
        }

        public CrewDoctorsReportTabViewModel()
           : base(NavigationContext.DesignContext(), "DOCTOR'S REPORT", isEditable: false)
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears dirty flags on both the tab and the navigation context, then switches to
        /// read-only and checks permissions before the load starts. The load task is not awaited,
        /// so this returns before the report arrives.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (parameter != null)
            {
                _incidentId = parameter.Identifier;
            }
            IsReadOnlyMode = true;
            
            SetPermissions();

            var t = GetCrewDoctorReport();
        }

        public override bool Validate()
        {
            var doctorReportIsValid = true;

            if (_doctorsReport != null)
            {
                doctorReportIsValid = _doctorsReport.Validate();
            }

            return base.Validate() && doctorReportIsValid;
        }

        private void SetPermissions()
        {
            // The current value is ANDed in, so a closed incident turns permission off and nothing
            // here turns it back on. For example, a key permission of true with IsClosed true
            // gives false for every later refresh of this instance.
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        /// <summary>
        /// Loads the report and, only on success, replaces DoctorsReport and Visits and subscribes
        /// to the new report's events. A blank id or a cancelled request leaves both properties as
        /// they were.
        /// </summary>
        private async Task GetCrewDoctorReport()
        {
            AddIsBusy();
            // Swaps in a fresh cancellation token before the request is made.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            CrewDoctorsReport doctorReport = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    doctorReport = await VMService.DataService.VesselHazoccService.GetCrewDoctorsReport(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is a user operation
            }
            finally
            {
                // Sits in finally so every AddIsBusy is matched, even when the request throws.
                RemoveIsBusy();
            }

            if (doctorReport != null)
            {
                DoctorsReport = new CrewDoctorsReportViewModel(doctorReport, NavigationContext);
                DoctorsReport.PropertyChanged += DoctorsReport_PropertyChanged;
                DoctorsReport.SaveExecuted += DoctorsReport_SaveExecuted;
                // Through ExternalChanges, edits inside the visit collection re-evaluate the tab's
                // commands.
                Visits = new DoctorVisitEditableCollection(NavigationContext, doctorReport.Visits, _incidentId)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
        }

        /// <summary>
        /// After the report saves, Refresh reloads it from the service and returns the tab to
        /// read-only.
        /// </summary>
        private void DoctorsReport_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            Refresh(Parameter);
        }

        private void DoctorsReport_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Checks the backing fields rather than the properties, so a command that was never
            // read is not created just to raise its event.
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

        /// <summary>
        /// CanCancel uses the same test: both commands are enabled when the report or any visit is
        /// dirty.
        /// </summary>
        private bool CanSave()
        {
            return (_doctorsReport != null && _doctorsReport.IsDirty) ||
                (_visits != null && _visits.Any(visit => visit.IsDirty));
        }

        private void SaveDoctorReport()
        {
            if (_doctorsReport != null && _doctorsReport.Validate())
            {
                // Only dirty visits are sent with the report. For example, with three loaded
                // visits and one edited, the entity's Visits list holds one item.
                DoctorsReport.Entity.Visits = Visits.Where(x => x.IsDirty).Select(y => y.Entity).ToList();

                var t = SaveDoctorReportAsync();
            }
        }

        private async Task SaveDoctorReportAsync()
        {
            AddIsBusy();

            try
            {
                await _doctorsReport.Save();
            }
            catch (OperationCanceledException)
            {
                // do nothing, this is a user operation
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Cancel()
        {
            Refresh(Parameter);
        }

        private bool CanCancel()
        {
            return (_doctorsReport != null && _doctorsReport.IsDirty) ||
                (_visits != null && _visits.Any(visit => visit.IsDirty));
        }

        /// <summary>
        /// Requires read-only mode, so this command can only enter edit mode. Leaving edit mode
        /// happens through Refresh, after a save or a cancel.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void EditReport()
        {
            // Without permission the mode stays as it is, but the visit collection is still synced
            // and the commands are still re-evaluated.
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            if (_visits != null)
            {
                _visits.IsReadOnlyMode = IsReadOnlyMode;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches the handlers before the report is cleaned up, so the released report no longer
        /// calls back into this tab.
        /// </summary>
        public override void Cleanup()
        {
            if (_doctorsReport != null)
            {
                _doctorsReport.PropertyChanged -= DoctorsReport_PropertyChanged;
                _doctorsReport.SaveExecuted -= DoctorsReport_SaveExecuted;
                _doctorsReport.Cleanup();
                DoctorsReport = null;
            }

            if (_visits != null)
            {
                _visits.Cleanup();
                Visits = null;
            }

            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
