/*
 * Backs the treatment tab of a crew illness report. It loads a crew treatment detail from the
 * hazardous occurrence data service and builds two port lookups, the off-signed port and the
 * treatment port, seeded from that detail. Each Refresh tears down the previous detail and
 * lookups, forces read-only mode, narrows permission for closed incidents, then loads the detail.
 * It creates the lookups only after that load completes. Port selections are copied back into the
 * detail's port id, name and country code. Cancel and a completed save both lead back to Refresh,
 * and Cleanup releases the lookups and the detail and detaches their handlers.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.CrewIllness
{
    public class CrewTreatmentTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Commands
        /// <summary>
        /// Commands are created on first access; RaiseCommandChanges skips any command that has not
        /// been built yet.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        public RelayCommand EditReportCommand =>
            _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));

        #endregion
        #region Fields

        private bool _isVesselInManagement;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;
        private CrewTreatmentDetailViewModel _crewAccidentTreatment;
        private PortLookupControlViewModel _offsignedPortLookup;
        private PortLookupControlViewModel _treatedPortLookup;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        #endregion Fields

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

        public CrewTreatmentDetailViewModel CrewAccidentTreatment
        {
            get
            {
                return _crewAccidentTreatment;
            }
            set
            {
                Set(() => CrewAccidentTreatment, ref _crewAccidentTreatment, value);
            }
        }

        public PortLookupControlViewModel OffsignedPortLookup
        {
            get { return _offsignedPortLookup; }
            set
            {
                Set(() => OffsignedPortLookup, ref _offsignedPortLookup, value);
            }
        }

        public PortLookupControlViewModel TreatedPortLookup
        {
            get { return _treatedPortLookup; }
            set
            {
                Set(() => TreatedPortLookup, ref _treatedPortLookup, value);
            }
        }


        #endregion Properties

        #region Initialisation

        public CrewTreatmentTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) : base(navigationContext, "TREATMENT")
        {
            // HasPermissions is set only here and in SetPermissions, so once it becomes false it
            // stays false for the life of this instance.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        public CrewTreatmentTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "TREATMENT")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// For example, a permitted user opening a closed incident gets false; a later refresh of
        /// an open incident does not restore true.
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = (!Parameter.IncidentCommon.IsClosed) && HasPermissions;
            }
        }

        #endregion Initialisation

        #region Event Handlers

        /// <summary>
        /// The argument is not used; every step reads the Parameter property. Tearing down first
        /// leaves the detail null, so the immediate command re-query disables save and cancel until
        /// the load finishes.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            CleanupCrewAccidentTreatment();
            CleanupLookups();
            IsReadOnlyMode = true;
            RaiseCommandChanges();
            SetPermissions();

            // Not awaited, so Refresh returns before the detail and lookups exist.
            Task getDataTask = GetData();
        }

        #endregion Event Handlers

        #region Commands

        /// <summary>
        /// Both checks must pass. With no detail loaded, only the base validation decides.
        /// </summary>
        public override bool Validate()
        {
            var isValidCrewTreatmentDetail = true;
            if (_crewAccidentTreatment != null)
            {
                isValidCrewTreatmentDetail = _crewAccidentTreatment.Validate();
            }
            return base.Validate() && isValidCrewTreatmentDetail;
        }

        #endregion Commands

        #region Methods

        #region Data Retrieval/Initialisation
        /// <summary>
        /// The lookups are seeded from the detail's stored ports, so they must be built after the
        /// fetch completes.
        /// </summary>
        private async Task GetData()
        {
            await GetTreatmentDetails();
            InitialiseLookups();
        }

        /// <summary>
        /// A new token replaces the previous one so that an older fetch can be cancelled. A blank
        /// identifier or a cancelled fetch leaves result null, and an empty detail is built. The
        /// steps after the fetch read Parameter without a null check, so this method expects
        /// Parameter to be set.
        /// </summary>
        private async Task GetTreatmentDetails()
        {
            AddIsBusy();
            CrewTreatmentDetail result = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    result = await VMService.DataService.VesselHazoccService.GetCrewTreatmentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing OperationCanceledException is Successful
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                CrewAccidentTreatment = new CrewTreatmentDetailViewModel(result, NavigationContext);
            }
            else
            {
                CrewAccidentTreatment = new CrewTreatmentDetailViewModel(NavigationContext);
            }
            CrewAccidentTreatment.VesselId = Parameter.VesselId;
            CrewAccidentTreatment.ImrId = Parameter.Identifier;
            CrewAccidentTreatment.IsIllnessReport = true;
            //Below code is required since if no record (0 Hourse Complaint) or else it wont respond to click event
            //for Radio buttons
            if (CrewAccidentTreatment.HoursComplaint == null)
            {
                CrewAccidentTreatment.HoursComplaintNo = true;
            }
            // Handlers are attached after the assignments above, so those assignments do not
            // trigger RaiseCommandChanges through this tab.
            CrewAccidentTreatment.SetStartMarkDirty();
            CrewAccidentTreatment.PropertyChanged += CrewAccidentTreatment_PropertyChanged;
            CrewAccidentTreatment.SaveExecuted += CrewAccidentTreatment_SaveExecuted;
        }

        private void InitialiseLookups()
        {
            InitialiseOffsignedPortLookup();
            InitialiseTreatedPortLookup();
        }

        /// <summary>
        /// The lookup starts with a selection only when the detail has a non-blank TreatmentPortId;
        /// otherwise it starts empty. The vessel id is passed as null when Parameter is null.
        /// </summary>
        private void InitialiseTreatedPortLookup()
        {
            PortLookupWrapper treatmentPort = null;
            if (_crewAccidentTreatment != null && !string.IsNullOrWhiteSpace(_crewAccidentTreatment.TreatmentPortId))
            {
                treatmentPort = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = _crewAccidentTreatment.TreatmentPortId,
                    PortName = _crewAccidentTreatment.TreatmentPortName,
                    CountryCode = _crewAccidentTreatment.TreatmentCountryCode
                });
            }

            TreatedPortLookup = new PortLookupControlViewModel(NavigationContext, treatmentPort, Parameter?.VesselId, TreatedPortSelectedItemChanged);
        }

        /// <summary>
        /// A selection without an entity leaves the detail's stored treatment port unchanged, but
        /// the commands are still re-queried.
        /// </summary>
        private void TreatedPortSelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (selectedPort?.Entity != null)
            {
                if (_crewAccidentTreatment != null)
                {
                    _crewAccidentTreatment.TreatmentPortId = selectedPort.Entity.PortIdentifier;
                    _crewAccidentTreatment.TreatmentPortName = selectedPort.Entity.PortName;
                    _crewAccidentTreatment.TreatmentCountryCode = selectedPort.Entity.CountryCode;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Same pattern as the treatment port, using the detail's off-signed port fields.
        /// </summary>
        private void InitialiseOffsignedPortLookup()
        {
            PortLookupWrapper offSignedPort = null;
            if (_crewAccidentTreatment != null && !string.IsNullOrWhiteSpace(_crewAccidentTreatment.OffSignedPortId))
            {
                offSignedPort = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = _crewAccidentTreatment.OffSignedPortId,
                    PortName = _crewAccidentTreatment.OffSignedPortName,
                    CountryCode = _crewAccidentTreatment.OffSignedCountryCode
                });
            }

            OffsignedPortLookup = new PortLookupControlViewModel(NavigationContext, offSignedPort, Parameter?.VesselId, OffsignedPortSelectedItemChanged);
        }

        /// <summary>
        /// A selection without an entity keeps the previous off-signed port values in the detail.
        /// </summary>
        private void OffsignedPortSelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (selectedPort?.Entity != null)
            {
                if (_crewAccidentTreatment != null)
                {
                    _crewAccidentTreatment.OffSignedPortId = selectedPort.Entity.PortIdentifier;
                    _crewAccidentTreatment.OffSignedPortName = selectedPort.Entity.PortName;
                    _crewAccidentTreatment.OffSignedCountryCode = selectedPort.Entity.CountryCode;
                }
            }

            RaiseCommandChanges();
        }

        private void CrewAccidentTreatment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A completed save triggers a full Refresh, which rebuilds the detail and both lookups and
        /// returns to read-only mode.
        /// </summary>
        private void CrewAccidentTreatment_SaveExecuted(object sender, EventArgs<bool> e)
        {
            Refresh(Parameter);
        }

        #endregion Data Retrieval/Initialisation

        #region Command Helpers

        /// <summary>
        /// Save and cancel share this rule: they are enabled only while the detail reports unsaved
        /// changes.
        /// </summary>
        private bool CanSave()
        {
            return CrewAccidentTreatment != null && (CrewAccidentTreatment.IsDirty);
        }

        /// <summary>
        /// The save runs only if validation passes and is not awaited; its completion arrives
        /// through SaveExecuted.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                Task saveTask = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await CrewAccidentTreatment.Save();
            }
            catch (OperationCanceledException)
            {
                // Do nothing OperationCanceledException is Successful
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanCancel()
        {
            return CrewAccidentTreatment != null && (CrewAccidentTreatment.IsDirty);
        }

        /// <summary>
        /// Dropping edits means reloading the detail and rebuilding the lookups from the service.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Flips only this tab's IsReadOnlyMode; no view-mode call is made on the detail. Without
        /// permission, the mode stays as it is.
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Available only for managed vessels and only while read-only, so it disables once editing
        /// begins.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
            _editReportCommand?.RaiseCanExecuteChanged();
        }

        #endregion Command Helpers

        #endregion  Methods

        #region Cleanup

        /// <summary>
        /// The lookups and the detail are released before the commands are cleared and base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupLookups();
            CleanupCrewAccidentTreatment();
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// The fields are nulled directly rather than through the properties, so no change
        /// notification is raised for the lookup properties.
        /// </summary>
        private void CleanupLookups()
        {
            if (_offsignedPortLookup != null)
            {
                _offsignedPortLookup.Cleanup();
                _offsignedPortLookup = null;
            }
            if (_treatedPortLookup != null)
            {
                _treatedPortLookup.Cleanup();
                _treatedPortLookup = null;
            }
        }
        /// <summary>
        /// Handlers are detached first so that the old detail can no longer reach this tab before
        /// it is cleaned up and dropped.
        /// </summary>
        private void CleanupCrewAccidentTreatment()
        {

            if (_crewAccidentTreatment != null)
            {
                _crewAccidentTreatment.PropertyChanged -= CrewAccidentTreatment_PropertyChanged;
                _crewAccidentTreatment.SaveExecuted -= CrewAccidentTreatment_SaveExecuted;
                _crewAccidentTreatment.Cleanup();
                _crewAccidentTreatment = null;
            }
        }

        #endregion
    }
}
