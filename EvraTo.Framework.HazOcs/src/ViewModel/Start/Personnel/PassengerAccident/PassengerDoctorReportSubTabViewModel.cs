/*
 * Drives the doctor's report sub-tab of a passenger accident occurrence. Each Refresh discards the
 * previous report, returns to read-only mode and applies the permission rules. It then points the
 * on-board crew lookup at the occurrence's vessel and incident date, loads the report through the
 * hazardous-occurrence data service and wraps the result in an editable view model. Edits come
 * back through the report's PropertyChanged event, which recomputes the dependent enablement flags
 * and re-evaluates the commands. Save and Cancel both end in Refresh, so the tab always returns to
 * a freshly loaded, read-only report.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.PassengerAccident
{
    public class PassengerDoctorReportSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Private Members

        /// <summary>
        /// False while Refresh rebuilds the report and set true only at the end of GetDoctorReport,
        /// so SelectedCrewChanged ignores the lookup changes that loading itself causes.
        /// </summary>
        private bool _isDataLoaded;
        /// <summary>
        /// Fixed at construction; EditReportCommand can only execute when this is true.
        /// </summary>
        private bool _isVesselInManagement;
        private bool _hasPermissions;
        /// <summary>
        /// Set back to true on every Refresh; only EditReport clears it, and only when
        /// HasPermissions is true.
        /// </summary>
        private bool _isReadOnlyMode;

        private PassengerDoctorsReportViewModel _doctorReport;
        private bool _isEquipmentLocationEnabled;
        private bool _isAlcoholConsumedEnabled;
        private bool _isSpectaclesWornEnabled;
        private bool _isVesselCrewListEnabled;
        private OnBoardCrewLookupControlViewModel _crewLookup;

        private RelayCommand _editReportCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion Private Members

        #region Public Properties

        //Security key ref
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

        public PassengerDoctorsReportViewModel DoctorReport
        {
            get { return _doctorReport; }
            set { Set(() => DoctorReport, ref _doctorReport, value); }
        }

        public bool IsEquipmentLocationEnabled
        {
            get { return _isEquipmentLocationEnabled; }
            set { Set(() => IsEquipmentLocationEnabled, ref _isEquipmentLocationEnabled, value); }
        }

        public bool IsAlcoholConsumedEnabled
        {
            get { return _isAlcoholConsumedEnabled; }
            set { Set(() => IsAlcoholConsumedEnabled, ref _isAlcoholConsumedEnabled, value); }
        }

        public bool IsSpectaclesWornEnabled
        {
            get { return _isSpectaclesWornEnabled; }
            set { Set(() => IsSpectaclesWornEnabled, ref _isSpectaclesWornEnabled, value); }
        }

        public bool IsVesselCrewListEnabled
        {
            get { return _isVesselCrewListEnabled; }
            set { Set(() => IsVesselCrewListEnabled, ref _isVesselCrewListEnabled, value); }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public RelayCommand EditReportCommand
        {
            // Created lazily on first read; RaiseCommandChanges checks the backing fields so it
            // never forces creation.
            get { return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        #endregion Public Properties

        #region Constructors

        public PassengerDoctorReportSubTabViewModel() : base(NavigationContext.DesignContext(), "DOCTOR'S REPORT", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        
        /// <summary>
        /// The lookup gets SelectedCrewChanged as its callback, and HasPermissions starts from the
        /// module security key, to be narrowed later by SetPermissions.
        /// </summary>
        public PassengerDoctorReportSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "DOCTOR'S REPORT", false, false)

        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            _isVesselInManagement = isVesselInManagement;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The order matters: the old report is released and read-only mode set before loading, and
        /// enablement is computed only after the await, once the new DoctorReport exists.
        /// </summary>
        public override async void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _isDataLoaded = false;
            CleanupDoctorReport();

            IsReadOnlyMode = true;
            RaiseCommandChanges();
            SetPermissions();

            // Cleanup sets the lookup to null, so a Refresh after Cleanup rebuilds it here.
            if (CrewLookup == null) CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            CrewLookup.VesselId = parameter?.VesselId;
            if (parameter != null && parameter.IncidentDate != null)
            {
                // Only the date part is kept, so an incident at 14:30 gives midnight of that day.
                CrewLookup.SelectedTransactionDate = parameter.IncidentDate.Value.Date;
            }

            await GetDoctorReport();
            // Right after a Refresh, IsReadOnlyMode is true, so all four enablement flags come out
            // false.
            UpdateControlsEnabilities();
        }

        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            //Set Crew Id by selected Crew
            if (_isDataLoaded && DoctorReport != null)
            {
                // Either id is enough: an entry with only a CrewTempId stores a null CrewId
                // together with that temp id.
                if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
                {
                    DoctorReport.FirstAidAdministeredBy = selectedCrew.Entity.CrewId;
                    DoctorReport.FirstAidAdministeredByCrwIdTp = selectedCrew.Entity.CrewTempId;
                }
                else
                {
                    DoctorReport.FirstAidAdministeredBy = null;
                    DoctorReport.FirstAidAdministeredByCrwIdTp = null;
                }
            }
            // Runs even while loading, when the report itself is left untouched.
            RaiseCommandChanges();
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // A closed incident forces HasPermissions to false; nothing in this class sets it
                // back to true afterwards.
                HasPermissions = !Parameter.IncidentCommon.IsClosed ? HasPermissions : false;
            }
        }

        private void UpdateControlsEnabilities()
        {
            if (_doctorReport != null)
            {
                // Each dependent field is enabled only in edit mode and only while its controlling
                // yes/no answer is true.
                IsVesselCrewListEnabled = !_isReadOnlyMode && _doctorReport.IsFirstAidAdministered;
                IsEquipmentLocationEnabled = !_isReadOnlyMode && _doctorReport.IsResuscitationEquipmentAvailable;
                IsAlcoholConsumedEnabled = !_isReadOnlyMode && _doctorReport.HasConsumedDrugOrAlcohol;
                IsSpectaclesWornEnabled = !_isReadOnlyMode && _doctorReport.HasSpectacle;
            }
        }

        private async Task GetDoctorReport()
        {
            AddIsBusy();
            // Any earlier token is released before a new one is created for this load.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PassengerDoctorsReport doctorReportDetails = null;
            try
            {
                // Without an identifier no service call is made, and the tab shows a blank report.
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    doctorReportDetails = await VMService.DataService.VesselHazoccService.GetPassengerDoctorsReport(Parameter.Identifier, token);
                 }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (doctorReportDetails != null)
            {
                DoctorReport = new PassengerDoctorsReportViewModel(doctorReportDetails, NavigationContext, false);
            }
            else
            {
                // Reached both when the service returns nothing and when the load is cancelled,
                // because the cancellation is swallowed and doctorReportDetails stays null.
                DoctorReport = new PassengerDoctorsReportViewModel(NavigationContext, false);
            }

            //Set Selected Crew. If first aid administered by is an ex-crew, instead of change it, create a pseudo option for look-up but with the same CDC
            if (DoctorReport != null && CrewLookup != null)
            {
                //Reset value
                CrewLookup.SelectedItem = null;

                if (!string.IsNullOrWhiteSpace(DoctorReport.FirstAidAdministeredBy) || !string.IsNullOrWhiteSpace(DoctorReport.FirstAidAdministeredByCrwIdTp))
                {
                    // _isDataLoaded is still false at this point, so setting SelectedItem does not
                    // write back into the report through SelectedCrewChanged.
                    CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                        new OnboardCrewSearchResponseViewModel(
                            new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse
                            {
                                CrewId = DoctorReport.FirstAidAdministeredBy,
                                CrewTempId = DoctorReport.FirstAidAdministeredByCrwIdTp,
                                FirstName = DoctorReport.FirstAidAdministeredByForename,
                                LastName = DoctorReport.FirstAidAdministeredBySurname
                            }, NavigationContext, false));
                }
            }

            _isDataLoaded = true;
            // Called only after the report and the crew lookup are fully set up; CanSave and
            // CanCancel depend on the report's IsDirty.
            DoctorReport.SetStartMarkDirty();
            // These handlers attach to the new report instance; CleanupDoctorReport detaches
            // SaveExecuted before the next load.
            DoctorReport.PropertyChanged += DoctorReport_PropertyChanged;
            DoctorReport.SaveExecuted += SaveExecuted;
        }

        private void DoctorReport_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseExternalChanges();
        }

        private void SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // After a save the tab reloads, so the stored data is shown again in read-only mode.
            Refresh(Parameter);
        }

        private bool CanSave()
        {
            // Save and Cancel share this rule: both are available only when the report has unsaved
            // changes.
            return DoctorReport != null && DoctorReport.IsDirty;
        }

        private void Save()
        {
            // Nothing is saved when Validate fails.
            if (Validate())
            {
                // Started without awaiting; SaveAsync manages the busy indicator itself.
                Task t = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                if(_doctorReport != null)
                {
                    await _doctorReport.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanCancel()
        {
            return DoctorReport != null && DoctorReport.IsDirty;
        }

        private void Cancel()
        {
            // Reloads from the service, which throws away any edits made to the current report
            // instance.
            Refresh(Parameter);
        }

        private bool CanEditReport()
        {
            // The permission check happens in EditReport. A user without permission can therefore
            // run the command, but it only recomputes enablement and the tab stays read-only.
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = false;
            }
            UpdateControlsEnabilities();
            RaiseCommandChanges();
        }

        private void RaiseExternalChanges()
        {
            UpdateControlsEnabilities();

            //Unselect Crew if no longer first aid administered
            if (_crewLookup != null && _doctorReport != null && !_doctorReport.IsFirstAidAdministered)
            {
                // Keeps the lookup consistent with the report once first aid is no longer marked
                // as administered.
                _crewLookup.SelectedItem = null;
            }
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // The backing fields are checked instead of the properties so that commands the view
            // has never bound are not created here.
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

        public override void Cleanup()
        {
            CleanupDoctorReport();

            // The lookup is cleared and dropped, so the next Refresh builds a new one.
            if (_crewLookup != null)
            {
                _crewLookup.Clear();
                _crewLookup = null;
            }

            // Nulling the fields lets the property getters create fresh commands if the instance
            // is used again.
            _cancelCommand = null;
            _saveCommand = null;
            _editReportCommand = null;

            base.Cleanup();
        }

        private void CleanupDoctorReport()
        {
            if (_doctorReport != null)
            {
                // Only SaveExecuted is detached before the report's own Cleanup runs.
                _doctorReport.SaveExecuted -= SaveExecuted;
                _doctorReport.Cleanup();
                _doctorReport = null;
            }
        }

        #endregion Public Methods
    }
}
