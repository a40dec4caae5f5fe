/*
 * Wraps a ClientVesselDetail entity as a bindable view model for mapping one vessel to a client,
 * pairing it with a vessel lookup control and per-property validation rules. Each entity-backed
 * property reads through to Entity, marks the wrapper dirty only when the value really changes,
 * and raises PropertyChanged whenever an entity is attached. Constructors that take an entity or
 * context run OnInitialised, which creates the lookup, registers the validation rules and seeds
 * the lookup's selection from the entity. The lookup then pushes user picks back through
 * VesselChanged, and Cleanup releases the lookup and the external callback before the base
 * cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ClientVesselDetailViewModel : BaseEntityWrapper<ClientVesselDetail>
    {
        #region Properties

        /// <summary>
        /// Every entity-backed property here follows one pattern. The getter returns null or the
        /// type default when no entity is attached. The setter silently ignores writes without an
        /// entity and calls AddConditionalIsDirty only on a real change. It still raises
        /// PropertyChanged when the assigned value is unchanged.
        /// </summary>
        public string ClientVesselMappingId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientVesselMappingId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.ClientVesselMappingId, value) == false)
                    {
                        this.Entity.ClientVesselMappingId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClientVesselMappingId);
                }
            }
        }

        public string ClientIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.ClientIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.ClientIdentifier, value) == false)
                    {
                        this.Entity.ClientIdentifier = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClientIdentifier);
                }
            }
        }

        public string VesselIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselIdentifier, value) == false)
                    {
                        this.Entity.VesselIdentifier = value;
                        this.AddConditionalIsDirty();
                        // Runs only on an actual change, after dirty marking.
                        // OnVesselIdentifierChanged is a partial method, so if no other part of
                        // the class implements it, this call has no effect.
                        this.OnVesselIdentifierChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselIdentifier);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselName, value) == false)
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string VesselMasterEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselMasterEmail : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselMasterEmail, value) == false)
                    {
                        this.Entity.VesselMasterEmail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselMasterEmail);
                }
            }
        }

        public string FundingOfficeEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.FundingOfficeEmail : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.FundingOfficeEmail, value) == false)
                    {
                        this.Entity.FundingOfficeEmail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FundingOfficeEmail);
                }
            }
        }

        public string FlagIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.FlagIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.FlagIdentifier, value) == false)
                    {
                        this.Entity.FlagIdentifier = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FlagIdentifier);
                }
            }
        }

        public string FlagDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.FlagDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.FlagDescription, value) == false)
                    {
                        this.Entity.FlagDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FlagDescription);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselTypeId, value) == false)
                    {
                        this.Entity.VesselTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }
        public string VesselTypeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselTypeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselTypeDescription, value) == false)
                    {
                        this.Entity.VesselTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselTypeDescription);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // Without an entity this reads as false.
                return this.Entity != null ? this.Entity.IsActive : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (this.Entity.IsActive.Equals(value) == false)
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public bool? IsTimesheetApplicable
        {
            get
            {
                return this.Entity != null ? this.Entity.IsTimesheetApplicable : default(bool?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Nullable Equals treats two nulls as equal, so assigning null to an
                    // already-null value neither dirties the wrapper nor fires the change hook.
                    if (this.Entity.IsTimesheetApplicable.Equals(value) == false)
                    {
                        this.Entity.IsTimesheetApplicable = value;
                        this.AddConditionalIsDirty();
                        // Notifies the owner through the optional OnPropertiesChanged callback,
                        // only on a real change.
                        this.OnIsTimesheetApplicableChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsTimesheetApplicable);
                }
            }
        }

        public int? SendDueDays
        {
            get
            {
                return this.Entity != null ? this.Entity.SendDueDays : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (this.Entity.SendDueDays.Equals(value) == false)
                    {
                        this.Entity.SendDueDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SendDueDays);
                }
            }
        }

        public int? ReceiveDueDays
        {
            get
            {
                return this.Entity != null ? this.Entity.ReceiveDueDays : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (this.Entity.ReceiveDueDays.Equals(value) == false)
                    {
                        this.Entity.ReceiveDueDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReceiveDueDays);
                }
            }
        }

        public int? ApproveDueDays
        {
            get
            {
                return this.Entity != null ? this.Entity.ApproveDueDays : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (this.Entity.ApproveDueDays.Equals(value) == false)
                    {
                        this.Entity.ApproveDueDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApproveDueDays);
                }
            }
        }
        /// <summary>
        /// Email pattern shared by both email rules: a local part of word characters, dots and
        /// hyphens, an @, a domain, then one or more dots followed by at least two characters that
        /// are word characters or parentheses. It is anchored only at the start, so the rules
        /// compare the match with the whole trimmed address to reject trailing text.
        /// </summary>
        private Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-\.]+)([.]+[(\w)]{2,})", RegexOptions.IgnoreCase);

        /// <summary>
        /// Optional callback from the owner, set only by the three-argument constructor. It is
        /// invoked when IsTimesheetApplicable changes and is cleared in Cleanup.
        /// </summary>
        public Action OnPropertiesChanged;

        public DateTime? StartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.StartDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (this.Entity.StartDate.Equals(value) == false)
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        #endregion Properties

        #region Cunstructor 

        /// <summary>
        /// Chains to the two-argument constructor first, so OnInitialised runs before the callback
        /// is stored; the callback only sees changes made afterwards.
        /// </summary>
        public ClientVesselDetailViewModel(ClientVesselDetail entity, INavigationContext context, Action onPropertiesChanged)
            : this(entity, context)
        {
            OnPropertiesChanged = onPropertiesChanged;
        }

        /// <summary>
        /// Passes only entity and context, leaving the other base options to the base class.
        /// </summary>
        public ClientVesselDetailViewModel(ClientVesselDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity (isNew false) with validation on each property change;
        /// isStartMarkingDirty is passed straight through to the base.
        /// </summary>
        public ClientVesselDetailViewModel(ClientVesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a blank ClientVesselDetail marked as new. Its properties start null or default,
        /// so the VesselName and StartDate rules report blank errors until they are filled.
        /// </summary>
        public ClientVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ClientVesselDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so VesselNameLookup stays null and no validation rules are
        /// registered. Cleanup copes with the null lookup.
        /// </summary>
        public ClientVesselDetailViewModel()
        {
        }

        /// <summary>
        /// Requires a non-null Entity, because the flag and type fields are read from this.Entity
        /// directly. The lookup is created before its SelectedItem is set, and that selection is
        /// rebuilt from the entity's current vessel, flag and type values so an existing mapping
        /// shows as selected. VesselNameWithCOY is seeded from VesselName last.
        /// </summary>
        void OnInitialised()
        {
            VesselNameLookup = new PayrollAllVesselLookupControlViewModel(this.NavigationContext, VesselChanged);
            CreateValidationRule();
            VesselNameLookup.SelectedItem = new BaseScrollItem<VesselDetails>(new VesselDetails()
            {
                VesselId = VesselIdentifier,
                VesselName = VesselName,
                CountryId = this.Entity.FlagIdentifier,
                CountryName = this.Entity.FlagDescription,
                VesselType = this.Entity.VesselTypeDescription
            }, NavigationContext);
            VesselNameWithCOY = VesselName;
        }

        /// <summary>
        /// The null check covers constructors that supply no callback, and the state after Cleanup.
        /// </summary>
        void OnIsTimesheetApplicableChanged()
        {
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }

        #endregion Cunstructor 

        #region Methods

        /// <summary>
        /// Callback the lookup invokes with the chosen vessel. A selection with an entity copies
        /// id, name, flag and type description through the property setters, so each one dirties
        /// and notifies as usual, and setting VesselIdentifier also fires
        /// OnVesselIdentifierChanged. A null selection, or one without an entity, clears the same
        /// fields plus VesselNameWithCOY. SetStartMarkDirty runs after either branch.
        /// </summary>
        private void VesselChanged(BaseScrollItem<VesselDetails> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null)
            {
                VesselIdentifier = selectedVessel.Entity.VesselId;
                VesselName = selectedVessel.Entity.VesselName;
                FlagIdentifier = selectedVessel.Entity.CountryId;
                FlagDescription = selectedVessel.Entity.CountryName;
                VesselTypeDescription = selectedVessel.Entity.VesselType;
            }
            else
            {
                VesselIdentifier = null;
                VesselName = null;
                VesselNameWithCOY = null;
                FlagIdentifier = null;
                FlagDescription = null;
                VesselTypeDescription = null;
            }
            this.SetStartMarkDirty();
        }

        /// <summary>
        /// Fetches management details for the chosen vessel and copies its flag and type
        /// descriptions. The token of any earlier in-flight request is released before a new one is
        /// created. Busy state is added before the await and removed in finally, whether the call
        /// succeeds, fails or is cancelled. Cancellation is swallowed and leaves accountDetails
        /// null, so no field is overwritten. Other exceptions propagate once the busy state has
        /// been removed.
        /// </summary>
        private async System.Threading.Tasks.Task GetVesselAccountInfo(VesselLookupWrapper selectedVessel)
        {
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            VesselManagementDetailForClient accountDetails = null;
            this.AddIsBusy();
            try
            {
                accountDetails = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetVesselDetailForClientSetup(selectedVessel.Entity.VesselManagementId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (accountDetails != null)
            {
                this.FlagDescription = accountDetails.FlagDescription;
                this.VesselTypeDescription = accountDetails.VesselTypeDescription;
            }
        }

        #endregion Methods

        #region Property Validation

        /// <summary>
        /// Registers rules keyed by property. The StartDate rule and both email rules are added
        /// only if no rule for that key exists yet, so an existing entry in ValidationRules is
        /// kept. The VesselName rule is added without that check.
        /// </summary>
        private void CreateValidationRule()
        {
            // The blank check (null, empty or whitespace) runs before the already-mapped check.
            // IsVesslAlreadyMapped is set from outside and only read here. A valid name returns
            // string.Empty, whereas the other rules return null.
            this.AddPropertyValidation(() => this.VesselName, () =>
                {
                    if (string.IsNullOrWhiteSpace(this.VesselName))
                    {
                        return "Vessel cannot be blank.";
                    }
                    else if (IsVesslAlreadyMapped)
                    {
                        return "Vessel is already mapped.";
                    }

                    return string.Empty;
                });

            if (!this.ValidationRules.ContainsKey("StartDate"))
            {
                // A null date is an error. Otherwise the checks run in order and the first failure
                // wins. The date must fall on day 1, so a date on the 15th fails here before any
                // range check. It then must not be before _clientStartDate, then not after
                // _clientEndDate, all compared on the date part only. Each bound is skipped while
                // its field is null.
                this.AddPropertyValidation(() => this.StartDate, () =>
                {
                    if (this.StartDate != null)
                    {
                        if (this.StartDate.Value.Date.Day != 1)
                        {
                            return "Start date should be first day of the month.";
                        }
                        else if (this._clientStartDate != null && this._clientStartDate.Value.Date > this.StartDate.Value.Date)
                        {
                            // The bound is formatted with the application-wide date format
                            // constant.
                            return string.Format("Start date should be greater than or equal to client start date '{0}'.", this._clientStartDate.Value.Date.ToString(Constants.ApplicationDateFormat));
                        }
                        else if (this._clientEndDate != null && this._clientEndDate.Value.Date < this.StartDate.Value.Date)
                        {
                            return string.Format("Start date should be less than or equal to client end date '{0}'.", this._clientEndDate.Value.Date.ToString(Constants.ApplicationDateFormat));
                        }
                    }
                    else
                    {
                        return "Start date cannot be blank.";
                    }

                    return null;
                });
            }


            if (!this.ValidationRules.ContainsKey("VesselMasterEmail"))
            {
                // Checked only while EnableVesselEmail is true; otherwise the value always passes.
                // The value may hold several addresses separated by semicolons. Each piece must be
                // non-blank, so a value ending in ';' or containing ';;' yields an empty piece and
                // fails. Each trimmed piece must also equal its regex match. Spaces after a
                // separator are allowed, since the piece is trimmed before matching.
                this.AddPropertyValidation(() => this.VesselMasterEmail, () =>
                {
                    if (this.EnableVesselEmail)
                    {
                        if (string.IsNullOrWhiteSpace(this.VesselMasterEmail))
                        {
                            return "Vessel master email cannot be blank.";
                        }
                        var result = this.VesselMasterEmail.Split(';');
                        var isEmailValid = true;

                        foreach (var email in result)
                        {
                            if (string.IsNullOrWhiteSpace(email))
                            {
                                isEmailValid = false;
                                break;
                            }

                            var emailMatch = regex.Match((email.Trim()) ?? string.Empty);
                            // Regex.Match never returns null, so the comparison always runs. A
                            // failed match gives an empty Value, which cannot equal a non-blank
                            // trimmed address, so for example an address with no dotted suffix
                            // after the domain fails.
                            if (emailMatch != null && emailMatch.Value != email.Trim())
                            {
                                isEmailValid = false;
                                break;
                            }
                        }

                        if (!isEmailValid)
                        {
                            return "Enter valid email id.";
                        }
                    }

                    return null;
                });
            }

            if (!this.ValidationRules.ContainsKey("FundingOfficeEmail"))
            {
                // Same rules as the vessel master email, applied to the fund request address list;
                // only the blank message differs.
                this.AddPropertyValidation(() => this.FundingOfficeEmail, () =>
                {
                    if (this.EnableVesselEmail)
                    {
                        if (string.IsNullOrWhiteSpace(this.FundingOfficeEmail))
                        {
                            return "Fund request email cannot be blank.";
                        }
                        var result = this.FundingOfficeEmail.Split(';');
                        var isEmailValid = true;

                        foreach (var email in result)
                        {
                            if (string.IsNullOrWhiteSpace(email))
                            {
                                isEmailValid = false;
                                break;
                            }

                            var emailMatch = regex.Match((email.Trim()) ?? string.Empty);
                            if (emailMatch != null && emailMatch.Value != email.Trim())
                            {
                                isEmailValid = false;
                                break;
                            }
                        }

                        if (!isEmailValid)
                        {
                            return "Enter valid email id.";
                        }
                    }

                    return null;
                });
            }
        }

        #endregion Property Validation

        /// <summary>
        /// Cleans up and detaches the lookup, then drops the callback, then lets the base clean up
        /// last. Afterwards VesselNameLookup is null and OnPropertiesChanged no longer fires.
        /// </summary>
        public override void Cleanup()
        {
            if (this.VesselNameLookup != null)
            {
                this.VesselNameLookup.Cleanup();
                this.VesselNameLookup = null;
            }
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }

            base.Cleanup();
        }

        #region Lookup VM and data binding
        /// <summary>
        /// Backing fields for the lookup and display properties below. They are not stored on the
        /// entity, so changing them does not dirty the wrapper.
        /// </summary>
        private PayrollAllVesselLookupControlViewModel _vesselNameLookup;

        private string _vesselNameWithCOY;
        private bool _isNewMappedVessel;
        private bool _isVesslAlreadyMapped;
        #endregion

        #region Properties
        /// <summary>
        /// Bounds read by the StartDate rule; while either is null, its range check is skipped.
        /// </summary>
        private DateTime? _clientStartDate = null;
        private DateTime? _clientEndDate = null;
        private bool _enableVesselEmail;
        #endregion Properties
        /// <summary>
        /// Partial hook called from the VesselIdentifier setter after a real change; an
        /// unimplemented partial method and its calls have no effect.
        /// </summary>
        partial void OnVesselIdentifierChanged();

        /// <summary>
        /// Created in OnInitialised and nulled in Cleanup; raises change notification so bindings
        /// pick up the new instance.
        /// </summary>
        public PayrollAllVesselLookupControlViewModel VesselNameLookup
        {
            get { return _vesselNameLookup; }
            set
            {
                _vesselNameLookup = value;
                RaisePropertyChanged(() => VesselNameLookup);
            }
        }

        /// <summary>
        /// Display name held only in the view model. It is seeded from VesselName at initialisation
        /// and cleared along with the lookup selection, but it is not written when a new vessel is
        /// selected.
        /// </summary>
        public string VesselNameWithCOY
        {
            get { return _vesselNameWithCOY; }
            set
            {
                _vesselNameWithCOY = value;
                RaisePropertyChanged(() => VesselNameWithCOY);
            }
        }

        /// <summary>
        /// Feeds the VesselName rule; setting it only notifies and does not mark the wrapper dirty.
        /// </summary>
        public bool IsVesslAlreadyMapped
        {
            get { return _isVesslAlreadyMapped; }
            set
            {
                _isVesslAlreadyMapped = value;
                RaisePropertyChanged(() => IsVesslAlreadyMapped);
            }
        }

        /// <summary>
        /// Switch for both email rules, which read it each time they run; setting it only notifies.
        /// </summary>
        public bool EnableVesselEmail
        {
            get { return _enableVesselEmail; }
            set
            {
                _enableVesselEmail = value;
                RaisePropertyChanged(() => EnableVesselEmail);
            }
        }
        /// <summary>
        /// Entity-backed like the properties above, but compares with static object.Equals, which
        /// compares the boxed nullable values and treats two nulls as equal.
        /// </summary>
        public DateTime? ClientEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ClientEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientEndDate, value))
                    {
                        Entity.ClientEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientEndDate);
                }
            }
        }

        public DateTime? ClientStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ClientStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientStartDate, value))
                    {
                        Entity.ClientStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientStartDate);
                }
            }
        }

        /// <summary>
        /// Entity-backed flag that reads as false without an entity.
        /// </summary>
        public bool IsNewMappedVessel
        {
            get { return Entity == null ? default(bool) : Entity.IsNewMappedVessel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewMappedVessel, value))
                    {
                        Entity.IsNewMappedVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNewMappedVessel);
                }
            }
        }
    }
}
