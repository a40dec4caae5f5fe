/*
 * Backs a sub-tab that shows, edits and saves one passenger's accident details for a report.
 * Initialise loads the nationality, marital status and gender lookups in parallel. Refresh drops
 * the current detail, recomputes permissions and fetches the detail by report identifier, then
 * builds embark and disembark port lookups whose selections are written back into the detail.
 * Command availability depends on IsReadOnlyMode, the vessel management flag and the detail's
 * dirty state, and is re-evaluated whenever the detail raises PropertyChanged. Cancel, or a save
 * whose SaveExecuted result is true, toggles the mode and reloads through Refresh.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.PassengerAccident
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HazardousOccurrences;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;

    /// <summary>
    /// This is the passenger details sub-tab view model.
    /// </summary>
    public class PassengerDetailsSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        private string _reportId;
        private HazOccPreviewResponseViewModel _param;
        private bool _isVesselInManagement;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;

        private List<MarineLookup> _nationalityLookup;
        private List<MarineLookup> _companionNationalityLookup;
        private HazOccPassengerAccidentDetailViewModel _passengerDetail;
        private List<MarineLookup> _maritalStatusList;
        /// <summary>
        /// Captured once when the instance is built, to the second, with kind Unspecified; it does
        /// not move forward while the tab stays open.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTimeKind.Unspecified);
        private PortLookupControlViewModel _embarkLookup;
        private PortLookupControlViewModel _disEmbarkLookup;
        private List<MarineLookup> _genderList;

        public bool HasPermissions
        {
            get
            {
                return _hasPermissions;
            }
            set
            {
                Set(() => HasPermissions, ref _hasPermissions, value);
            }
        }

        public bool IsReadOnlyMode
        {
            get
            {
                return _isReadOnlyMode;
            }
            set
            {
                Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
            }
        }

        public List<MarineLookup> NationalityLookup
        {
            get
            {
                return _nationalityLookup;
            }
            set
            {
                Set(() => NationalityLookup, ref _nationalityLookup, value);
            }
        }

        public List<MarineLookup> CompanionNationalityLookup
        {
            get
            {
                return _companionNationalityLookup;
            }
            set
            {
                Set(() => CompanionNationalityLookup, ref _companionNationalityLookup, value);
            }
        }

        public HazOccPassengerAccidentDetailViewModel PassengerDetail
        {
            get
            {
                return _passengerDetail;
            }
            set
            {
                Set(() => PassengerDetail, ref _passengerDetail, value);
            }
        }

        public List<MarineLookup> MaritalStatusList { get => _maritalStatusList; set => Set(() => MaritalStatusList, ref _maritalStatusList, value); }

        public PortLookupControlViewModel EmbarkLookup { get => _embarkLookup; set => Set(() => EmbarkLookup, ref _embarkLookup, value); }

        public PortLookupControlViewModel DisEmbarkLookup { get => _disEmbarkLookup; set => Set(() => DisEmbarkLookup, ref _disEmbarkLookup, value); }

        public List<MarineLookup> GenderList { get => _genderList; set => Set(() => GenderList, ref _genderList, value); }

        public DateTime MaxDateOfBirth => _maxDateOfBirth;

        /// <summary>
        /// Each command is created on first access and cached, so later reads return the same
        /// instance.
        /// </summary>
        public RelayCommand EditReportCommand => _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private RelayCommand _editReportCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="PassengerDetailsSubTabViewModel"/> class.
        /// </summary>
        public PassengerDetailsSubTabViewModel()
            : base(NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public PassengerDetailsSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "DETAILS", false, false)
        {
            // The field is set directly, so the view model starts read-only without raising a
            // change notification.
            _isReadOnlyMode = true;
            // This is the only place HasPermissions can become true; SetPermissions can only keep
            // it or lower it to false.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        public override void Initialise()
        {
            // Not awaited: Initialise returns before the three lookups finish loading.
            OnInitialiseAsync();
        }

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Cleans up and nulls any previous detail first, so the reload below starts from an
            // empty state.
            ClearAllDirty();
            _param = parameter;
            SetPermissions();
            // With a null parameter nothing is fetched and PassengerDetail stays null.
            if (_param != null)
            {
                _reportId = _param.Identifier;
                // Started without awaiting, so Refresh returns while the fetch is still running.
                GetPassengerDetailAsync(GetCurrentCancellationToken());
            }
        }

        private void SetPermissions()
        {
            // Reads the base Parameter, not the _param field assigned just before.
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // A closed incident forces false; an open one leaves the current value. Once
                // false, it stays false for the life of this instance.
                HasPermissions = Parameter.IncidentCommon.IsClosed ? false : HasPermissions;
            }
        }

        private bool CanSave()
        {
            // Save is offered only when a detail exists and it reports unsaved changes.
            return PassengerDetail != null && PassengerDetail.IsDirty;
        }

        private void Save()
        {
            // Validation must pass before anything is sent; the save itself runs without being
            // awaited.
            if (PassengerDetail != null && PassengerDetail.Validate())
            {
                SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // Follow-up work is driven by the detail's SaveExecuted event, handled in
                // ThirdPartyDetail_SaveExecuted.
                await PassengerDetail.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even on cancellation or failure, keeping AddIsBusy and RemoveIsBusy calls
                // paired.
                RemoveIsBusy();
            }
        }

        private async Task GetPassengerDetailAsync(CancellationToken token)
        {
            // A blank report id skips the fetch, so the detail stays null after Refresh and only
            // empty port lookups are built below.
            if (!string.IsNullOrWhiteSpace(_reportId))
            {
                HazOccPassengerAccidentDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselHazoccService.GetPassengerAccidentDetail(_reportId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The response is null when the call was cancelled or returned nothing; a blank
                // detail is then created so the form can still be filled in.
                if (response != null)
                {
                    PassengerDetail = new HazOccPassengerAccidentDetailViewModel(response, NavigationContext, false);
                }
                else
                {
                    PassengerDetail = new HazOccPassengerAccidentDetailViewModel(NavigationContext);
                }
            }

            if (PassengerDetail != null)
            {
                // A lookup is pre-filled with the stored port only when a port id is already
                // recorded.
                if (!string.IsNullOrWhiteSpace(PassengerDetail.EmbarkedInPortId))
                {
                    EmbarkLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail() { PortIdentifier = PassengerDetail.EmbarkedInPortId, PortName = PassengerDetail.EmbarkedInPortName, CountryCode = PassengerDetail.EmbarkedInCountryCode }), _param.VesselId, OnEmbarkLookupChanged);
                }
                if (!string.IsNullOrWhiteSpace(PassengerDetail.DisembarkedAtPortId))
                {
                    DisEmbarkLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail() { PortIdentifier = PassengerDetail.DisembarkedAtPortId, PortName = PassengerDetail.DisembarkedInPortName, CountryCode = PassengerDetail.DisembarkedAtCountryCode }), _param.VesselId, OnDisEmbarkLookupChanged);
                }

                // Any change to the detail re-checks the Save, Cancel and Edit commands.
                PassengerDetail.PropertyChanged += RaiseCommandChanges;
                PassengerDetail.SaveExecuted += ThirdPartyDetail_SaveExecuted;
                PassengerDetail.SetStartMarkDirty();
            }

            // Covers the first load, a missing detail and a detail with no stored port. For
            // example, if EmbarkedInPortId is empty, the pre-filled branch is skipped and this
            // empty lookup replaces any lookup left over from an earlier load.
            if (EmbarkLookup == null || PassengerDetail == null || string.IsNullOrWhiteSpace(PassengerDetail.EmbarkedInPortId))
            {
                EmbarkLookup = new PortLookupControlViewModel(NavigationContext, null, _param.VesselId, OnEmbarkLookupChanged);
            }

            if (DisEmbarkLookup == null || PassengerDetail == null || string.IsNullOrWhiteSpace(PassengerDetail.DisembarkedAtPortId))
            {
                DisEmbarkLookup = new PortLookupControlViewModel(NavigationContext, null, _param.VesselId, OnDisEmbarkLookupChanged);
            }

            RaiseCommandChange();
        }

        private void ThirdPartyDetail_SaveExecuted(object sender, EventArgs<bool> result)
        {
            if (result != null && result.Data)
            {
                // On a successful save the mode is toggled, the detail is dropped and everything
                // is reloaded from the service.
                IsReadOnlyMode = !IsReadOnlyMode;
                ClearAllDirty();
                Refresh(_param);
            }
        }

        private void RaiseCommandChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChange();
        }

        private async Task OnInitialiseAsync()
        {
            // The three loads run concurrently, and each keeps its own busy count paired in its
            // finally block.
            await Task.WhenAll(
                GetNationalityAsync(GetCurrentCancellationToken()),
                GetMaritalStatusList(GetCurrentCancellationToken()),
                GetGenderList(GetCurrentCancellationToken()));
        }

        private async Task GetGenderList(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                GenderList = await VMService.DataService.CrewOnboardAPI.GetCrewGender(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnDisEmbarkLookupChanged(PortLookupWrapper selectedPort)
        {
            // A null selection or a selection with no entity leaves the stored disembark port
            // unchanged.
            if (PassengerDetail != null && selectedPort != null && selectedPort.Entity != null)
            {
                PassengerDetail.DisembarkedAtPortId = selectedPort.Entity.PortIdentifier;
                PassengerDetail.DisembarkedInPortName = selectedPort.Entity.PortName;
                PassengerDetail.DisembarkedAtCountryCode = selectedPort.Entity.CountryCode;
            }
        }

        private void OnEmbarkLookupChanged(PortLookupWrapper selectedPort)
        {
            // The embark port id, name and country code are copied together, keeping the three
            // fields consistent.
            if (PassengerDetail != null && selectedPort != null && selectedPort.Entity != null)
            {
                PassengerDetail.EmbarkedInPortId = selectedPort.Entity.PortIdentifier;
                PassengerDetail.EmbarkedInPortName = selectedPort.Entity.PortName;
                PassengerDetail.EmbarkedInCountryCode = selectedPort.Entity.CountryCode;
            }
        }

        private async Task GetMaritalStatusList(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves the previous list in place.
                MaritalStatusList = await VMService.DataService.CrewOnboardAPI.GetCrewMartialStatus(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetNationalityAsync(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                NationalityLookup = await VMService.DataService.CrewOnboardAPI.GetNationalities(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Assigns the same list reference rather than a copy. It runs after the finally block,
            // so on cancellation it takes whatever NationalityLookup held before.
            CompanionNationalityLookup = NationalityLookup;
        }

        private bool CanEditReport()
        {
            // Editing is enabled only for a vessel in management and only while the view is
            // read-only.
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void EditReport()
        {
            // Because CanEditReport requires read-only mode, this toggle switches the view into
            // edit mode.
            IsReadOnlyMode = !IsReadOnlyMode;
            RaiseCommandChange();
        }

        /// <summary>
        /// Asks each command to re-query its CanExecute so bound controls update their enabled
        /// state.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (EditReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanCancel()
        {
            // Cancel is always available, whatever the mode or dirty state.
            return true;
        }

        private void Cancel()
        {
            // Toggles the mode and discards unsaved edits by cleaning up the detail and reloading
            // it from the service.
            IsReadOnlyMode = !IsReadOnlyMode;
            ClearAllDirty();
            Refresh(_param);
        }

        private void ClearAllDirty()
        {
            if (PassengerDetail != null)
            {
                PassengerDetail.Cleanup();
                PassengerDetail = null;
            }
        }

        /// <summary>
        /// Releases the detail and the nationality list before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (PassengerDetail != null)
            {
                PassengerDetail.Cleanup();
                PassengerDetail = null;
            }

            if (NationalityLookup != null)
            {
                NationalityLookup = null;
            }

            base.Cleanup();
        }
    }
}
