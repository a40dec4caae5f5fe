namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

    /// <summary>
    /// Shows the summary of one port inadequacy report for a vessel. RefreshAsync requires a
    /// parameter carrying a vessel menu item and an inadequacy id. It replaces the current
    /// cancellation token and loads the report through the vessel service while the busy count is
    /// raised. A loaded report is wrapped as PortInadequacies, its records become
    /// PortInadequacyRecords, and the first record is selected, which sends a SelectionMessage
    /// tagged with this NavigationContext.ID. Changes to busy state, to PortInadequacies and to the
    /// selection all call RaiseCommandChanges, and CanClose is false while either level is busy.
    /// </summary>
    public class InadequacySummaryViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private EnvironmentalManagementParameter _parameter;

        private InadequacyMarpolDetailsViewModel _dischargeDetails;
        public InadequacyMarpolDetailsViewModel DischargeDetails
        {
            get => this._dischargeDetails;
            set => this.Set(() => this.DischargeDetails, ref _dischargeDetails, value);
        }

        private PortInadequaciesViewModel _portInadequacies;
        public PortInadequaciesViewModel PortInadequacies
        {
            get => _portInadequacies;
            set
            {
                if (this.Set(() => this.PortInadequacies, ref _portInadequacies, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<PortInadequacyRecordsViewModel> _portInadequacyRecords;
        public SpecialisedObservableCollection<PortInadequacyRecordsViewModel> PortInadequacyRecords
        {
            get => _portInadequacyRecords;
            set => this.Set(() => this.PortInadequacyRecords, ref _portInadequacyRecords, value);
        }

        private PortInadequacyRecordsViewModel _selectedPortInadequacyRecords;
        public PortInadequacyRecordsViewModel SelectedPortInadequacyRecords
        {
            get => _selectedPortInadequacyRecords;
            set
            {
                // Set returns false when the value is unchanged, so re-selecting the same record
                // neither sends a message nor raises command changes.
                if (Set(() => SelectedPortInadequacyRecords, ref _selectedPortInadequacyRecords, value))
                {
                    if (value != null)
                    {
                        // Only non-null selections are broadcast, and the message carries this
                        // context's ID. Clearing the selection, as Cleanup does, only raises
                        // command changes.
                        Messenger.Default.Send(new SelectionMessage<PortInadequacyRecordsViewModel>(SelectedPortInadequacyRecords, NavigationContext.ID));
                    }

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Uses empty titles and no icon. Sample data is built only in design mode.
        /// </summary>
        public InadequacySummaryViewModel()
            : base(string.Empty, string.Empty, null)
        {
            if (IsInDesignMode)
            {
                this.PortInadequacies = new PortInadequaciesViewModel(new PortInadequacies()
                {
                    ArrivalDate = new DateTime(2017, 10, 05, 11, 00, 00),
                    Berth = "B & I Ferryport",
                    CompanyEmail = "contact@sample-company.example",
                    CompanyName = "Sample Company",
                    DepartureDate = new DateTime(2017, 10, 12, 10, 00, 00),
                    OccurenceDate = new DateTime(2017, 10, 25, 10, 00, 00),
                    PortType = PortOperationType.OffShorePort,
                    Port = "A Baiuca",
                    PortTypeOtherDesc = "Other Port",
                    PriorNotification = true,
                    Confirmation = true
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                this.DischargeDetails = new InadequacyMarpolDetailsViewModel();

                this.PortInadequacyRecords = new SpecialisedObservableCollection<PortInadequacyRecordsViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    new PortInadequacyRecordsViewModel(
                        new PortInadequacyRecords {
                            Marpol = EnvironmentCategoriesType.Cargo,
                            WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.NoneOilyWater),
                            WasteTypeId = EnumsHelper.GetKeyValue(AnnexIDischargeTypes.NoneOilyWater),
                            ProblemEncountered = "ProblemEncountered",
                            MaxVolume = 100,
                            IssueReported = true,
                            ReportedTo = "ReportedTo",
                            ResponseRecord = "ResponseRecord",
                            PortFacilityAvailable = true,
                            Comments = "Comments"
                        }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                };
            }
        }

        /// <summary>
        /// isVisible is not passed, so the discharge details pane is created hidden.
        /// </summary>
        protected override void Initialise()
        {
            DischargeDetails = new InadequacyMarpolDetailsViewModel(base.NavigationContext);
        }

        public override async Task RefreshAsync(object parameter)
        {
            EnvironmentalManagementParameter param = parameter as EnvironmentalManagementParameter;
            // Stored before the null check, so a parameter of the wrong type clears any earlier
            // _parameter.
            _parameter = param;

            if (param != null && param.MenuItem != null)
            {
                _vesselId = param.MenuItem.Identifier;

                // A blank vessel id or inadequacy id leaves the title and the loaded data
                // unchanged.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(param.InadequacyId))
                {
                    Title = "Summary Inadequacy";
                    // The previous token is released before a new one is created, so a load still
                    // running from an earlier refresh is not the one passed on.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    await SetPortInadequacyDetailAsync(_parameter.InadequacyId, token);
                }
            }
        }

        /// <summary>
        /// Closing is blocked while loading; a null PortInadequacies does not block it.
        /// </summary>
        public override bool CanClose()
        {
            // Both the page's own busy state and the loaded report's busy state must be clear.
            return !base.IsBusy
                && (PortInadequacies == null || !PortInadequacies.IsBusy);
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// The busy count is raised before the call and always lowered in finally, even on failure.
        /// A cancelled request is swallowed and leaves response null, so the current data stays as
        /// it is. Any other exception propagates after the busy count is lowered.
        /// </summary>
        private async Task SetPortInadequacyDetailAsync(string inadequacyId, CancellationToken token)
        {
            PortInadequacies response = null;
            base.AddIsBusy();

            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI
                    .GetPortInadequacyDetail(inadequacyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {

                base.RemoveIsBusy();
            }

            if (response != null)
            {
                PortInadequacies = new PortInadequaciesViewModel(response, base.NavigationContext);
                // Records are read from the new wrapper rather than from the raw response.
                CreatPortInadequacyRecords(PortInadequacies.PortInadequacyRecords);
            }
        }

        /// <summary>
        /// Reuses an existing collection after calling Cleanup on it, or creates one on first load.
        /// With a null or empty list, nothing is added and the current selection is left as it was.
        /// </summary>
        private void CreatPortInadequacyRecords(System.Collections.Generic.List<PortInadequacyRecords> records)
        {
            if (PortInadequacyRecords == null)
            {
                PortInadequacyRecords = new SpecialisedObservableCollection<PortInadequacyRecordsViewModel>(base.NavigationContext);
            }
            else
            {
                PortInadequacyRecords.Cleanup();
            }
            if (records != null && records.Any())
            {
                PortInadequacyRecords.AddRange(records.Select(obj => new PortInadequacyRecordsViewModel(obj, base.NavigationContext)));
                // Selecting the first record goes through the setter, so the selection message and
                // command refresh fire. If that record is already selected, nothing fires.
                SelectedPortInadequacyRecords = PortInadequacyRecords.FirstOrDefault();
            }
        }

        /// <summary>
        /// Copies the crew member's id, first name and last name into the certifier fields. If the
        /// item or its Entity is null, the three fields are cleared instead, provided
        /// PortInadequacies exists.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<CrewSearchResultViewModel> selectedCrewDetails)
        {
            if (PortInadequacies != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                PortInadequacies.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                PortInadequacies.CertifierFirstName = selectedCrewDetails.Entity.FirstName;
                PortInadequacies.CertifierLastName = selectedCrewDetails.Entity.LastName;
            }
            else
            {
                if (PortInadequacies != null)
                {
                    PortInadequacies.CertifiedBy = null;
                    PortInadequacies.CertifierFirstName = null;
                    PortInadequacies.CertifierLastName = null;
                }
            }
        }

        /// <summary>
        /// Child view models are cleaned up and cleared in order, with base.Cleanup last. Setting
        /// PortInadequacies and the selection to null goes through their setters, which raise
        /// command changes, and a null selection sends no message.
        /// </summary>
        public override void Cleanup()
        {
            if (this.DischargeDetails != null)
            {
                this.DischargeDetails.Cleanup();
                this.DischargeDetails = null;
            }

            if (PortInadequacies != null)
            {
                this.PortInadequacies.Cleanup();
                this.PortInadequacies = null;
            }

            if (PortInadequacyRecords != null)
            {
                this.PortInadequacyRecords.Cleanup();
                this.PortInadequacyRecords = null;
            }

            if (SelectedPortInadequacyRecords != null)
            {
                this.SelectedPortInadequacyRecords.Cleanup();
                this.SelectedPortInadequacyRecords = null;
            }

            if (this._parameter != null)
            {
                this._parameter = null;
            }

            base.Cleanup();
        }
    }
}
