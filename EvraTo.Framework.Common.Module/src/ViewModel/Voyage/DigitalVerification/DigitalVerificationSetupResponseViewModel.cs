/*
 * Edits one vessel's digital verification setup: three per-day consumption figures on the wrapped
 * entity, plus five child attribute rows, one per setup attribute key. The full constructor stores
 * the current user and refresh callback, builds the rows with those callbacks, and syncs the
 * max-day check. Each row reports its switch changes back to OnAttributeBitValueChanged, which
 * stamps activation details and turns off dependent rows. Validating this object also validates
 * each child row that exists, and Cleanup tears the rows down before the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationSetupResponseViewModel : BaseEntityWrapper<DigitalVerificationSetupResponse>
    {
        #region Entity Properties

        /// <summary>
        /// Setters follow the same pattern as the attribute rows: an optional Changing hook, a
        /// write and dirty marking only on a real change, and a notification every time. With no
        /// entity they do nothing.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);

                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();

                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);

                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();

                        OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// The three consumption figures become mandatory while this vessel's start-date row is
        /// switched on; see AddValidationRules.
        /// </summary>
        public decimal? BoilerPerDayConsumption
        {
            get { return Entity != null ? Entity.BoilerPerDayConsumption : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnBoilerPerDayConsumptionChanging(ref value);

                    if (!Equals(Entity.BoilerPerDayConsumption, value))
                    {
                        Entity.BoilerPerDayConsumption = value;
                        AddConditionalIsDirty();

                        OnBoilerPerDayConsumptionChanged();
                    }

                    RaisePropertyChanged(() => BoilerPerDayConsumption);
                }
            }
        }

        public decimal? InertGasPerDayConsumption
        {
            get { return Entity != null ? Entity.InertGasPerDayConsumption : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnInertGasPerDayConsumptionChanging(ref value);

                    if (!Equals(Entity.InertGasPerDayConsumption, value))
                    {
                        Entity.InertGasPerDayConsumption = value;
                        AddConditionalIsDirty();

                        OnInertGasPerDayConsumptionChanged();
                    }

                    RaisePropertyChanged(() => InertGasPerDayConsumption);
                }
            }
        }

        public decimal? GeneratorPerDayConsumption
        {
            get { return Entity != null ? Entity.GeneratorPerDayConsumption : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnGeneratorPerDayConsumptionChanging(ref value);

                    if (!Equals(Entity.GeneratorPerDayConsumption, value))
                    {
                        Entity.GeneratorPerDayConsumption = value;
                        AddConditionalIsDirty();

                        OnGeneratorPerDayConsumptionChanged();
                    }

                    RaisePropertyChanged(() => GeneratorPerDayConsumption);
                }
            }
        }

        /// <summary>
        /// Child rows are replaced only through Set, which raises change notification; Cleanup
        /// clears the backing fields directly.
        /// </summary>
        private DigitalVerificationSetupAttributesDetailsViewModel _enableDigitalVerification;
        public DigitalVerificationSetupAttributesDetailsViewModel EnableDigitalVerification
        {
            get { return _enableDigitalVerification; }
            set { Set(() => EnableDigitalVerification, ref _enableDigitalVerification, value); }
        }
        private DigitalVerificationSetupAttributesDetailsViewModel _maxEventDays;
        public DigitalVerificationSetupAttributesDetailsViewModel MaxEventDays
        {
            get { return _maxEventDays; }
            set { Set(() => MaxEventDays, ref _maxEventDays, value); }
        }
        private DigitalVerificationSetupAttributesDetailsViewModel _enableFuelAcknoledgement;
        public DigitalVerificationSetupAttributesDetailsViewModel EnableFuelAcknoledgement
        {
            get { return _enableFuelAcknoledgement; }
            set { Set(() => EnableFuelAcknoledgement, ref _enableFuelAcknoledgement, value); }
        }
        private DigitalVerificationSetupAttributesDetailsViewModel _submitAudit;
        public DigitalVerificationSetupAttributesDetailsViewModel SubmitAudit
        {
            get { return _submitAudit; }
            set { Set(() => SubmitAudit, ref _submitAudit, value); }
        }
        private DigitalVerificationSetupAttributesDetailsViewModel _additionalEvent;
        public DigitalVerificationSetupAttributesDetailsViewModel AdditionalEvent
        {
            get { return _additionalEvent; }
            set { Set(() => AdditionalEvent, ref _additionalEvent, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The only constructor that wires the rows. _raiseCommandChange must be stored before
        /// InitialiseAttributes because each row receives it. The max-day sync must come after the
        /// rows exist, or it finds MaxEventDays null and does nothing.
        /// </summary>
        public DigitalVerificationSetupResponseViewModel(DigitalVerificationSetupResponse entity, INavigationContext context, Action raiseCommandChange, User currentUser)
            : this(entity, context, isStartMarkingDirty: true)
        {
            _currentuser = currentUser;
            _raiseCommandChange = raiseCommandChange;
            InitialiseAttributes();
            MaxEventDayValidationflag();
        }
        /// <summary>
        /// Source of the activation user id and display name. It is dereferenced when the
        /// start-date row is switched on, so it must be set by then.
        /// </summary>
        private User _currentuser;

        /// <summary>
        /// New-entity path: no rows, callbacks or user are set and no consumption rules are
        /// registered, so Validate checks only the base object.
        /// </summary>
        public DigitalVerificationSetupResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DigitalVerificationSetupResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Existing-entity path, also used by the full constructor. The consumption rules
        /// registered here read EnableDigitalVerification at validation time, so they pass until
        /// the rows exist.
        /// </summary>
        public DigitalVerificationSetupResponseViewModel(DigitalVerificationSetupResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
            AddValidationRules();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds the five attribute rows of this vessel, one per setup attribute key, each
        /// reporting its switch changes to <see cref="OnAttributeBitValueChanged"/>. Only the
        /// verification start row needs a date while switched on.
        /// </summary>
        private void InitialiseAttributes()
        {
            // Each row is created as a new, blank entity that carries only this vessel's id and
            // its attribute key.
            EnableDigitalVerification = new DigitalVerificationSetupAttributesDetailsViewModel(NavigationContext, _raiseCommandChange, OnAttributeBitValueChanged, VesselId, EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageDigitalVerificationStartDate), true);
            MaxEventDays = new DigitalVerificationSetupAttributesDetailsViewModel(NavigationContext, _raiseCommandChange, OnAttributeBitValueChanged, VesselId, EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageNoOfEventsWithoutVerification));
            EnableFuelAcknoledgement = new DigitalVerificationSetupAttributesDetailsViewModel(NavigationContext, _raiseCommandChange, OnAttributeBitValueChanged, VesselId, EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageEnableFuelConsumptionVerification));
            AdditionalEvent = new DigitalVerificationSetupAttributesDetailsViewModel(NavigationContext, _raiseCommandChange, OnAttributeBitValueChanged, VesselId, EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageEnableAdditionalEventsForVerification));
            SubmitAudit = new DigitalVerificationSetupAttributesDetailsViewModel(NavigationContext, _raiseCommandChange, OnAttributeBitValueChanged, VesselId, EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageDigitalVerificationIntegrationVesselMappingLloyrd));
        }

        /// <summary>
        /// Dispatches on the key of the row whose switch changed. Setting ValueBit on another row
        /// re-enters this method for that row, so rules cascade: switching the start-date row off
        /// turns off fuel acknowledgement and submit audit, and turning off fuel acknowledgement in
        /// turn turns off the additional-event row.
        /// </summary>
        private void OnAttributeBitValueChanged(string vlkId)
        {

            if (vlkId == EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageDigitalVerificationStartDate))
            {
                if (EnableDigitalVerification != null)
                {
                    if (EnableDigitalVerification.ValueBit)
                    {
                        // Activation is stamped with the current user and today's local date at
                        // midnight, through the row's setters, so the row is marked dirty when
                        // these values differ.
                        EnableDigitalVerification.ActivatedByUserid = _currentuser.UserId;
                        EnableDigitalVerification.ActivatedByUserName = _currentuser.UserDisplayName;
                        EnableDigitalVerification.ActivatedOn = System.DateTime.Now.Date;
                    }
                    else
                    {
                        // The ValueBit checks avoid needless writes; a row that is already off is
                        // skipped.
                        if (EnableFuelAcknoledgement != null && EnableFuelAcknoledgement.ValueBit)
                        {
                            EnableFuelAcknoledgement.ValueBit = false;
                        }
                        if (SubmitAudit != null && SubmitAudit.ValueBit)
                        {
                            SubmitAudit.ValueBit = false;
                        }
                    }
                }

                // Re-synced for both directions of the start-date switch, so the max-day rule
                // follows it.
                MaxEventDayValidationflag();
            }
            else if (vlkId == EnumsHelper.GetKeyValue(DigitalVerificationAttributes.VoyageEnableFuelConsumptionVerification))
            {
                // Only the off direction matters here; switching fuel acknowledgement on changes
                // nothing else.
                if (EnableFuelAcknoledgement != null && !EnableFuelAcknoledgement.ValueBit)
                {
                    if (AdditionalEvent != null && AdditionalEvent.ValueBit)
                    {
                        AdditionalEvent.ValueBit = false;
                    }
                }
            }

        }
        /// <summary>
        /// Copies the start-date switch into MaxEventDays.IsMaxDayallowcheck. Example: start-date
        /// on makes the max-day value required and at most 2, and clears IsDeleted on a max-day row
        /// that has a VseID; start-date off marks such a row deleted.
        /// </summary>
        private void MaxEventDayValidationflag()
        {
            if (MaxEventDays != null)
            {
                if (EnableDigitalVerification != null && EnableDigitalVerification.ValueBit)
                {
                    MaxEventDays.IsMaxDayallowcheck = true;
                }
                else
                {
                    MaxEventDays.IsMaxDayallowcheck = false;
                }
            }

          
        }
        /// <summary>
        /// Each rule applies only when the start-date row belongs to this vessel and is switched
        /// on. Example: switch on with BoilerPerDayConsumption null gives the boiler error; with
        /// the switch off, null is accepted.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => BoilerPerDayConsumption, () =>
            {
                if (EnableDigitalVerification != null && EnableDigitalVerification.VesID == VesselId)
                {
                    if (EnableDigitalVerification != null && EnableDigitalVerification.ValueBit && (!BoilerPerDayConsumption.HasValue))
                    {
                        return "Boiler per day consuption is mandatory.";
                    }
                }
                return null;
            });
            AddPropertyValidation(() => GeneratorPerDayConsumption, () =>
            {
                if (EnableDigitalVerification != null && EnableDigitalVerification.VesID == VesselId)
                {
                    if (EnableDigitalVerification != null && EnableDigitalVerification.ValueBit && (!GeneratorPerDayConsumption.HasValue))
                    {
                        return "Generator per day consuption is mandatory.";
                    }
                }
                return null;
            });
            AddPropertyValidation(() => InertGasPerDayConsumption, () =>
            {
                if (EnableDigitalVerification != null && EnableDigitalVerification.VesID == VesselId)
                {
                    if (EnableDigitalVerification != null && EnableDigitalVerification.ValueBit && (!InertGasPerDayConsumption.HasValue))
                    {
                        return "Inert gas per day consuption is mandatory.";
                    }
                }
                return null;
            });
        }
        /// <summary>
        /// Runs the owner's callback before the base class's own handling.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_raiseCommandChange != null)
            {
                _raiseCommandChange();
            }
            base.RaiseCommandChanges();
        }
        private System.Action _raiseCommandChange;

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp; so every existing child runs its rules and can show
        /// its errors, even after an earlier child fails.
        /// </summary>
        public override bool Validate()
        {
            bool childrenValid = true;

            if (EnableDigitalVerification != null)
            {
                childrenValid &= EnableDigitalVerification.Validate();
            }

            if (EnableFuelAcknoledgement != null)
            {
                childrenValid &= EnableFuelAcknoledgement.Validate();
            }
            if (MaxEventDays != null)
            {
                childrenValid &= MaxEventDays.Validate();
            }
            if (AdditionalEvent != null)
            {
                childrenValid &= AdditionalEvent.Validate();
            }
            if (SubmitAudit != null)
            {
                childrenValid &= SubmitAudit.Validate();
            }

            // The base check still runs; the result is true only when the base object and every
            // existing child row are valid.
            return base.Validate() && childrenValid;
        }

        /// <summary>
        /// Cleans up each child row and drops the reference through the backing field, so no change
        /// notification is raised, then cleans up the base.
        /// </summary>
        public override void Cleanup()
        {
            if (_enableDigitalVerification != null)
            {
                _enableDigitalVerification.Cleanup();
                _enableDigitalVerification = null;
            }
            if (_maxEventDays != null)
            {
                _maxEventDays.Cleanup();
                _maxEventDays = null;
            }
            if (_enableFuelAcknoledgement != null)
            {
                _enableFuelAcknoledgement.Cleanup();
                _enableFuelAcknoledgement = null;
            }
            if (_submitAudit != null)
            {
                _submitAudit.Cleanup();
                _submitAudit = null;
            }
            if (_additionalEvent != null)
            {
                _additionalEvent.Cleanup();
                _additionalEvent = null;
            }
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Optional hooks used by the setters above; a Changing hook may rewrite the value by ref
        /// before the equality check.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnBoilerPerDayConsumptionChanging(ref decimal? value);
        partial void OnBoilerPerDayConsumptionChanged();
        partial void OnInertGasPerDayConsumptionChanging(ref decimal? value);
        partial void OnInertGasPerDayConsumptionChanged();
        partial void OnGeneratorPerDayConsumptionChanging(ref decimal? value);
        partial void OnGeneratorPerDayConsumptionChanged();
    }
}
