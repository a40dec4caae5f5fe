/*
 * Backs the passenger illness personal-details tab, loading, editing and saving one passenger
 * detail record for the report given as Parameter. Refresh discards the previous detail, parent
 * lookup and selected parent, switches to read-only, applies permissions and creates the
 * parent-report lookup. It then starts an unawaited initialisation that loads the nationality,
 * marital status and gender lists in parallel, then the passenger detail, then the parent report
 * preview, and finally builds the embark and disembark port lookups from the loaded detail. Save
 * and Cancel both end in Refresh: Cancel directly, Save once the detail reports a successful save.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using System.ComponentModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.DragDrop;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.PassengerIllness
{
    public class PassengerIllnessDetailsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        /// <summary>
        /// Set once by the main constructor and only read by CanEditReport.
        /// </summary>
        private bool _isVesselInManagement;
        public BaseScrollItem<hazOccLookupWrapper> SelectedParent
        {
            get { return _selectedParent; }

            set
            {
                // Set returns true only when the value actually changed, so reassigning the same
                // item does not rewrite ParentReportId.
                if (Set(() => SelectedParent, ref _selectedParent, value))
                {
                    OnSelectedParentChanged();
                }
            }
        }

        private BaseScrollItem<hazOccLookupWrapper> _selectedParent;

        public HazOccControlViewModel ParentLookup
        {
            get
            {
                return _parentLookup;
            }

            set
            {
                Set(() => ParentLookup, ref _parentLookup, value);
            }
        }

        private HazOccControlViewModel _parentLookup;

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

        private bool _isReadOnlyMode;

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

        private List<MarineLookup> _nationalityLookup;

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

        /// <summary>
        /// Gets or sets the _passengerDetail for the _passenger
        /// </summary>
        public HazOccPassengerAccidentDetailViewModel PassengerDetail
        {
            get { return _passengerDetail; }

            set
            {
                Set(() => PassengerDetail, ref _passengerDetail, value);
            }
        }

        private List<MarineLookup> _companionNationalityLookup;

        /// <summary>
        /// Gets or sets the _passengerDetail for the _passenger
        /// </summary>
        private HazOccPassengerAccidentDetailViewModel _passengerDetail;


        /// <summary>
        /// Gets or sets the _maritalStatus for the _passenger
        /// </summary>

        public List<MarineLookup> MaritalStatusList
        {
            get { return _maritalStatusList; }

            set
            {
                Set(() => MaritalStatusList, ref _maritalStatusList, value);
            }
        }

        private List<MarineLookup> _maritalStatusList;

        public PortLookupControlViewModel EmbarkLookup
        {
            get { return _embarkLookup; }

            set
            {
                Set(() => EmbarkLookup, ref _embarkLookup, value);
            }
        }

        private PortLookupControlViewModel _embarkLookup;


        public PortLookupControlViewModel DisEmbarkLookup
        {
            get { return _disEmbarkLookup; }

            set
            {
                Set(() => DisEmbarkLookup, ref _disEmbarkLookup, value);
            }
        }

        private PortLookupControlViewModel _disEmbarkLookup;

        public List<MarineLookup> GenderList
        {
            get { return _genderList; }

            set
            {
                Set(() => GenderList, ref _genderList, value);
            }
        }

        private List<MarineLookup> _genderList;

        public bool HasPermissions
        {
            get { return _hasPermissions; }

            set
            {
                Set(() => HasPermissions, ref _hasPermissions, value);
            }
        }

        private bool _hasPermissions;

        /// <summary>
        /// Captured once when the instance is built, truncated to whole seconds with an Unspecified
        /// kind. For example, construction at 14:05:30.750 gives 14:05:30, and the value does not
        /// advance while the instance lives.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTimeKind.Unspecified);
        public DateTime MaxDateOfBirth
        {
            get
            {
                return _maxDateOfBirth;
            }
        }

        /// <summary>
        /// Gets the Edit report command.
        /// </summary>
        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand
                    ?? (_editReportCommand = new RelayCommand(
                                          () => EditReport(),
                                          () => CanEditReport()));
            }
        }

        private RelayCommand _editReportCommand;

        /// <summary>
        /// Gets the Cancel command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(
                                          () => Cancel(),
                                          () => CanCancel()));
            }
        }

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the SaveCommand command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                                          () => Save(),
                                          () => CanSave()));
            }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// The design-time constructor uses a design navigation context and an empty design-mode
        /// block, so no permissions or lookups are set up.
        /// </summary>
        public PassengerIllnessDetailsTabViewModel() :
            base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PERSONAL DETAILS", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        public PassengerIllnessDetailsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) :
            base(navigationContext, "PERSONAL DETAILS")
        {
            // Starts from the module security key's permission; SetPermissions narrows it further
            // on each Refresh.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            // Stored once here, so whether editing is offered is fixed for the life of this
            // instance.
            _isVesselInManagement = isVesselInManagement;
        }

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // The cleanups must run before InitialiseParentLookup, which only builds a new lookup
            // when ParentLookup is null. Without them the lookup would keep the previous report's
            // vessel and identifier.
            CleanupPassengerDetail();
            CleanupParentLookup();
            CleanupSelectedParent();

            // Every refresh, including one after Cancel or a successful save, returns the tab to
            // read-only until Edit is used again.
            IsReadOnlyMode = true;
            RaiseCommandChanges();
            SetPermissions();

            InitialiseParentLookup();

#pragma warning disable 4014
            // The initialisation is deliberately not awaited, with warning 4014 suppressed.
            // Refresh returns before the lists and detail are loaded, and progress is shown only
            // through the busy counter.
            OnInitialiseAsync();
#pragma warning restore 4014
        }


        private void InitialiseParentLookup()
        {
            if (ParentLookup == null && Parameter != null)
            {
                // The lookup offers parent reports from the last 12 months for the report's
                // vessel. Its selection callback feeds SelectedParent.
                ParentLookup = new HazOccControlViewModel(NavigationContext, Parameter.VesselId, DateTime.Now.AddMonths(-12),
                   Parameter.Identifier, ParentLookup_SelectedItemChanged);
            }
        }

        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            SelectedParent = selectedItem;
        }

        private void OnSelectedParentChanged()
        {
            if (_passengerDetail != null)
            {
                // A cleared selection, or one without an entity, sets ParentReportId to null
                // rather than leaving the old id.
                _passengerDetail.ParentReportId = _selectedParent != null && _selectedParent.Entity != null ? _selectedParent.Entity.ReportID : null;
            }
        }

        /// <summary>
        /// Sets the Permissions
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // The permission is combined with its current value, so a closed incident turns it
                // off. Once false, later refreshes cannot turn it back on, because each one ANDs
                // with the existing value.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        private bool CanSave()
        {
            // Save is enabled only for a loaded detail with unsaved changes.
            // PassengerDetailPropertyChanged re-evaluates this whenever the detail changes.
            return (PassengerDetail != null && PassengerDetail.IsDirty);
        }

        private void Save()
        {
            // A detail that fails validation is not saved and the save task is never started.
            if (PassengerDetail != null && PassengerDetail.Validate())
            {
#pragma warning disable 4014
                SaveAsync();
#pragma warning restore 4014
            }
        }

        private async Task SaveAsync()
        {
            // Every AddIsBusy in this class is paired with a RemoveIsBusy in a finally block, so
            // the busy indicator is released even when the call is cancelled or fails.
            AddIsBusy();
            try
            {
                await PassengerDetail.Save();

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task GetPassengerDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This replaces the token that OnInitialiseAsync created for the list loads, which
            // have already finished by the time this runs.
            CancellationToken token = CreateCurrentCancelationToken();

            HazOccPassengerAccidentDetail response = null;
            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    response = await VMService.DataService.VesselHazoccService.GetPassengerAccidentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null response covers a missing identifier, a cancelled request or no stored
            // record. In each of these cases a new detail is created, seeded with the report
            // identifier and vessel id, or with nulls when Parameter is null.
            if (response != null)
            {
                PassengerDetail = new HazOccPassengerAccidentDetailViewModel(response, NavigationContext, false);
            }
            else
            {
                PassengerDetail = new HazOccPassengerAccidentDetailViewModel(NavigationContext);
                PassengerDetail.Entity.ImrId = Parameter != null ? Parameter.Identifier : null;
                PassengerDetail.Entity.VesselId = Parameter != null ? Parameter.VesselId : null;
            }

            // These handlers are detached in CleanupPassengerDetail, so a detail dropped by
            // Refresh stops driving this tab's commands and refreshes.
            PassengerDetail.PropertyChanged += PassengerDetailPropertyChanged;
            PassengerDetail.SaveExecuted += PassengerDetail_SaveExecuted;
            // Called last, once the detail holds its loaded or seeded values.
            PassengerDetail.SetStartMarkDirty();
        }

        private void InitialseLookups()
        {
            // Existing port lookups are cleaned up first, so each initialisation builds fresh ones
            // bound to the current detail.
            if (EmbarkLookup != null)
            {
                EmbarkLookup.Cleanup();
                EmbarkLookup = null;
            }
            if (DisEmbarkLookup != null)
            {
                DisEmbarkLookup.Cleanup();
                DisEmbarkLookup = null;
            }
            if (PassengerDetail != null)
            {
                // A stored port id produces a lookup pre-selected with that port's id, name and
                // country code. The stored name is read back from DisembarkedInPortName for the
                // disembark side, the same property OnDisEmbarkLookupChanged writes.
                if (!string.IsNullOrWhiteSpace(PassengerDetail.EmbarkedInPortId))
                {
                    EmbarkLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail
                    {
                        PortIdentifier = PassengerDetail.EmbarkedInPortId,
                        PortName = PassengerDetail.EmbarkedInPortName,
                        CountryCode = PassengerDetail.EmbarkedInCountryCode
                    }), Parameter.VesselId, OnEmbarkLookupChanged);
                }
                if (!string.IsNullOrWhiteSpace(PassengerDetail.DisembarkedAtPortId))
                {
                    DisEmbarkLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail
                    {
                        PortIdentifier = PassengerDetail.DisembarkedAtPortId,
                        PortName = PassengerDetail.DisembarkedInPortName,
                        CountryCode = PassengerDetail.DisembarkedAtCountryCode
                    }), Parameter.VesselId, OnDisEmbarkLookupChanged);
                }
            }
            // Whichever lookup was not pre-selected, including both when there is no detail, is
            // created empty, so the view always has two lookups.
            if (EmbarkLookup == null)
            {
                EmbarkLookup = new PortLookupControlViewModel(NavigationContext, null, Parameter.VesselId, OnEmbarkLookupChanged);
            }
            if (DisEmbarkLookup == null)
            {
                DisEmbarkLookup = new PortLookupControlViewModel(NavigationContext, null, Parameter.VesselId, OnDisEmbarkLookupChanged);
            }
        }

        private void PassengerDetail_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> result)
        {
            // A false or missing result leaves the tab as it is, so the user keeps the unsaved
            // values; only a successful save triggers a reload.
            if (result != null && result.Data)
            {
                Refresh(Parameter);
            }
        }

        private void PassengerDetailPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async Task OnInitialiseAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The three lists share this token and load together. The detail waits for them, the
            // parent preview needs the detail's ParentReportId, and the port lookups read the
            // detail's port fields, so this order must be kept.
            await Task.WhenAll(GetNationalityAsync(token), GetMaritalStatusList(token), GetGenderList(token));
            await GetPassengerDetailAsync();

            await GetParentReportDetails();
            InitialseLookups();
        }

        private async Task GetParentReportDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            IncidentPreview inc = null;
            try
            {
                if (_passengerDetail != null && !string.IsNullOrWhiteSpace(_passengerDetail.ParentReportId))
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_passengerDetail.ParentReportId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (inc != null)
            {
                // Writing the field bypasses the SelectedParent setter and
                // OnSelectedParentChanged, so the loaded ParentReportId is not overwritten by this
                // display-only wrapper. The wrapper copies only the ship reference number and
                // type.
                this._selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview()
                {
                    ShipReferenceNumber = inc.ShipReferenceNumber,
                    Type = inc.Type

                }));
                // The change is raised by hand because the setter was bypassed, so the view still
                // shows the parent report.
                this.RaisePropertyChanged(() => SelectedParent);
            }
        }
        private async Task GetGenderList(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {

                GenderList = await VMService.DataService.CrewOnboardAPI.GetCrewGender(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private void OnDisEmbarkLookupChanged(PortLookupWrapper selectedPort)
        {
            // Selections without an entity are ignored, leaving the previously stored disembark
            // port unchanged.
            if (PassengerDetail != null && selectedPort != null && selectedPort.Entity != null)
            {
                PassengerDetail.DisembarkedAtPortId = selectedPort.Entity.PortIdentifier;
                PassengerDetail.DisembarkedInPortName = selectedPort.Entity.PortName;
                PassengerDetail.DisembarkedAtCountryCode = selectedPort.Entity.CountryCode;
            }
        }

        private void OnEmbarkLookupChanged(PortLookupWrapper selectedPort)
        {
            // The same rule holds for the embark side: all three port fields are copied together
            // or not at all.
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
                MaritalStatusList = await VMService.DataService.CrewOnboardAPI.GetCrewMartialStatus(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task GetNationalityAsync(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                NationalityLookup = await VMService.DataService.CrewOnboardAPI.GetNationalities(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The companion list receives the same list instance, not a copy. It is assigned even
            // after a cancelled load, in which case it gets whatever NationalityLookup holds,
            // possibly null.
            CompanionNationalityLookup = NationalityLookup;
        }

        private bool CanEditReport()
        {
            // After EditReport turns read-only mode off, this returns false, so the command
            // disables itself until the next Refresh.
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private void EditReport()
        {
            IsReadOnlyMode = !IsReadOnlyMode;

            RaiseCommandChanges();
        }
        /// <summary>
        /// Reading the command properties creates any command not yet built, so the re-evaluation
        /// also works right after Cleanup has cleared the fields.
        /// </summary>
        private void RaiseCommandChanges()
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
            // Cancel is always enabled, even in read-only mode with no changes.
            return true;
        }

        private void Cancel()
        {
            // The detail is reloaded from the service, discarding unsaved edits and returning the
            // tab to read-only mode.
            Refresh(Parameter);

        }
        /// <summary>
        /// Each owned lookup is cleaned up and each list cleared before its reference is dropped.
        /// The commands are nulled, so any later access creates new ones through the lazy getters.
        /// </summary>
        public override void Cleanup()
        {
            CleanupPassengerDetail();
            CleanupParentLookup();
            CleanupSelectedParent();

            if (_nationalityLookup != null)
            {
                _nationalityLookup.Clear();
                _nationalityLookup = null;
            }
            if (_companionNationalityLookup != null)
            {
                _companionNationalityLookup.Clear();
                _companionNationalityLookup = null;
            }

            if (_maritalStatusList != null)
            {
                _maritalStatusList.Clear();
                _maritalStatusList = null;
            }
            if (_embarkLookup != null)
            {
                _embarkLookup.Cleanup();
                _embarkLookup = null;
            }
            if (_disEmbarkLookup != null)
            {
                _disEmbarkLookup.Cleanup();
                _disEmbarkLookup = null;
            }
            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }

            _editReportCommand = null;
            _cancelCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Detaching the handlers before Cleanup stops the old detail from reaching this tab once
        /// it is replaced.
        /// </summary>
        private void CleanupPassengerDetail()
        {
            if (PassengerDetail != null)
            {
                PassengerDetail.PropertyChanged -= PassengerDetailPropertyChanged;
                PassengerDetail.SaveExecuted -= PassengerDetail_SaveExecuted;
                PassengerDetail.Cleanup();
                PassengerDetail = null;
            }
        }

        /// <summary>
        /// Works on the field directly, so no SelectedParent change is raised and
        /// OnSelectedParentChanged does not run.
        /// </summary>
        private void CleanupSelectedParent()
        {
            if (_selectedParent != null)
            {
                _selectedParent.Cleanup();
                _selectedParent = null;
            }
        }

        /// <summary>
        /// Also works on the field directly, which leaves ParentLookup null so
        /// InitialiseParentLookup builds a new one.
        /// </summary>
        private void CleanupParentLookup()
        {
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }
        }
    }
}
