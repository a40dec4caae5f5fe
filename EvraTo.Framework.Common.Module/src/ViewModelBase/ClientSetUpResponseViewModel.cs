/*
 * Wraps a ClientSetUpResponse entity as a bindable view model: each property reads from the entity
 * (falling back to null, false or 0 when there is none), and each setter writes through to the
 * entity, calls AddConditionalIsDirty only when the value really changed, and raises change
 * notification. Besides the mirrored fields it adds a computed Display label and a vessel-detail
 * list. That list is filled by LoadClientVesselDetails, which both the lazily built
 * VesselDetailsCommand and the awaitable GetVesselDetails call. Each load clears the current list,
 * swaps in a fresh cancellation token and keeps the busy state raised while the gross payroll
 * service call runs. Cleanup releases the list and the command before handing over to the base
 * class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Viewmodel for <see cref="ClientSetUpResponse"/>
    /// </summary>
    public partial class ClientSetUpResponseViewModel : BaseEntityWrapper<ClientSetUpResponse>
    {
        /// <summary>
        /// Chains to the (context, isStartMarkingDirty) constructor with dirty tracking on, so this
        /// path also ends in OnInitialised with a new empty ClientSetUpResponse.
        /// </summary>
        public ClientSetUpResponseViewModel(Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a wrapper around a new empty entity with no navigation context, using the base
        /// class's three-argument overload; unlike the context-based constructors, it does not call
        /// OnInitialised here.
        /// </summary>
        public ClientSetUpResponseViewModel()
            : base(new ClientSetUpResponse(), null, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity instead of creating one, and passes false as the third base
        /// argument where the context-only constructor passes true; OnInitialised is not called on
        /// this path.
        /// </summary>
        public ClientSetUpResponseViewModel(ClientSetUpResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand for wrapping an existing entity with dirty tracking turned on.
        /// </summary>
        public ClientSetUpResponseViewModel(ClientSetUpResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties

        /// <summary>
        /// Every string, nullable and value property down to OwnerPoolId follows this same
        /// write-through pattern, so a change to the pattern has to be repeated in each of them.
        /// </summary>
        public string ClientIdentifier
        {
            // With no wrapped entity the getter yields null rather than throwing, so bindings can
            // read it before an entity exists.
            get { return Entity?.ClientIdentifier; }
            // Without an entity the setter does nothing at all: the value is dropped and no
            // notification is raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings ordinally and
                    // case-sensitively, so changing "abc" to "ABC" counts as a change and marks
                    // the model dirty, while assigning the same text again does not.
                    if (!object.Equals(Entity.ClientIdentifier, value))
                    {
                        Entity.ClientIdentifier = value;
                        // Dirty marking happens only inside the changed branch, so re-assigning an
                        // unchanged value never flags the model as modified.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, as long as an
                    // entity exists, so bound controls always refresh after a set.
                    RaisePropertyChanged(() => ClientIdentifier);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as ClientIdentifier; only this view model's own getter,
        /// Display, is not refreshed by it, because the only notification raised is for ClientName
        /// itself.
        /// </summary>
        public string ClientName
        {
            get { return Entity?.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string VesselIdentifier
        {
            get { return Entity?.VesselIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselIdentifier, value))
                    {
                        Entity.VesselIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselIdentifier);
                }
            }
        }
        /// <summary>
        /// VesselName also feeds Display, but this setter raises notification only for VesselName,
        /// so anything bound to Display does not refresh on its own.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselManagmentId
        {
            get { return Entity?.VesselManagmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagmentId, value))
                    {
                        Entity.VesselManagmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagmentId);
                }
            }
        }
        /// <summary>
        /// For non-nullable value types the getter falls back to false when there is no entity, so
        /// the UI cannot tell "no entity" apart from a real false.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares values: true
                    // against true is unchanged and triggers no dirty marking.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// AccountingCompanyId is the prefix Display uses; as with VesselName, setting it raises no
        /// notification for Display.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get { return Entity?.AccountingCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        public string FrequencyIdentifier
        {
            get { return Entity?.FrequencyIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyIdentifier, value))
                    {
                        Entity.FrequencyIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyIdentifier);
                }
            }
        }
        public string FrequencyDescription
        {
            get { return Entity?.FrequencyDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyDescription, value))
                    {
                        Entity.FrequencyDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyDescription);
                }
            }
        }
        public string VesselCurrencyId
        {
            get { return Entity?.VesselCurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCurrencyId, value))
                    {
                        Entity.VesselCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCurrencyId);
                }
            }
        }
        public string CompanyId
        {
            get { return Entity?.CompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Nullable DateTime compares by value through object.Equals; null against null counts as
        /// unchanged, and any date against null counts as a change.
        /// </summary>
        public System.DateTime? ClientStartDate
        {
            get { return Entity?.ClientStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientStartDate, value))
                    {
                        Entity.ClientStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientStartDate);
                }
            }
        }
        public System.DateTime? ClientEndDate
        {
            get { return Entity?.ClientEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientEndDate, value))
                    {
                        Entity.ClientEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientEndDate);
                }
            }
        }
        public bool IsVesselITF
        {
            get { return Entity != null ? Entity.IsVesselITF : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselITF, value))
                    {
                        Entity.IsVesselITF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselITF);
                }
            }
        }
        /// <summary>
        /// Nullable int stays null when there is no entity, unlike the non-nullable int
        /// MappedVesselCount, which falls back to 0.
        /// </summary>
        public int? PayslipFormat
        {
            get { return Entity?.PayslipFormat; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayslipFormat, value))
                    {
                        Entity.PayslipFormat = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayslipFormat);
                }
            }
        }
        public string ChartHeaderIdentifier
        {
            get { return Entity?.ChartHeaderIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderIdentifier, value))
                    {
                        Entity.ChartHeaderIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderIdentifier);
                }
            }
        }
        /// <summary>
        /// A three-state flag: null, true and false are all distinct to the equality check, so
        /// moving from null to false marks the model dirty.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get { return Entity?.IsVesselOnboard; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselOnboard, value))
                    {
                        Entity.IsVesselOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselOnboard);
                }
            }
        }
        public bool? ClientIsFirstSetupTemplate
        {
            get { return Entity?.ClientIsFirstSetupTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientIsFirstSetupTemplate, value))
                    {
                        Entity.ClientIsFirstSetupTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientIsFirstSetupTemplate);
                }
            }
        }
        public bool? IsPensionFundApplicable
        {
            get { return Entity?.IsPensionFundApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPensionFundApplicable, value))
                    {
                        Entity.IsPensionFundApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPensionFundApplicable);
                }
            }
        }
        /// <summary>
        /// Nullable decimal compares by value, so 10.0 and 10.00 count as equal and give no dirty
        /// marking, while null against 0 counts as a change.
        /// </summary>
        public decimal? PensionFundMaxContribution
        {
            get { return Entity?.PensionFundMaxContribution; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PensionFundMaxContribution, value))
                    {
                        Entity.PensionFundMaxContribution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PensionFundMaxContribution);
                }
            }
        }
        public int? MaxTravelDays
        {
            get { return Entity?.MaxTravelDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxTravelDays, value))
                    {
                        Entity.MaxTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxTravelDays);
                }
            }
        }
        public bool? EditInitial
        {
            get { return Entity?.EditInitial; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EditInitial, value))
                    {
                        Entity.EditInitial = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EditInitial);
                }
            }
        }
        public bool IsMultiVessel
        {
            get { return Entity != null ? Entity.IsMultiVessel : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMultiVessel, value))
                    {
                        Entity.IsMultiVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMultiVessel);
                }
            }
        }

        public bool? IsTimesheetApplicable
        {
            get { return Entity?.IsTimesheetApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTimesheetApplicable, value))
                    {
                        Entity.IsTimesheetApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTimesheetApplicable);
                }
            }
        }

        public string CurrencyId
        {
            get { return Entity?.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        public string CurrencyDescription
        {
            get { return Entity?.CurrencyDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyDescription, value))
                    {
                        Entity.CurrencyDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyDescription);
                }
            }
        }
        public int? AllotmentFileOption
        {
            get { return Entity?.AllotmentFileOption; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentFileOption, value))
                    {
                        Entity.AllotmentFileOption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentFileOption);
                }
            }
        }
        public string AllotmentFileOptionDescription
        {
            get { return Entity?.AllotmentFileOptionDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentFileOptionDescription, value))
                    {
                        Entity.AllotmentFileOptionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentFileOptionDescription);
                }
            }
        }
        /// <summary>
        /// Unlike the nullable numbers, this count reads as 0 when no entity is wrapped.
        /// </summary>
        public int MappedVesselCount
        {
            get { return Entity != null ? Entity.MappedVesselCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedVesselCount, value))
                    {
                        Entity.MappedVesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedVesselCount);
                }
            }
        }
        public bool AllowPreProcessEstimates
        {
            get { return Entity != null ? Entity.AllowPreProcessEstimates : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowPreProcessEstimates, value))
                    {
                        Entity.AllowPreProcessEstimates = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowPreProcessEstimates);
                }
            }
        }

        public string PayslipReportFileName
        {
            get { return Entity?.PayslipReportFileName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayslipReportFileName, value))
                    {
                        Entity.PayslipReportFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayslipReportFileName);
                }
            }
        }
        public bool EnableSeniorityRate
        {
            get { return Entity != null ? Entity.EnableSeniorityRate : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnableSeniorityRate, value))
                    {
                        Entity.EnableSeniorityRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnableSeniorityRate);
                }
            }
        }
        public bool ImportOTHoursTA
        {
            get { return Entity != null ? Entity.ImportOTHoursTA : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImportOTHoursTA, value))
                    {
                        Entity.ImportOTHoursTA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImportOTHoursTA);
                }
            }
        }
        public bool IncludeAllCrew
        {
            get { return Entity != null ? Entity.IncludeAllCrew : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeAllCrew, value))
                    {
                        Entity.IncludeAllCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeAllCrew);
                }
            }
        }
        public bool EnableVesselEmail
        {
            get { return Entity != null ? Entity.EnableVesselEmail : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnableVesselEmail, value))
                    {
                        Entity.EnableVesselEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnableVesselEmail);
                }
            }
        }
        public bool CheckPreviousMonthPosted
        {
            get { return Entity != null ? Entity.CheckPreviousMonthPosted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CheckPreviousMonthPosted, value))
                    {
                        Entity.CheckPreviousMonthPosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CheckPreviousMonthPosted);
                }
            }
        }
        public bool IsPreviousMonthPosted
        {
            get { return Entity != null ? Entity.IsPreviousMonthPosted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPreviousMonthPosted, value))
                    {
                        Entity.IsPreviousMonthPosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPreviousMonthPosted);
                }
            }
        }
        /// <summary>
        /// Same nullable date handling as ClientStartDate: setting null over a stored date marks
        /// the model dirty.
        /// </summary>
        public System.DateTime? LastPostedPeriod
        {
            get { return Entity?.LastPostedPeriod; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPostedPeriod, value))
                    {
                        Entity.LastPostedPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPostedPeriod);
                }
            }
        }
        public bool RestrictOverdueContracts
        {
            get { return Entity != null ? Entity.RestrictOverdueContracts : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RestrictOverdueContracts, value))
                    {
                        Entity.RestrictOverdueContracts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestrictOverdueContracts);
                }
            }
        }
        /// <summary>
        /// Last of the mirrored entity fields; the members after this region add behaviour that is
        /// not just a pass-through to the entity.
        /// </summary>
        public string OwnerPoolId
        {
            get { return Entity?.OwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OwnerPoolId, value))
                    {
                        Entity.OwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OwnerPoolId);
                }
            }
        }
        #endregion Properties

        #region Fields 

        bool _canUserAddMultipleVessel;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The current <see cref="Services.INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">If set to true, IsDirty will start evaluating or tracking changes related to the entity</param>
        public ClientSetUpResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new ClientSetUpResponse(), context, true, isStartMarkingDirty, true)
        {
            // Only this constructor, and the context-only one that chains to it, runs
            // OnInitialised after the base class has set up the new empty entity.
            OnInitialised();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Read-only label built from two other properties; it has no backing field and is
        /// recomputed on every read.
        /// </summary>
        public string Display
        {
            get
            {
                // Both parts must be non-blank to be combined: AccountingCompanyId "AC1" with
                // VesselName "Sea" gives "AC1 - Sea"; a blank AccountingCompanyId gives just
                // "Sea"; a blank VesselName returns VesselName as it stands, possibly null or
                // whitespace.
                return !string.IsNullOrWhiteSpace(AccountingCompanyId) && !string.IsNullOrWhiteSpace(VesselName) ? AccountingCompanyId + " - " + VesselName : VesselName;
            }
        }

        public Dictionary<string, object> NavigationParameter;


        private List<ClientVesselDetail> _vesselDetails;
        private bool _isAllowMultiVesselProcessing;

        private GalaSoft.MvvmLight.Command.RelayCommand<ClientSetUpResponseViewModel> _vesselDetailsCommand;
        /// <summary>
        /// The command is built on first access and reused after that; because Cleanup sets the
        /// field to null, reading it again after Cleanup builds a new one.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<ClientSetUpResponseViewModel> VesselDetailsCommand
        {
            get
            {
                // The command parameter is the client whose identifier is looked up, while the
                // results always land in this instance's VesselDetails, not in the parameter's.
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand<ClientSetUpResponseViewModel>(GetClientVesselDetails));
            }
        }

        /// <summary>
        /// Loads the vessel list for the given client through the same code the command
        /// uses.
        /// </summary>
        public async Task GetVesselDetails(ClientSetUpResponseViewModel client)
        {
            // Awaitable entry point, so callers can wait for the list to be filled and see any
            // exception other than cancellation, which the shared loader swallows.
            await LoadClientVesselDetails(client);
        }

        /// <summary>
        /// async void is what the RelayCommand delegate signature allows; callers of the command
        /// cannot await it or observe when loading finishes.
        /// </summary>
        private async void GetClientVesselDetails(ClientSetUpResponseViewModel client)
        {
            await LoadClientVesselDetails(client);
        }

        /// <summary>
        /// Shared loader for the command and GetVesselDetails; it fills this instance's
        /// VesselDetails using only the identifier of the given client.
        /// </summary>
        private async Task LoadClientVesselDetails(ClientSetUpResponseViewModel client)
        {
            // A null client or a blank ClientIdentifier exits early, so the current list, the
            // token and the busy state all stay as they were.
            if (client != null && !string.IsNullOrWhiteSpace(client.ClientIdentifier))
            {
                // The existing list is emptied in place before the fetch, so any other holder of
                // the same list reference also sees it empty while the new data loads.
                if (VesselDetails != null && VesselDetails.Any())
                {
                    VesselDetails.Clear();
                }

                // The previous token is released before a new one is created, so each load runs
                // with its own token; both helpers live in the base class.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The busy state is raised before the try block and taken down in finally, so it
                // is undone whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    // Replaces the list as a whole through the property setter, which raises
                    // VesselDetails change notification for the new list.
                    VesselDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselDetailsByClientId(client.ClientIdentifier, token);
                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    // On cancellation the exception is swallowed and VesselDetails keeps its
                    // earlier state, which is the emptied list when one existed; other exceptions
                    // still reach the caller after this cleanup.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Called when the view model is torn down; the class's own members are released before the
        /// base class runs its Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Clear empties the list object itself, so any other reference to the same list, for
            // example one held by a bound view, also ends up empty.
            if (_vesselDetails != null)
            {
                _vesselDetails.Clear();
                _vesselDetails = null;
            }
            // Dropping the command lets the VesselDetailsCommand getter lazily build a new one if
            // it is read again.
            _vesselDetailsCommand = null;

            // The base Cleanup runs last, after the list and command owned by this class have been
            // released.
            base.Cleanup();
        }

        #endregion Public Methods

        /// <summary>
        /// Plain view state, not stored on the entity: setting it neither checks equality nor calls
        /// AddConditionalIsDirty.
        /// </summary>
        public List<ClientVesselDetail> VesselDetails
        {
            get { return _vesselDetails; }
            set
            {
                _vesselDetails = value;
                // Notification is raised on every set, even when the same list instance is
                // assigned again.
                RaisePropertyChanged(() => VesselDetails);
            }
        }
        /// <summary>
        /// Backed by the entity rather than by a field of its own; with no entity it reads as
        /// false, and a set is dropped without notification.
        /// </summary>
        public bool CanUserAddMultipleVessel
        {
            get { return Entity == null ? default(bool) : Entity.CanUserAddMultipleVessel; }
            set
            {
                if (Entity != null)
                {
                    // This is the object.Equals static inherited through the class, so the
                    // comparison works the same way as in the other setters.
                    if (!Equals(Entity.CanUserAddMultipleVessel, value))
                    {
                        Entity.CanUserAddMultipleVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanUserAddMultipleVessel);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern against the entity's IsAllowMultiVesselProcessing: false when
        /// there is no entity, and dirty marking only on a real change.
        /// </summary>
        public bool IsAllowMultiVesselProcessing
        {
            get { return Entity == null ? default(bool) : Entity.IsAllowMultiVesselProcessing; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowMultiVesselProcessing, value))
                    {
                        Entity.IsAllowMultiVesselProcessing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowMultiVesselProcessing);
                }
            }
        }
    }
}
