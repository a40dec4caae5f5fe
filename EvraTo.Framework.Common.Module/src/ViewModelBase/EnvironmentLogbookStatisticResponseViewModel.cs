/*
 * Wraps one environment logbook statistics record for a vessel dashboard: each scalar property
 * reads from and writes through to the wrapped Entity. SetLandingPageDetailsCount turns the
 * counts, dates and electronic-logbook flag into five EnvironmentLandingPageDetails tiles, each
 * held in a property of its own. Every tile carries ActionMethod as its command, which forwards a
 * click to whatever ActionCommandMethod holds at that moment. Callers fill the statistics first,
 * then build the tiles, and rebuild them after any change. Entity edits go through
 * AddConditionalIsDirty, while tile assignments only raise PropertyChanged.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EnvironmentLogbookStatisticResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentLogbookStatisticResponseViewModel : BaseEntityWrapper<EnvironmentLogbookStatisticResponse>
    {
        /// <summary>
        /// Wraps the given response instead of a new one. Unlike the other constructor, it passes
        /// false as the third base argument and does not call OnInitialised, so that method's work
        /// does not run for instances made here.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(EnvironmentLogbookStatisticResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Properties
        /// <summary>
        /// Callback that receives the tile a user clicked; while it is null, clicks on any tile do
        /// nothing.
        /// </summary>
        public Action<EnvironmentLandingPageDetails> ActionCommandMethod;
        public string VesselId
        {
            // Reads null rather than throwing when Entity is null; the other string and date
            // properties use the same fallback.
            get { return Entity != null ? Entity.VesselId : null; }
            // Every wrapped setter follows one pattern: it does nothing when there is no Entity,
            // marks dirty only when the value actually changes, and raises PropertyChanged even
            // when the value is unchanged.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two strings by value, so assigning an equal
                    // string built elsewhere still counts as unchanged.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Assigning the same value again does not flag unsaved changes, so
                        // re-binding a loaded record leaves it clean.
                        AddConditionalIsDirty();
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
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }

            }
        }

        /// <summary>
        /// Becomes every tile's SourceId only when AnnexureId is null or whitespace. Changing
        /// either value leaves already built tiles with the old SourceId until
        /// SetLandingPageDetailsCount runs again.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }

            }
        }

        public string LogbookTypeHeader
        {
            get { return Entity != null ? Entity.LogbookTypeHeader : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeHeader, value))
                    {
                        Entity.LogbookTypeHeader = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeHeader);
                }

            }
        }

        /// <summary>
        /// Takes precedence over LogbookTypeId for SourceId whenever it has a non-whitespace
        /// character; for example, AnnexureId "A1" with LogbookTypeId "L1" gives "A1".
        /// </summary>
        public string AnnexureId
        {
            get { return Entity != null ? Entity.AnnexureId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnnexureId, value))
                    {
                        Entity.AnnexureId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnnexureId);
                }

            }
        }

        /// <summary>
        /// Neither this nor ApprovedDate is read by SetLandingPageDetailsCount, so no tile carries
        /// either date.
        /// </summary>
        public DateTime? VerificationDate
        {
            get { return Entity != null ? Entity.VerificationDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Both nullable dates are boxed before comparison, and null against null
                    // counts as equal, so clearing an already empty date does not mark the record
                    // dirty.
                    if (!object.Equals(Entity.VerificationDate, value))
                    {
                        Entity.VerificationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VerificationDate);
                }

            }
        }

        public DateTime? ApprovedDate
        {
            get { return Entity != null ? Entity.ApprovedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedDate, value))
                    {
                        Entity.ApprovedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedDate);
                }

            }
        }

        /// <summary>
        /// Copied into the ApprovalPending tile's ValueData at the next SetLandingPageDetailsCount
        /// call.
        /// </summary>
        public int ApprovalPendingCount
        {
            // Counts read as 0 and flags as false while Entity is null, so tiles bound before data
            // arrives still show a value.
            get { return Entity != null ? Entity.ApprovalPendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed and compared by value; for example, setting 3 over a
                    // stored 3 skips AddConditionalIsDirty but still notifies.
                    if (!object.Equals(Entity.ApprovalPendingCount, value))
                    {
                        Entity.ApprovalPendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalPendingCount);
                }

            }
        }

        /// <summary>
        /// Feeds the tile labelled "Approved" or "Awaiting Sign Off", depending on the
        /// electronic-logbook flag at build time.
        /// </summary>
        public int AwaitingVerificationCount
        {
            get { return Entity != null ? Entity.AwaitingVerificationCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingVerificationCount, value))
                    {
                        Entity.AwaitingVerificationCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingVerificationCount);
                }

            }
        }

        /// <summary>
        /// Feeds the Reopened tile's ValueData; ReopenedDate becomes that tile's MinDate only when
        /// IsElectronicLogbookActivated is true.
        /// </summary>
        public int ReopenedCount
        {
            get { return Entity != null ? Entity.ReopenedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReopenedCount, value))
                    {
                        Entity.ReopenedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenedCount);
                }

            }
        }

        /// <summary>
        /// Separate from IsElectronicLogbookActivated. Only the latter changes tile visibility,
        /// labels and MinDate, so this flag has no effect on the tiles.
        /// </summary>
        public bool IsLogbookActivated
        {
            get { return Entity != null ? Entity.IsLogbookActivated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogbookActivated);
                }

            }
        }

        public DateTime? ApprovalPendingDate
        {
            get { return Entity != null ? Entity.ApprovalPendingDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalPendingDate, value))
                    {
                        Entity.ApprovalPendingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalPendingDate);
                }

            }
        }

        public DateTime? AwaitingVerificationDate
        {
            get { return Entity != null ? Entity.AwaitingVerificationDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingVerificationDate, value))
                    {
                        Entity.AwaitingVerificationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingVerificationDate);
                }

            }
        }

        public DateTime? ReopenedDate
        {
            get { return Entity != null ? Entity.ReopenedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReopenedDate, value))
                    {
                        Entity.ReopenedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenedDate);
                }

            }
        }

        /// <summary>
        /// ActivationMessage and ActivationDescription only pass values between Entity and
        /// bindings; the tile builder does not read them.
        /// </summary>
        public string ActivationMessage
        {
            get { return Entity != null ? Entity.ActivationMessage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivationMessage, value))
                    {
                        Entity.ActivationMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivationMessage);
                }

            }
        }

        public string ActivationDescription
        {
            get { return Entity != null ? Entity.ActivationDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivationDescription, value))
                    {
                        Entity.ActivationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivationDescription);
                }

            }
        }

        /// <summary>
        /// Nullable; SetLandingPageDetailsCount treats null the same as false, so only an explicit
        /// true switches the tiles to electronic-logbook behaviour.
        /// </summary>
        public bool? IsElectronicLogbookActivated
        {
            // Reads null rather than false when Entity is null, and the tile builder then treats
            // the logbook as not activated.
            get { return Entity != null ? Entity.IsElectronicLogbookActivated : null; }
            set
            {
                if (Entity != null)
                {
                    // The comparison tells null from false, so changing null to false marks the
                    // record dirty even though the tiles treat both values the same.
                    if (!object.Equals(Entity.IsElectronicLogbookActivated, value))
                    {
                        Entity.IsElectronicLogbookActivated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsElectronicLogbookActivated);
                }

            }
        }

        /// <summary>
        /// Goes to the Pending tile. When IsElectronicLogbookActivated is true, the count is still
        /// copied, but into a tile whose IsVisible is false.
        /// </summary>
        public int PendingCount
        {
            get { return Entity != null ? Entity.PendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingCount, value))
                    {
                        Entity.PendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingCount);
                }

            }
        }

        /// <summary>
        /// Never copied to a tile: the Pending tile gets no MinDate at all, unlike the
        /// ApprovalPending, AwaitingVerification and Reopened tiles.
        /// </summary>
        public DateTime? PendingDate
        {
            get { return Entity != null ? Entity.PendingDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingDate, value))
                    {
                        Entity.PendingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingDate);
                }

            }
        }

        /// <summary>
        /// Becomes the Event tile's ValueData; that tile is always visible and has no MinDate set.
        /// </summary>
        public int TotalEventCount
        {
            get { return Entity != null ? Entity.TotalEventCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalEventCount, value))
                    {
                        Entity.TotalEventCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalEventCount);
                }

            }
        }

        /// <summary>
        /// MinimumSignOffDate, IsAttachmentRequired and AttachmentOutstandingCount are not used in
        /// building the tiles; they only carry values between Entity and bindings.
        /// </summary>
        public DateTime? MinimumSignOffDate
        {
            get { return Entity != null ? Entity.MinimumSignOffDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimumSignOffDate, value))
                    {
                        Entity.MinimumSignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumSignOffDate);
                }

            }
        }

        public bool IsAttachmentRequired
        {
            get { return Entity != null ? Entity.IsAttachmentRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAttachmentRequired, value))
                    {
                        Entity.IsAttachmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAttachmentRequired);
                }

            }
        }

        public int AttachmentOutstandingCount
        {
            get { return Entity != null ? Entity.AttachmentOutstandingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentOutstandingCount, value))
                    {
                        Entity.AttachmentOutstandingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentOutstandingCount);
                }

            }
        }

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private bool _isHeaderSelected;
        #region private members Declarations

        /// <summary>
        /// Backing fields for the tile properties. They stay null until SetLandingPageDetailsCount
        /// first runs, which is why SetArrowFlagsFalse checks each tile before using it.
        /// </summary>
        private EnvironmentLandingPageDetails _approvalPending;
        private EnvironmentLandingPageDetails _awaitingVerification;
        private EnvironmentLandingPageDetails _approvalVerification;
        private EnvironmentLandingPageDetails _reopened;
        private EnvironmentLandingPageDetails _event;
        private EnvironmentLandingPageDetails _pending;
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The wrapper always starts with a fresh empty EnvironmentLogbookStatisticResponse, so
        /// every getter falls back only if a later assignment clears Entity.
        /// </summary>
        public EnvironmentLogbookStatisticResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new EnvironmentLogbookStatisticResponse(), context, true, isStartMarkingDirty, true)
        {
            // Called only from this constructor, after the base constructor has been handed the
            // new empty response.
            OnInitialised();
        }

        #region Action Command Handlers for Environment Header

        /// <summary>
        /// Method handed to every tile as EnvCommandData; it routes a tile click to
        /// ActionCommandMethod as it is at the moment of the click, so the callback may be set or
        /// replaced after the tiles are built.
        /// </summary>
        public void ActionMethod(EnvironmentLandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }               
        }

        #endregion

        /// <summary>
        /// Rebuilds all five tiles from the current counts and dates; call it again after the
        /// statistics change, because the tiles copy the values and do not follow later edits.
        /// </summary>
        public void SetLandingPageDetailsCount()
        {
            // SourceId prefers AnnexureId and falls back to LogbookTypeId when AnnexureId is null,
            // empty or whitespace, for example AnnexureId "  " with LogbookTypeId "L1" gives "L1".
            // The same rule is repeated for every tile.
            Event = new EnvironmentLandingPageDetails() { ValueData = TotalEventCount, IsVisible = true, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.E_EnvironmentalEvent, Description = "Event", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId  };
            // The Pending tile is hidden only when the electronic logbook is explicitly activated
            // (true); both null and false show it.
            Pending = new EnvironmentLandingPageDetails() { ValueData = PendingCount, IsVisible = IsElectronicLogbookActivated == null || IsElectronicLogbookActivated == false, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.E_VerificationPending, Description = "Pending", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
            // MinDate is passed on only for an activated electronic logbook; otherwise it is null
            // even when ApprovalPendingDate is set.
            ApprovalPending = new EnvironmentLandingPageDetails() { ValueData = ApprovalPendingCount, IsVisible = true, MinDate = IsElectronicLogbookActivated == true ? ApprovalPendingDate : null, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.E_ApprovalPending, Description = "Approval Pending", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId};
            // The same tile is labelled "Awaiting Sign Off" for an activated electronic logbook
            // and "Approved" otherwise, while Type stays E_ApprovedVerification in both cases.
            AwaitingVerification = new EnvironmentLandingPageDetails() { ValueData = AwaitingVerificationCount, IsVisible = true, MinDate = IsElectronicLogbookActivated == true ? AwaitingVerificationDate : null, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.E_ApprovedVerification, Description = IsElectronicLogbookActivated == true ? "Awaiting Sign Off" : "Approved", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId};
            // Reopened is assigned last, and each tile setter raises PropertyChanged. A rebuild
            // therefore sends five notifications in the order Event, Pending, ApprovalPending,
            // AwaitingVerification, Reopened.
            Reopened = new EnvironmentLandingPageDetails() { ValueData = ReopenedCount, IsVisible = true, MinDate = IsElectronicLogbookActivated == true ? ReopenedDate : null, EnvCommandData = ActionMethod, Type = EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.E_ReOpened, Description = "Reopened", SourceId = !string.IsNullOrWhiteSpace(AnnexureId) ? AnnexureId : LogbookTypeId };
        }

        /// <summary>
        /// Clears the arrow marker on every tile; tiles not yet built by SetLandingPageDetailsCount
        /// are skipped rather than throwing.
        /// </summary>
        public void SetArrowFlagsFalse()
        {
            // Works on the current tile objects only. A later SetLandingPageDetailsCount replaces
            // them with new objects, so flags changed on the old ones are not carried over.
            if (ApprovalPending != null)
            {
                ApprovalPending.ArrowFlag = false;
            }
            if (AwaitingVerification != null)
            {
                AwaitingVerification.ArrowFlag = false;
            }
            if (Reopened != null)
            {
                Reopened.ArrowFlag = false;
            }
            if (Event != null)
            {
                Event.ArrowFlag = false;
            }
            if (Pending != null)
            {
                Pending.ArrowFlag = false;
            }
        }

        #endregion

        /// <summary>
        /// Tile setters store the object and always raise PropertyChanged, with no equality check
        /// and no AddConditionalIsDirty, so replacing a tile never marks the record dirty.
        /// </summary>
        public EnvironmentLandingPageDetails ApprovalPending
        {
            get { return _approvalPending; }
            set
            {
                _approvalPending = value;
                RaisePropertyChanged(() => ApprovalPending);
            }
        }

        public EnvironmentLandingPageDetails Reopened
        {
            get { return _reopened; }
            set
            {
                _reopened = value;
                RaisePropertyChanged(() => Reopened);
            }
        }

        public EnvironmentLandingPageDetails Event
        {
            get { return _event; }
            set
            {
                _event = value;
                RaisePropertyChanged(() => Event);
            }
        }

        public EnvironmentLandingPageDetails Pending
        {
            get { return _pending; }
            set
            {
                _pending = value;
                RaisePropertyChanged(() => Pending);
            }
        }

        /// <summary>
        /// A tile assigned here directly, rather than through SetLandingPageDetailsCount, routes
        /// clicks through ActionMethod only if its EnvCommandData was set to that method.
        /// </summary>
        public EnvironmentLandingPageDetails AwaitingVerification
        {
            get { return _awaitingVerification; }
            set
            {
                _awaitingVerification = value;
                RaisePropertyChanged(() => AwaitingVerification);
            }
        }
    }
}
