/*
 * Wraps one EnvironmentLogbookStatisticResponse entity for dashboard binding: each entity field
 * becomes a property that reads through to the entity and, on write, stores the value, marks the
 * wrapper dirty and raises change notification. Alongside these it holds five
 * EnvironmentLandingPageDetails cards, which SetLandingPageDetailsCount builds from the entity's
 * counts, dates and identifiers. Each card's command points at ActionMethod, which forwards the
 * chosen card to the ActionCommandMethod delegate that the owner assigns. The cards are snapshots,
 * so SetLandingPageDetailsCount must run after the entity fields are filled and again after they
 * change; SetArrowFlagsFalse only reaches cards that exist at that moment. Partial Changing and
 * Changed hooks let other parts of the class adjust or react to each field write.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    using global::EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
    using global::EvraTo.Framework.Common.Services;
    using global::EvraTo.Framework.Common.ViewModel;
    using System;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.Shared; using EvraTo.DataServices.Shared.Enumerations;
    using global::EvraTo.DataServices.Shared.Enumerations.Vessel;
    using global::EvraTo.Framework.Common.Model.Marine.VesselDashboard;

    /// <summary>
    /// Entity wrapper for EnvironmentLogbookStatisticResponse entity
    /// </summary>
    public partial class EnvironmentLogbookStatisticResponseViewModel : BaseEntityWrapper<global::EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse>
    {
        #region Public Properties

        /// <summary>
        /// Binder for ActionCommandMethod
        /// </summary>
        public System.Action<EnvironmentLandingPageDetails> ActionCommandMethod;


        /// <summary>
        /// Every entity-backed property below has this shape: the getter returns the type's default
        /// when no entity is wrapped, and the setter does nothing at all in that case, not even a
        /// notification.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselId;
            }
            set
            {
                // An assignment made while Entity is null is dropped, not held back for later, so
                // the entity must exist before values are pushed in.
                if (this.Entity == null) return;
                // The hook gets the value by reference, so an implementation may replace it; the
                // comparison and the store below then use the replaced value, not the caller's.
                OnVesselIdChanging(ref value);
                // object.Equals compares strings by value, so assigning "A" over an existing "A"
                // skips the store, the dirty mark and the Changed hook and reaches only the
                // notification below.
                if (object.Equals(base.Entity.VesselId, value) == false)
                {
                    this.Entity.VesselId = value;

                    // Dirty marking only happens for a real change; whether it counts depends on
                    // the isStartMarkingDirty flag given to the base at construction.
                    this.AddConditionalIsDirty();
                    // Runs after the entity already holds the new value, so the hook sees the
                    // updated state.
                    OnVesselIdChanged();
                }

                // Raised on every assignment while an entity is present, even when the value was
                // equal and nothing was stored, so bindings refresh either way.
                this.RaisePropertyChanged(() => this.VesselId);
            }
        }

        public string VesselName
        {
            get
            {
                // A null result cannot tell "no entity wrapped" apart from "entity has no vessel
                // name".
                return this.Entity == null ? null : this.Entity.VesselName;
            }
            set
            {
                if (this.Entity == null) return;
                OnVesselNameChanging(ref value);
                if (object.Equals(base.Entity.VesselName, value) == false)
                {
                    this.Entity.VesselName = value;

                    this.AddConditionalIsDirty();
                    OnVesselNameChanged();
                }

                this.RaisePropertyChanged(() => this.VesselName);
            }
        }

        public string LogbookTypeId
        {
            get
            {
                // Used by SetLandingPageDetailsCount as each card's SourceId whenever AnnexureId
                // is null, empty or whitespace.
                return this.Entity == null ? null : this.Entity.LogbookTypeId;
            }
            set
            {
                if (this.Entity == null) return;
                OnLogbookTypeIdChanging(ref value);
                if (object.Equals(base.Entity.LogbookTypeId, value) == false)
                {
                    this.Entity.LogbookTypeId = value;

                    this.AddConditionalIsDirty();
                    OnLogbookTypeIdChanged();
                }

                this.RaisePropertyChanged(() => this.LogbookTypeId);
            }
        }

        public string LogbookTypeHeader
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LogbookTypeHeader;
            }
            set
            {
                if (this.Entity == null) return;
                OnLogbookTypeHeaderChanging(ref value);
                if (object.Equals(base.Entity.LogbookTypeHeader, value) == false)
                {
                    this.Entity.LogbookTypeHeader = value;

                    this.AddConditionalIsDirty();
                    OnLogbookTypeHeaderChanged();
                }

                this.RaisePropertyChanged(() => this.LogbookTypeHeader);
            }
        }

        public string AnnexureId
        {
            get
            {
                // When this holds any non-whitespace text it takes priority over LogbookTypeId as
                // the SourceId of all five cards.
                return this.Entity == null ? null : this.Entity.AnnexureId;
            }
            set
            {
                if (this.Entity == null) return;
                OnAnnexureIdChanging(ref value);
                if (object.Equals(base.Entity.AnnexureId, value) == false)
                {
                    this.Entity.AnnexureId = value;

                    this.AddConditionalIsDirty();
                    OnAnnexureIdChanged();
                }

                this.RaisePropertyChanged(() => this.AnnexureId);
            }
        }


        public DateTime? VerificationDate
        {
            get
            {
                // For nullable dates the fallback is null, the same value an entity with no date
                // returns.
                return this.Entity == null ? default(DateTime?) : this.Entity.VerificationDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnVerificationDateChanging(ref value);
                // Both sides are boxed before comparison; two nulls compare equal, so clearing an
                // already empty date leaves the dirty state and the Changed hook untouched.
                if (object.Equals(base.Entity.VerificationDate, value) == false)
                {
                    this.Entity.VerificationDate = value;

                    this.AddConditionalIsDirty();
                    OnVerificationDateChanged();
                }

                this.RaisePropertyChanged(() => this.VerificationDate);
            }
        }

        public DateTime? ApprovedDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ApprovedDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnApprovedDateChanging(ref value);
                if (object.Equals(base.Entity.ApprovedDate, value) == false)
                {
                    this.Entity.ApprovedDate = value;

                    this.AddConditionalIsDirty();
                    OnApprovedDateChanged();
                }

                this.RaisePropertyChanged(() => this.ApprovedDate);
            }
        }

        public int ApprovalPendingCount
        {
            get
            {
                // With no entity this reads 0, and SetLandingPageDetailsCount would put that 0 on
                // the Approval Pending card as is.
                return this.Entity == null ? default(int) : this.Entity.ApprovalPendingCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnApprovalPendingCountChanging(ref value);
                // Boxed ints compare by value, so writing 3 over 3 is treated as no change.
                if (object.Equals(base.Entity.ApprovalPendingCount, value) == false)
                {
                    this.Entity.ApprovalPendingCount = value;

                    this.AddConditionalIsDirty();
                    OnApprovalPendingCountChanged();
                }

                this.RaisePropertyChanged(() => this.ApprovalPendingCount);
            }
        }

        public int AwaitingVerificationCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.AwaitingVerificationCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnAwaitingVerificationCountChanging(ref value);
                if (object.Equals(base.Entity.AwaitingVerificationCount, value) == false)
                {
                    this.Entity.AwaitingVerificationCount = value;

                    this.AddConditionalIsDirty();
                    OnAwaitingVerificationCountChanged();
                }

                this.RaisePropertyChanged(() => this.AwaitingVerificationCount);
            }
        }

        public int ReopenedCount
        {
            get
            {
                // Feeds the Reopened card's ValueData when the cards are rebuilt.
                return this.Entity == null ? default(int) : this.Entity.ReopenedCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnReopenedCountChanging(ref value);
                if (object.Equals(base.Entity.ReopenedCount, value) == false)
                {
                    this.Entity.ReopenedCount = value;

                    this.AddConditionalIsDirty();
                    OnReopenedCountChanged();
                }

                this.RaisePropertyChanged(() => this.ReopenedCount);
            }
        }

        public bool IsLogbookActivated
        {
            get
            {
                // Reads false when no entity is wrapped; the card builder does not read this flag,
                // only IsElectronicLogbookActivated.
                return this.Entity == null ? default(bool) : this.Entity.IsLogbookActivated;
            }
            set
            {
                if (this.Entity == null) return;
                OnIsLogbookActivatedChanging(ref value);
                if (object.Equals(base.Entity.IsLogbookActivated, value) == false)
                {
                    this.Entity.IsLogbookActivated = value;

                    this.AddConditionalIsDirty();
                    OnIsLogbookActivatedChanged();
                }

                this.RaisePropertyChanged(() => this.IsLogbookActivated);
            }
        }

        public DateTime? ApprovalPendingDate
        {
            get
            {
                // Becomes the Approval Pending card's MinDate only when
                // IsElectronicLogbookActivated is exactly true.
                return this.Entity == null ? default(DateTime?) : this.Entity.ApprovalPendingDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnApprovalPendingDateChanging(ref value);
                if (object.Equals(base.Entity.ApprovalPendingDate, value) == false)
                {
                    this.Entity.ApprovalPendingDate = value;

                    this.AddConditionalIsDirty();
                    OnApprovalPendingDateChanged();
                }

                this.RaisePropertyChanged(() => this.ApprovalPendingDate);
            }
        }

        public DateTime? AwaitingVerificationDate
        {
            get
            {
                // Becomes the Awaiting Verification card's MinDate under the same exactly-true
                // condition.
                return this.Entity == null ? default(DateTime?) : this.Entity.AwaitingVerificationDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnAwaitingVerificationDateChanging(ref value);
                if (object.Equals(base.Entity.AwaitingVerificationDate, value) == false)
                {
                    this.Entity.AwaitingVerificationDate = value;

                    this.AddConditionalIsDirty();
                    OnAwaitingVerificationDateChanged();
                }

                this.RaisePropertyChanged(() => this.AwaitingVerificationDate);
            }
        }
        public DateTime? ReopenedDate
        {
            get
            {
                // Becomes the Reopened card's MinDate under the same exactly-true condition.
                return this.Entity == null ? default(DateTime?) : this.Entity.ReopenedDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnReopenedDateChanging(ref value);
                if (object.Equals(base.Entity.ReopenedDate, value) == false)
                {
                    this.Entity.ReopenedDate = value;

                    this.AddConditionalIsDirty();
                    OnReopenedDateChanged();
                }

                this.RaisePropertyChanged(() => this.ReopenedDate);
            }
        }
        public string ActivationMessage
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ActivationMessage;
            }
            set
            {
                if (this.Entity == null) return;
                OnActivationMessageChanging(ref value);
                if (object.Equals(base.Entity.ActivationMessage, value) == false)
                {
                    this.Entity.ActivationMessage = value;

                    this.AddConditionalIsDirty();
                    OnActivationMessageChanged();
                }

                this.RaisePropertyChanged(() => this.ActivationMessage);
            }
        }

        public string ActivationDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ActivationDescription;
            }
            set
            {
                if (this.Entity == null) return;
                OnActivationDescriptionChanging(ref value);
                if (object.Equals(base.Entity.ActivationDescription, value) == false)
                {
                    this.Entity.ActivationDescription = value;

                    this.AddConditionalIsDirty();
                    OnActivationDescriptionChanged();
                }

                this.RaisePropertyChanged(() => this.ActivationDescription);
            }
        }
        public bool? IsElectronicLogbookActivated
        {
            get
            {
                // Three states: null comes back both when no entity is wrapped and when the entity
                // holds null, and the card builder treats null like false for dates and labels.
                return this.Entity == null ? default(bool?) : this.Entity.IsElectronicLogbookActivated;
            }
            set
            {
                if (this.Entity == null) return;
                OnIsElectronicLogbookActivatedChanging(ref value);
                // Changing null to false counts as a change, because a boxed null and a boxed
                // false are not equal.
                if (object.Equals(base.Entity.IsElectronicLogbookActivated, value) == false)
                {
                    this.Entity.IsElectronicLogbookActivated = value;

                    this.AddConditionalIsDirty();
                    OnIsElectronicLogbookActivatedChanged();
                }

                this.RaisePropertyChanged(() => this.IsElectronicLogbookActivated);
            }
        }

        public int PendingCount
        {
            get
            {
                // Feeds the Pending card, whose visibility depends on IsElectronicLogbookActivated
                // rather than on this count.
                return this.Entity == null ? default(int) : this.Entity.PendingCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnPendingCountChanging(ref value);
                if (object.Equals(base.Entity.PendingCount, value) == false)
                {
                    this.Entity.PendingCount = value;

                    this.AddConditionalIsDirty();
                    OnPendingCountChanged();
                }

                this.RaisePropertyChanged(() => this.PendingCount);
            }
        }

        public DateTime? PendingDate
        {
            get
            {
                // The card builder does not read this date; the Pending card gets no MinDate.
                return this.Entity == null ? default(DateTime?) : this.Entity.PendingDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnPendingDateChanging(ref value);
                if (object.Equals(base.Entity.PendingDate, value) == false)
                {
                    this.Entity.PendingDate = value;

                    this.AddConditionalIsDirty();
                    OnPendingDateChanged();
                }

                this.RaisePropertyChanged(() => this.PendingDate);
            }
        }


        public int TotalEventCount
        {
            get
            {
                // Feeds the Event card, which is always visible and has no MinDate.
                return this.Entity == null ? default(int) : this.Entity.TotalEventCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnTotalEventCountChanging(ref value);
                if (object.Equals(base.Entity.TotalEventCount, value) == false)
                {
                    this.Entity.TotalEventCount = value;

                    this.AddConditionalIsDirty();
                    OnTotalEventCountChanged();
                }

                this.RaisePropertyChanged(() => this.TotalEventCount);
            }
        }
        public DateTime? MinimumSignOffDate
        {
            get
            {
                // Not read by the card builder; it only passes through to the entity.
                return this.Entity == null ? default(DateTime?) : this.Entity.MinimumSignOffDate;
            }
            set
            {
                if (this.Entity == null) return;
                OnMinimumSignOffDateChanging(ref value);
                if (object.Equals(base.Entity.MinimumSignOffDate, value) == false)
                {
                    this.Entity.MinimumSignOffDate = value;

                    this.AddConditionalIsDirty();
                    OnMinimumSignOffDateChanged();
                }

                this.RaisePropertyChanged(() => this.MinimumSignOffDate);
            }
        }

        public bool IsAttachmentRequired
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsAttachmentRequired;
            }
            set
            {
                if (this.Entity == null) return;
                OnIsAttachmentRequiredChanging(ref value);
                if (object.Equals(base.Entity.IsAttachmentRequired, value) == false)
                {
                    this.Entity.IsAttachmentRequired = value;

                    this.AddConditionalIsDirty();
                    OnIsAttachmentRequiredChanged();
                }

                this.RaisePropertyChanged(() => this.IsAttachmentRequired);
            }
        }

        public int AttachmentOutstandingCount
        {
            get
            {
                // Not read by the card builder; zero is returned when no entity is wrapped.
                return this.Entity == null ? default(int) : this.Entity.AttachmentOutstandingCount;
            }
            set
            {
                if (this.Entity == null) return;
                OnAttachmentOutstandingCountChanging(ref value);
                if (object.Equals(base.Entity.AttachmentOutstandingCount, value) == false)
                {
                    this.Entity.AttachmentOutstandingCount = value;

                    this.AddConditionalIsDirty();
                    OnAttachmentOutstandingCountChanged();
                }

                this.RaisePropertyChanged(() => this.AttachmentOutstandingCount);
            }
        }


        #endregion

        #region ViewModelPropertyRegion


        #region IsHeaderSelected

        /// <summary>
        /// Define is header selected
        /// </summary>
        private bool _isHeaderSelected;
        /// <summary>
        /// Held only on the view model: it is not written to the entity and does not go through the
        /// AddConditionalIsDirty call that the entity-backed setters make.
        /// </summary>
        public bool IsHeaderSelected
        {
            get
            {
                return _isHeaderSelected;
            }

            set
            {
                // The field is handed by reference to the base Set helper together with the
                // property expression, which names the property for notification.
                Set(() => this.IsHeaderSelected, ref _isHeaderSelected, value);
            }
        }
        #endregion IsHeaderSelected


        #region ApprovalPending

        /// <summary>
        /// Card for the approval-pending count; stays null until SetLandingPageDetailsCount runs.
        /// </summary>
        private EnvironmentLandingPageDetails _approvalPending;
        public EnvironmentLandingPageDetails ApprovalPending
        {
            get
            {
                return _approvalPending;
            }

            set
            {
                Set(() => this.ApprovalPending, ref _approvalPending, value);
            }
        }

        #endregion

        #region AwaitingVerification
        /// <summary>
        /// The backing field's name differs from the property it serves, AwaitingVerification, so
        /// search by property name when tracing uses.
        /// </summary>
        private EnvironmentLandingPageDetails _approvalVerification;
        public EnvironmentLandingPageDetails AwaitingVerification
        {
            get
            {
                return _approvalVerification;
            }

            set
            {
                Set(() => this.AwaitingVerification, ref _approvalVerification, value);
            }
        }
        #endregion

        #region Reopened
        /// <summary>
        /// Card for the reopened count; null until the cards are built.
        /// </summary>
        private EnvironmentLandingPageDetails _reopened;
        public EnvironmentLandingPageDetails Reopened
        {
            get
            {
                return _reopened;
            }

            set
            {
                Set(() => this.Reopened, ref _reopened, value);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Card for the total event count; null until the cards are built.
        /// </summary>
        private EnvironmentLandingPageDetails _event;
        public EnvironmentLandingPageDetails Event
        {
            get
            {
                return _event;
            }

            set
            {
                Set(() => this.Event, ref _event, value);
            }
        }
        #endregion

        #region Pending

        /// <summary>
        /// Card for the pending count; null until the cards are built.
        /// </summary>
        private EnvironmentLandingPageDetails _pending;
        public EnvironmentLandingPageDetails Pending
        {
            get
            {
                return _pending;
            }

            set
            {
                Set(() => this.Pending, ref _pending, value);
            }
        }

        #endregion
        #endregion

        #region Constructor

        /// <summary> 
        /// Initializes new instance of EnvironmentLogbookStatisticResponseViewModel. 
        /// </summary> 
        /// <param name="context">The parent navigation context which will be passed on to this view</param> 
        /// <param name="isStartMarkingDirty">If true, instance properties changed after initialisation will mark underlying entity instance as dirty. If false, changes are not marked as dirty.</param> 
        public EnvironmentLogbookStatisticResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new global::EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse(), context, true, isStartMarkingDirty, true)
        {
            // Both hooks run in this order once the base has wrapped the fresh entity; the
            // constructors that take an existing entity do not call either one.
            this.OnCreated(); this.OnInitialised();
        }
        #endregion

        #region Public Methods

        /// <summary> 
        /// Action performed when the user clicks on the card.  
        /// </summary> 
        /// <param name="details">Model container containing data about the card selected.</param> 
        public void ActionMethod(EnvironmentLandingPageDetails details)
        {
            // ActionCommandMethod is a public field that the owner assigns; while it is unset,
            // card clicks routed here do nothing and raise no error.
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod.Invoke(details);
            }
        }

        /// <summary>
        /// Builds five new card instances from the current property values and replaces the old
        /// ones, so ArrowFlag or any other state set on the previous cards is lost, and references
        /// held elsewhere to old cards no longer match this view model.
        /// </summary>
        public void SetLandingPageDetailsCount()
        {
            // SourceId example for every card: AnnexureId "  " with LogbookTypeId "L1" gives "L1",
            // while AnnexureId "A7" gives "A7". The Event card is always visible and has no
            // MinDate.
            this.Event = new EnvironmentLandingPageDetails() { ValueData = this.TotalEventCount, IsVisible = true, EnvCommandData = this.ActionMethod, Type = EnvironmentalStatus.Event, Description = "Event"
            , SourceId = !string.IsNullOrWhiteSpace(this.AnnexureId) ? this.AnnexureId : this.LogbookTypeId };
            // The ! operator on a bool? keeps null as null and ?? then turns it into true: null
            // gives visible, false gives visible, true gives hidden. The Pending card is hidden
            // only when the electronic logbook is explicitly activated.
            this.Pending = new EnvironmentLandingPageDetails() { ValueData = this.PendingCount, IsVisible = !this.IsElectronicLogbookActivated ?? true, EnvCommandData = this.ActionMethod, Type = EnvironmentalStatus.Pending,  Description = "Pending"
            , SourceId = !string.IsNullOrWhiteSpace(this.AnnexureId) ? this.AnnexureId : this.LogbookTypeId };
            // MinDate takes ApprovalPendingDate only when the flag is exactly true; false or null
            // leave MinDate at its default.
            this.ApprovalPending = new EnvironmentLandingPageDetails() { ValueData = this.ApprovalPendingCount, IsVisible = true, EnvCommandData = this.ActionMethod, Type = EnvironmentalStatus.ApprovalPending, MinDate = this.IsElectronicLogbookActivated == true ? this.ApprovalPendingDate : default, Description = "Approval Pending"
            , SourceId = !string.IsNullOrWhiteSpace(this.AnnexureId) ? this.AnnexureId : this.LogbookTypeId }; 
            // The same card shows "Awaiting Sign Off" when the flag is exactly true and "Approved"
            // otherwise, with null falling to "Approved". Its Type is ApprovalVerification, not a
            // name that matches the property.
            this.AwaitingVerification = new EnvironmentLandingPageDetails() { ValueData = this.AwaitingVerificationCount, EnvCommandData = this.ActionMethod, Type = EnvironmentalStatus.ApprovalVerification, MinDate = this.IsElectronicLogbookActivated == true ? this.AwaitingVerificationDate : default, Description = this.IsElectronicLogbookActivated == true ? "Awaiting Sign Off" : "Approved", IsVisible = true
            , SourceId = !string.IsNullOrWhiteSpace(this.AnnexureId) ? this.AnnexureId : this.LogbookTypeId };
            // Follows the Approval Pending pattern: ReopenedDate is used as MinDate only when the
            // flag is exactly true.
            this.Reopened = new EnvironmentLandingPageDetails() { ValueData = this.ReopenedCount, EnvCommandData = this.ActionMethod, Type = EnvironmentalStatus.Reopened, MinDate = this.IsElectronicLogbookActivated == true ? this.ReopenedDate : default, Description = "Reopened", IsVisible = true
            , SourceId = !string.IsNullOrWhiteSpace(this.AnnexureId) ? this.AnnexureId : this.LogbookTypeId };
        }

        /// <summary>
        /// Each card is checked for null because none exist before SetLandingPageDetailsCount runs.
        /// Cards built after this call start with whatever ArrowFlag the new instances carry, not
        /// with the cleared value.
        /// </summary>
        public void SetArrowFlagsFalse() 
        {
            if (this.ApprovalPending != null) this.ApprovalPending.ArrowFlag = false;
            if (this.AwaitingVerification != null) this.AwaitingVerification.ArrowFlag = false;
            if (this.Reopened != null) this.Reopened.ArrowFlag = false;
            if (this.Event != null) this.Event.ArrowFlag = false;
            if (this.Pending != null) this.Pending.ArrowFlag = false;
        }

        #endregion
        /// <summary>
        /// Hook declarations for the property setters. Under C# partial-method rules, if no part of
        /// the class supplies a body, the calls disappear and their arguments are not evaluated.
        /// Each Changing hook takes its value by ref so it can replace the incoming value.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnLogbookTypeIdChanging(ref string value);
        partial void OnLogbookTypeIdChanged();
        partial void OnLogbookTypeHeaderChanging(ref string value);
        partial void OnLogbookTypeHeaderChanged();
        partial void OnAnnexureIdChanging(ref string value);
        partial void OnAnnexureIdChanged();
        partial void OnVerificationDateChanging(ref DateTime? value);
        partial void OnVerificationDateChanged();
        partial void OnApprovedDateChanging(ref DateTime? value);
        partial void OnApprovedDateChanged();
        partial void OnApprovalPendingCountChanging(ref int value);
        partial void OnApprovalPendingCountChanged();
        partial void OnAwaitingVerificationCountChanging(ref int value);
        partial void OnAwaitingVerificationCountChanged();
        partial void OnReopenedCountChanging(ref int value);
        partial void OnReopenedCountChanged();
        partial void OnIsLogbookActivatedChanging(ref bool value);
        partial void OnIsLogbookActivatedChanged();
        partial void OnApprovalPendingDateChanging(ref DateTime? value);
        partial void OnApprovalPendingDateChanged();
        partial void OnAwaitingVerificationDateChanging(ref DateTime? value);
        partial void OnAwaitingVerificationDateChanged();
        partial void OnReopenedDateChanging(ref DateTime? value);
        partial void OnReopenedDateChanged();
        partial void OnActivationMessageChanging(ref string value);
        partial void OnActivationMessageChanged();
        partial void OnActivationDescriptionChanging(ref string value);
        partial void OnActivationDescriptionChanged();
        partial void OnIsElectronicLogbookActivatedChanging(ref bool? value);
        partial void OnIsElectronicLogbookActivatedChanged();
        partial void OnPendingCountChanging(ref int value);
        partial void OnPendingCountChanged();
        partial void OnPendingDateChanging(ref DateTime? value);
        partial void OnPendingDateChanged();
        partial void OnTotalEventCountChanging(ref int value);
        partial void OnTotalEventCountChanged();
        partial void OnMinimumSignOffDateChanging(ref DateTime? value);
        partial void OnMinimumSignOffDateChanged();
        partial void OnIsAttachmentRequiredChanging(ref bool value);
        partial void OnIsAttachmentRequiredChanged();
        partial void OnAttachmentOutstandingCountChanging(ref int value);
        partial void OnAttachmentOutstandingCountChanged();

        /// <summary>
        /// Wraps a caller-supplied entity rather than a new one and turns on dirty marking by
        /// passing true for isStartMarkingDirty.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(EnvironmentLogbookStatisticResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument where the context-only constructor passes true.
        /// OnCreated and OnInitialised are not run on this path.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(EnvironmentLogbookStatisticResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a new empty entity through the two-argument context constructor with dirty
        /// marking on, so OnCreated and OnInitialised both run.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
