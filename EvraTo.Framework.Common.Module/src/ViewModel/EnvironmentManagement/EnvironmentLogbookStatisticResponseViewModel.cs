/*
 * Binds one environment logbook statistic record to the view and turns its counts into five
 * landing page tiles. Every entity property goes through the same setter steps: a Changing hook
 * that may rewrite the value, an equality check, a write to the entity, the dirty mark and the
 * Changed hook, then a change notification. The tiles are separate objects that
 * SetLandingPageDetailsCount builds from the current property values, so the entity must be filled
 * before they are built, and they must be rebuilt after it changes. A tile click reaches
 * ActionMethod, which forwards it to whatever delegate ActionCommandMethod holds at that moment.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.EnvironmentManager;
using EvraTo.Framework.Common.ViewModel;
using EnvironmentLogbookStatisticResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse;

namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public partial class EnvironmentLogbookStatisticResponseViewModel : BaseEntityWrapper<EnvironmentLogbookStatisticResponse>
    {
        /// <summary>
        /// Wraps an entity the caller supplies and passes false as the third base argument, where
        /// the other constructor passes true along with a new entity. Unlike that constructor, it
        /// calls neither OnCreated nor OnInitialised. Neither constructor builds the tiles, so all
        /// five stay null until SetLandingPageDetailsCount is called.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(EnvironmentLogbookStatisticResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Properties

        /// <summary>
        /// None of the entity-backed properties has a backing field in the view model, so each get
        /// reads straight from the entity and always shows its current value.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Every wrapped property reads its default when there is no entity. The setters
                // below do nothing at all in that case, and raise no change notification either.
                return Entity != null ? Entity.VesselId : default(string);
            }
            // A value set while Entity is null is simply lost. The second constructor always hands
            // the base a new entity, so this case can only come from the first constructor being
            // given null.
            set
            {
                if (Entity != null)
                {
                    // The Changing hook can rewrite the incoming value before it is compared with
                    // the stored one.
                    OnVesselIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and otherwise calls the stored
                    // value's Equals. For strings that is an ordinal, case-sensitive check, so
                    // changing "abc" to "ABC" counts as a change, but null to null does not.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // The entity is marked dirty and the Changed hook runs only when the value
                        // actually differs. A change notification is raised even when the value is
                        // unchanged.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // The lambda takes the name from the property itself, so a rename keeps the
                    // notification in step with the binding name.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    // This is the same comparison as for VesselId. A name that differs only in
                    // trailing spaces still counts as a change and marks the entity dirty.
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string LogbookTypeId
        {
            get
            {
                return Entity != null ? Entity.LogbookTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // This id is the fallback SourceId for every tile when AnnexureId is blank.
                    // Tiles built earlier keep the old id until SetLandingPageDetailsCount runs
                    // again.
                    OnLogbookTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                        OnLogbookTypeIdChanged();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }

        public string LogbookTypeHeader
        {
            get
            {
                return Entity != null ? Entity.LogbookTypeHeader : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnLogbookTypeHeaderChanging(ref value);
                    if (!Object.Equals(Entity.LogbookTypeHeader, value))
                    {
                        Entity.LogbookTypeHeader = value;
                        AddConditionalIsDirty();
                        OnLogbookTypeHeaderChanged();
                    }
                    RaisePropertyChanged(() => LogbookTypeHeader);
                }
            }
        }

        public string AnnexureId
        {
            get
            {
                return Entity != null ? Entity.AnnexureId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // When the tiles pick their SourceId, an annexure id that is empty or only
                    // whitespace counts as missing. Setting it to "  " therefore makes the tiles
                    // use LogbookTypeId, even though the entity stores the spaces.
                    OnAnnexureIdChanging(ref value);
                    if (!Object.Equals(Entity.AnnexureId, value))
                    {
                        Entity.AnnexureId = value;
                        AddConditionalIsDirty();
                        OnAnnexureIdChanged();
                    }
                    RaisePropertyChanged(() => AnnexureId);
                }
            }
        }

        public System.Nullable<DateTime> VerificationDate
        {
            get
            {
                return Entity != null ? Entity.VerificationDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnVerificationDateChanging(ref value);
                    // For a nullable date, both sides are boxed. Two missing dates compare equal,
                    // and two present dates compare through DateTime.Equals, which looks only at
                    // ticks. The same ticks with a different Kind therefore count as unchanged and
                    // do not mark the entity dirty.
                    if (!Object.Equals(Entity.VerificationDate, value))
                    {
                        Entity.VerificationDate = value;
                        AddConditionalIsDirty();
                        OnVerificationDateChanged();
                    }
                    RaisePropertyChanged(() => VerificationDate);
                }
            }
        }

        /// <summary>
        /// No tile reads this date, so changing it only affects bindings to this property.
        /// </summary>
        public System.Nullable<DateTime> ApprovedDate
        {
            get
            {
                return Entity != null ? Entity.ApprovedDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedDateChanging(ref value);
                    if (!Object.Equals(Entity.ApprovedDate, value))
                    {
                        Entity.ApprovedDate = value;
                        AddConditionalIsDirty();
                        OnApprovedDateChanged();
                    }
                    RaisePropertyChanged(() => ApprovedDate);
                }
            }
        }

        public int ApprovalPendingCount
        {
            get
            {
                return Entity != null ? Entity.ApprovalPendingCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovalPendingCountChanging(ref value);
                    // Both ints are boxed for the check, but Object.Equals compares boxed ints by
                    // value. Setting 3 over a stored 3 leaves the entity clean and skips the
                    // Changed hook.
                    if (!Object.Equals(Entity.ApprovalPendingCount, value))
                    {
                        Entity.ApprovalPendingCount = value;
                        AddConditionalIsDirty();
                        OnApprovalPendingCountChanged();
                    }
                    RaisePropertyChanged(() => ApprovalPendingCount);
                }
            }
        }

        public int AwaitingVerificationCount
        {
            get
            {
                return Entity != null ? Entity.AwaitingVerificationCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnAwaitingVerificationCountChanging(ref value);
                    if (!Object.Equals(Entity.AwaitingVerificationCount, value))
                    {
                        Entity.AwaitingVerificationCount = value;
                        AddConditionalIsDirty();
                        OnAwaitingVerificationCountChanged();
                    }
                    RaisePropertyChanged(() => AwaitingVerificationCount);
                }
            }
        }

        public int ReopenedCount
        {
            get
            {
                return Entity != null ? Entity.ReopenedCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnReopenedCountChanging(ref value);
                    if (!Object.Equals(Entity.ReopenedCount, value))
                    {
                        Entity.ReopenedCount = value;
                        AddConditionalIsDirty();
                        OnReopenedCountChanged();
                    }
                    RaisePropertyChanged(() => ReopenedCount);
                }
            }
        }

        /// <summary>
        /// This flag is separate from IsElectronicLogbookActivated. None of the tiles reads it,
        /// because their visibility, dates and labels depend only on the electronic flag.
        /// </summary>
        public bool IsLogbookActivated
        {
            get
            {
                return Entity != null ? Entity.IsLogbookActivated : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsLogbookActivatedChanging(ref value);
                    if (!Object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                        OnIsLogbookActivatedChanged();
                    }
                    RaisePropertyChanged(() => IsLogbookActivated);
                }
            }
        }

        public System.Nullable<DateTime> ApprovalPendingDate
        {
            get
            {
                return Entity != null ? Entity.ApprovalPendingDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovalPendingDateChanging(ref value);
                    if (!Object.Equals(Entity.ApprovalPendingDate, value))
                    {
                        Entity.ApprovalPendingDate = value;
                        AddConditionalIsDirty();
                        OnApprovalPendingDateChanged();
                    }
                    RaisePropertyChanged(() => ApprovalPendingDate);
                }
            }
        }

        public System.Nullable<DateTime> AwaitingVerificationDate
        {
            get
            {
                return Entity != null ? Entity.AwaitingVerificationDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnAwaitingVerificationDateChanging(ref value);
                    if (!Object.Equals(Entity.AwaitingVerificationDate, value))
                    {
                        Entity.AwaitingVerificationDate = value;
                        AddConditionalIsDirty();
                        OnAwaitingVerificationDateChanged();
                    }
                    RaisePropertyChanged(() => AwaitingVerificationDate);
                }
            }
        }

        public System.Nullable<DateTime> ReopenedDate
        {
            get
            {
                return Entity != null ? Entity.ReopenedDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnReopenedDateChanging(ref value);
                    if (!Object.Equals(Entity.ReopenedDate, value))
                    {
                        Entity.ReopenedDate = value;
                        AddConditionalIsDirty();
                        OnReopenedDateChanged();
                    }
                    RaisePropertyChanged(() => ReopenedDate);
                }
            }
        }

        public string ActivationMessage
        {
            get
            {
                return Entity != null ? Entity.ActivationMessage : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnActivationMessageChanging(ref value);
                    if (!Object.Equals(Entity.ActivationMessage, value))
                    {
                        Entity.ActivationMessage = value;
                        AddConditionalIsDirty();
                        OnActivationMessageChanged();
                    }
                    RaisePropertyChanged(() => ActivationMessage);
                }
            }
        }

        public string ActivationDescription
        {
            get
            {
                return Entity != null ? Entity.ActivationDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnActivationDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.ActivationDescription, value))
                    {
                        Entity.ActivationDescription = value;
                        AddConditionalIsDirty();
                        OnActivationDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ActivationDescription);
                }
            }
        }

        /// <summary>
        /// This flag has three states: null, false and true. Every tile rule tests for exactly
        /// true, so null and false always produce the same tiles.
        /// </summary>
        public System.Nullable<bool> IsElectronicLogbookActivated
        {
            get
            {
                return Entity != null ? Entity.IsElectronicLogbookActivated : default(System.Nullable<bool>);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsElectronicLogbookActivatedChanging(ref value);
                    // A nullable bool is compared with its null state included, so going from null
                    // to false counts as a change and marks the entity dirty, even though the
                    // tiles look the same either way.
                    if (!Object.Equals(Entity.IsElectronicLogbookActivated, value))
                    {
                        Entity.IsElectronicLogbookActivated = value;
                        AddConditionalIsDirty();
                        OnIsElectronicLogbookActivatedChanged();
                    }
                    RaisePropertyChanged(() => IsElectronicLogbookActivated);
                }
            }
        }

        /// <summary>
        /// This value is copied into the Pending tile. The tile keeps the count even when it is
        /// marked not visible.
        /// </summary>
        public int PendingCount
        {
            get
            {
                return Entity != null ? Entity.PendingCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnPendingCountChanging(ref value);
                    if (!Object.Equals(Entity.PendingCount, value))
                    {
                        Entity.PendingCount = value;
                        AddConditionalIsDirty();
                        OnPendingCountChanged();
                    }
                    RaisePropertyChanged(() => PendingCount);
                }
            }
        }

        /// <summary>
        /// Unlike the approval pending, awaiting verification and reopened dates, this date is
        /// attached to no tile. The Pending tile never carries a minimum date.
        /// </summary>
        public System.Nullable<DateTime> PendingDate
        {
            get
            {
                return Entity != null ? Entity.PendingDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnPendingDateChanging(ref value);
                    if (!Object.Equals(Entity.PendingDate, value))
                    {
                        Entity.PendingDate = value;
                        AddConditionalIsDirty();
                        OnPendingDateChanged();
                    }
                    RaisePropertyChanged(() => PendingDate);
                }
            }
        }

        /// <summary>
        /// This count feeds the Event tile, the only tile whose Type is None and which never gets a
        /// minimum date.
        /// </summary>
        public int TotalEventCount
        {
            get
            {
                return Entity != null ? Entity.TotalEventCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalEventCountChanging(ref value);
                    if (!Object.Equals(Entity.TotalEventCount, value))
                    {
                        Entity.TotalEventCount = value;
                        AddConditionalIsDirty();
                        OnTotalEventCountChanged();
                    }
                    RaisePropertyChanged(() => TotalEventCount);
                }
            }
        }

        /// <summary>
        /// No tile built here reads this date, so it reaches the view only through a binding to
        /// this property.
        /// </summary>
        public System.Nullable<DateTime> MinimumSignOffDate
        {
            get
            {
                return Entity != null ? Entity.MinimumSignOffDate : default(System.Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    OnMinimumSignOffDateChanging(ref value);
                    if (!Object.Equals(Entity.MinimumSignOffDate, value))
                    {
                        Entity.MinimumSignOffDate = value;
                        AddConditionalIsDirty();
                        OnMinimumSignOffDateChanged();
                    }
                    RaisePropertyChanged(() => MinimumSignOffDate);
                }
            }
        }

        /// <summary>
        /// The setters do not link this flag to AttachmentOutstandingCount. A count can be held
        /// while the flag is false, and no tile reads either value.
        /// </summary>
        public bool IsAttachmentRequired
        {
            get
            {
                return Entity != null ? Entity.IsAttachmentRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsAttachmentRequiredChanging(ref value);
                    if (!Object.Equals(Entity.IsAttachmentRequired, value))
                    {
                        Entity.IsAttachmentRequired = value;
                        AddConditionalIsDirty();
                        OnIsAttachmentRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsAttachmentRequired);
                }
            }
        }

        public int AttachmentOutstandingCount
        {
            get
            {
                return Entity != null ? Entity.AttachmentOutstandingCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnAttachmentOutstandingCountChanging(ref value);
                    if (!Object.Equals(Entity.AttachmentOutstandingCount, value))
                    {
                        Entity.AttachmentOutstandingCount = value;
                        AddConditionalIsDirty();
                        OnAttachmentOutstandingCountChanged();
                    }
                    RaisePropertyChanged(() => AttachmentOutstandingCount);
                }
            }
        }


        /// <summary>
        /// The header selection state and the five tiles belong to the view model, not to the
        /// entity. Changing them never marks the entity dirty.
        /// </summary>
        private bool _isHeaderSelected;
        /// <summary>
        /// Set raises a notification only when the value differs. The entity-backed setters above,
        /// in contrast, notify on every assignment.
        /// </summary>
        public bool IsHeaderSelected
        {
            get => _isHeaderSelected;
            set => Set(() => IsHeaderSelected, ref _isHeaderSelected, value);
        }

        private EnvironmentLandingPageDetails _approvalPending;
        /// <summary>
        /// Each rebuild assigns a new tile object, and a new reference always counts as different.
        /// A view bound to this property therefore gets a notification every time
        /// SetLandingPageDetailsCount runs, even if the numbers are unchanged.
        /// </summary>
        public EnvironmentLandingPageDetails ApprovalPending
        {
            get => _approvalPending;
            set => Set(() => ApprovalPending, ref _approvalPending, value);
        }

        private EnvironmentLandingPageDetails _approvalVerification;
        /// <summary>
        /// The backing field's name differs from the property, but the notification uses the
        /// property name, so bindings must use AwaitingVerification.
        /// </summary>
        public EnvironmentLandingPageDetails AwaitingVerification
        {
            get => _approvalVerification;
            set => Set(() => AwaitingVerification, ref _approvalVerification, value);
        }

        private EnvironmentLandingPageDetails _reopened;
        public EnvironmentLandingPageDetails Reopened
        {
            get => _reopened;
            set => Set(() => Reopened, ref _reopened, value);
        }

        private EnvironmentLandingPageDetails _event;
        public EnvironmentLandingPageDetails Event
        {
            get => _event;
            set => Set(() => Event, ref _event, value);
        }

        private EnvironmentLandingPageDetails _pending;
        public EnvironmentLandingPageDetails Pending
        {
            get => _pending;
            set => Set(() => Pending, ref _pending, value);
        }

        #endregion
        /// <summary>
        /// The wrapper always starts with a fresh, empty statistic entity, so all counts read zero
        /// and all dates read null until they are filled.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EnvironmentLogbookStatisticResponse(), context, true, isStartMarkingDirty, true)
        {
            // These two hooks run after the base constructor, in this order. The constructor that
            // wraps an existing entity calls neither of them.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This is the shared click handler that every tile's command forwards to. While it is
        /// unassigned, clicks on the tiles are ignored.
        /// </summary>
        public Action<EnvironmentLandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// The tiles hold this method, not the delegate, so ActionCommandMethod is read when a tile
        /// fires. A handler assigned after the tiles are built is still reached, and replacing the
        /// handler does not require rebuilding the tiles.
        /// </summary>
        public void ActionMethod(EnvironmentLandingPageDetails details)
        {
            // A click made before a handler is assigned is dropped without an error.
            if (ActionCommandMethod != null)
            {
                // ActionCommandMethod is a public delegate field, so callers can combine several
                // handlers with +=. Each of them then runs in turn with the same tile details.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Rebuilds all five tiles from the current entity values. Call it again after the counts
        /// change, because the tiles hold copies of the numbers, not live bindings. Each tile's
        /// SourceId is the annexure id when one is present, otherwise the logbook type id.
        /// </summary>
        public void SetLandingPageDetailsCount()
        {
            // SourceId example: with AnnexureId null and LogbookTypeId "B", every tile gets "B".
            // With AnnexureId "A", every tile gets "A", whatever LogbookTypeId holds.
            Event = new EnvironmentLandingPageDetails() { ValueData = TotalEventCount, IsVisible = true, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.None, Description = "Event", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
            // The Pending tile is shown only when the electronic logbook is not activated, and a
            // null flag counts as not activated. For example, a null flag gives a visible tile and
            // a true flag gives a hidden one.
            Pending = new EnvironmentLandingPageDetails() { ValueData = PendingCount, IsVisible = (IsElectronicLogbookActivated == null || !IsElectronicLogbookActivated.Value), EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Pending, Description = "Pending", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
            // A minimum date is attached only for an activated electronic logbook. Otherwise it
            // stays null, so no date is shown. Both branches of the description give the same
            // text.
            ApprovalPending = new EnvironmentLandingPageDetails() { ValueData = ApprovalPendingCount, IsVisible = true, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.ApprovalPending, MinDate = (IsElectronicLogbookActivated != null && IsElectronicLogbookActivated.Value)? ApprovalPendingDate:default(System.Nullable<DateTime>), Description = (IsElectronicLogbookActivated != null && IsElectronicLogbookActivated.Value) ? "Approval Pending" : "Approval Pending", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
            // The same count is labelled "Awaiting Sign Off" for an activated electronic logbook
            // and "Approved" otherwise.
            AwaitingVerification = new EnvironmentLandingPageDetails() { ValueData = AwaitingVerificationCount, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.AwaitingVerification, MinDate = (IsElectronicLogbookActivated != null && IsElectronicLogbookActivated.Value) ? AwaitingVerificationDate : default(System.Nullable<DateTime>), Description = (IsElectronicLogbookActivated != null && IsElectronicLogbookActivated.Value) ? "Awaiting Sign Off" : "Approved", IsVisible = true, SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId  };
            // Like the approval pending and awaiting verification tiles, Reopened is always
            // visible. Its MinDate follows the same activated-only rule, and its label never
            // changes.
            Reopened = new EnvironmentLandingPageDetails() { ValueData = ReopenedCount, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Reopened, MinDate = (IsElectronicLogbookActivated!=null &&IsElectronicLogbookActivated.Value)? ReopenedDate:default(System.Nullable<DateTime>), Description = "Reopened", IsVisible = true, SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
        }

        /// <summary>
        /// Clears the arrow marker on every tile. Tiles that have not been built yet are skipped,
        /// so this is harmless before SetLandingPageDetailsCount has run.
        /// </summary>
        public void SetArrowFlagsFalse()
        {
            // Each tile is checked on its own, so the flags are cleared on whichever tiles exist,
            // even if only some have been built. The tile references stay the same, so no tile
            // property notification is raised by this class.
            if (ApprovalPending != null) ApprovalPending.ArrowFlag = false;
            if (AwaitingVerification != null) AwaitingVerification.ArrowFlag = false;
            if (Reopened != null) Reopened.ArrowFlag = false;
            if (Event != null) Event.ArrowFlag = false;
            if (Pending != null) Pending.ArrowFlag = false;
        }
        /// <summary>
        /// Under the C# rules for partial methods, a declaration with no implementing part makes
        /// each call to it do nothing. Its arguments are not evaluated either, so the setters
        /// behave as if these hooks were absent.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        /// <summary>
        /// The Changing hooks take the value by ref, so an implementation can normalise the
        /// incoming value before the equality check decides whether anything changed.
        /// </summary>
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnLogbookTypeIdChanging(ref string value);
        partial void OnLogbookTypeIdChanged();
        partial void OnLogbookTypeHeaderChanging(ref string value);
        partial void OnLogbookTypeHeaderChanged();
        partial void OnAnnexureIdChanging(ref string value);
        partial void OnAnnexureIdChanged();
        /// <summary>
        /// For the date hooks, an implementation can set the value to null. If the stored date is
        /// also null, the setter then treats the assignment as no change.
        /// </summary>
        partial void OnVerificationDateChanging(ref System.Nullable<DateTime> value);
        partial void OnVerificationDateChanged();
        partial void OnApprovedDateChanging(ref System.Nullable<DateTime> value);
        partial void OnApprovedDateChanged();
        partial void OnApprovalPendingCountChanging(ref int value);
        partial void OnApprovalPendingCountChanged();
        partial void OnAwaitingVerificationCountChanging(ref int value);
        partial void OnAwaitingVerificationCountChanged();
        partial void OnReopenedCountChanging(ref int value);
        partial void OnReopenedCountChanged();
        partial void OnIsLogbookActivatedChanging(ref bool value);
        partial void OnIsLogbookActivatedChanged();
        partial void OnApprovalPendingDateChanging(ref System.Nullable<DateTime> value);
        partial void OnApprovalPendingDateChanged();
        partial void OnAwaitingVerificationDateChanging(ref System.Nullable<DateTime> value);
        partial void OnAwaitingVerificationDateChanged();
        partial void OnReopenedDateChanging(ref System.Nullable<DateTime> value);
        partial void OnReopenedDateChanged();
        partial void OnActivationMessageChanging(ref string value);
        partial void OnActivationMessageChanged();
        partial void OnActivationDescriptionChanging(ref string value);
        partial void OnActivationDescriptionChanged();
        /// <summary>
        /// This hook receives the nullable flag, so an implementation can turn null into false
        /// before it is stored. The tiles show the same result for both, but the entity does not
        /// store the same value.
        /// </summary>
        partial void OnIsElectronicLogbookActivatedChanging(ref System.Nullable<bool> value);
        partial void OnIsElectronicLogbookActivatedChanged();
        partial void OnPendingCountChanging(ref int value);
        partial void OnPendingCountChanged();
        partial void OnPendingDateChanging(ref System.Nullable<DateTime> value);
        partial void OnPendingDateChanged();
        partial void OnTotalEventCountChanging(ref int value);
        partial void OnTotalEventCountChanged();
        partial void OnMinimumSignOffDateChanging(ref System.Nullable<DateTime> value);
        partial void OnMinimumSignOffDateChanged();
        partial void OnIsAttachmentRequiredChanging(ref bool value);
        partial void OnIsAttachmentRequiredChanged();
        partial void OnAttachmentOutstandingCountChanging(ref int value);
        partial void OnAttachmentOutstandingCountChanged();
    }
}
