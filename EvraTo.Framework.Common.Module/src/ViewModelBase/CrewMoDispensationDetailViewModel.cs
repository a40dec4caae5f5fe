/*
 * Wraps a crew dispensation or waiver record as bindable properties and adds three display values
 * computed from it. Entity-backed properties read through to the CrewMoDispensationDetail and
 * return a type default while no entity is wrapped. Each setter writes only when an entity exists
 * and calls AddConditionalIsDirty only on a real change. Both constructors call OnInitialised
 * after base construction. OnInitialised derives an expiry level, a "Surname, ForeName" name and
 * the approval duration. These three values are computed only then and are not recomputed when the
 * source properties change later.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMoDispensationDetailViewModel : BaseEntityWrapper<CrewMoDispensationDetail>
    {
        /// <summary>
        /// Null means either no entity or no identifier, and callers cannot distinguish the two
        /// from this getter.
        /// </summary>
        public string DispensationId {
            get
            {
                return (Entity == null) ? null : Entity.DispensationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DispensationId,value))
                    {
                        Entity.DispensationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DispensationId);
                }
            }
        }
        /// <summary>
        /// Kept as text and compared ordinally and case-sensitively when written.
        /// </summary>
        public string CrewId {
            get
            {
                return (Entity == null) ? null : Entity.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId,value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string DocumentName {
            get
            {
                return (Entity == null) ? null : Entity.DocumentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentName,value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }
        /// <summary>
        /// Returns null both when no entity is wrapped and when the entity has no expiry date.
        /// </summary>
        public  DateTime? ExpiryDate {
            get
            {
                return (Entity == null) ? default( DateTime?) : Entity.ExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    // A null nullable boxes to null, so null over null is unchanged. Two dates
                    // with equal Ticks compare equal even if their Kind differs.
                    if (!object.Equals(Entity.ExpiryDate,value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }
        public string VesselName {
            get
            {
                return (Entity == null) ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName,value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Same nullable-date rules as ExpiryDate; setting it has no effect on any derived value.
        /// </summary>
        public  DateTime? SignOnDate {
            get
            {
                return (Entity == null) ? default( DateTime?) : Entity.SignOnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate,value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }
        public string StatusDescription {
            get
            {
                return (Entity == null) ? null : Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription,value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public string ForeName {
            get
            {
                return (Entity == null) ? null : Entity.ForeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForeName,value))
                    {
                        Entity.ForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForeName);
                }
            }
        }
        /// <summary>
        /// Read by OnInitialised to build CrewFullName, but writing it afterwards leaves
        /// CrewFullName as it was.
        /// </summary>
        public string Surname {
            get
            {
                return (Entity == null) ? null : Entity.Surname;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Surname,value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }
        public string RankDescription {
            get
            {
                return (Entity == null) ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription,value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// Tri-state: true, false or null, with null also returned when no entity is wrapped.
        /// OnInitialised maps each state to a distinct expiry level.
        /// </summary>
        public  bool? IsExpired {
            get
            {
                return (Entity == null) ? default( bool?) : Entity.IsExpired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExpired,value))
                    {
                        Entity.IsExpired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExpired);
                }
            }
        }
        public string RequestedBy {
            get
            {
                return (Entity == null) ? null : Entity.RequestedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy,value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }
        public  DateTime? RequestedOn {
            get
            {
                return (Entity == null) ? default( DateTime?) : Entity.RequestedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedOn,value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }
        public string ApprovedBy {
            get
            {
                return (Entity == null) ? null : Entity.ApprovedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedBy,value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }
        public  DateTime? ApprovedDate {
            get
            {
                // One of the two inputs to TimeSpentForApproval. Changing it after construction
                // does not update that duration.
                return (Entity == null) ? default( DateTime?) : Entity.ApprovedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedDate,value))
                    {
                        Entity.ApprovedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedDate);
                }
            }
        }
        public bool IsCrewLock {
            get
            {
                // A missing entity reads as false, so an unwrapped view model never reports the
                // crew as locked.
                return (Entity == null) ? false : Entity.IsCrewLock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewLock,value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewLock);
                }
            }
        }
        public string WaiverNotes {
            get
            {
                return (Entity == null) ? null : Entity.WaiverNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverNotes,value))
                    {
                        Entity.WaiverNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverNotes);
                }
            }
        }
        public string WaiverProcess {
            get
            {
                return (Entity == null) ? null : Entity.WaiverProcess;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverProcess,value))
                    {
                        Entity.WaiverProcess = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverProcess);
                }
            }
        }
        public string WaiverType {
            get
            {
                return (Entity == null) ? null : Entity.WaiverType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverType,value))
                    {
                        Entity.WaiverType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverType);
                }
            }
        }
        public  int? NoOfAttachments {
            get
            {
                // Null when no entity is wrapped, which is distinct from an entity that reports 0
                // attachments.
                return (Entity == null) ? default( int?) : Entity.NoOfAttachments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfAttachments,value))
                    {
                        Entity.NoOfAttachments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachments);
                }
            }
        }
        public  DateTime? WaiverCreatedOn {
            get
            {
                // Subtracted from ApprovedDate in OnInitialised; both must be present or no
                // duration is computed.
                return (Entity == null) ? default( DateTime?) : Entity.WaiverCreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverCreatedOn,value))
                    {
                        Entity.WaiverCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverCreatedOn);
                }
            }
        }
        public bool IsServiceInactive {
            get
            {
                return (Entity == null) ? false : Entity.IsServiceInactive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsServiceInactive,value))
                    {
                        Entity.IsServiceInactive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsServiceInactive);
                }
            }
        }
        /// <summary>
        /// Holds 1, 2 or 3 as assigned by SetMoDispensationExpiryDateLevel; it is not part of the
        /// entity.
        /// </summary>
        private int _moDispensationExpiryDateLevel;
        /// <summary>
        /// Display-only value built at initialisation; it is never written back to the entity.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Stays null unless both ApprovedDate and WaiverCreatedOn had values when OnInitialised
        /// ran.
        /// </summary>
        private TimeSpan? _timeSpentForApproval;

        /// <summary>
        /// Starts from a fresh entity and passes true as the third base argument, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public CrewMoDispensationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new CrewMoDispensationDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the derived values are computed from the new
            // entity's initial property values.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Sets the level first; it depends only on IsExpired.
            SetMoDispensationExpiryDateLevel();

            // Whitespace-only or null Surname gives an empty name. Surname "S" with ForeName "F"
            // gives "S, F", and a null ForeName gives "S, ".
            CrewFullName = string.IsNullOrWhiteSpace(Surname) ? string.Empty : Surname + ", " + ForeName;

            // Both dates are needed; if either is missing, the duration keeps its previous value,
            // which is null at construction.
            if (ApprovedDate.HasValue && WaiverCreatedOn.HasValue)
            {
                // Subtracting creation from approval gives the elapsed span, e.g. created at 09:00
                // and approved the next day at 12:30 gives 1 day 3 hours 30 minutes.
                TimeSpentForApproval = ApprovedDate.Value - WaiverCreatedOn.Value;
            }
        }

        /// <summary>
        /// Recomputed on every read from TimeSpentForApproval; no notification names this property,
        /// so bindings to it are not refreshed by setting TimeSpentForApproval.
        /// </summary>
        public string TimeSpentForApprovalFormatted
        {
            get
            {
                if (TimeSpentForApproval.HasValue)
                {
                    // Days, Hours and Minutes are component values, not totals, so a 27-hour span
                    // yields 1 day and 3 hours.
                    var days = TimeSpentForApproval.Value.Days;
                    var hours = TimeSpentForApproval.Value.Hours;
                    var minutes = TimeSpentForApproval.Value.Minutes;

                    // Hours and minutes are zero-padded to two digits and seconds are dropped, so
                    // 1 day 3 h 5 min 40 s becomes "1D 03H 05M".
                    return string.Format("{0}D {1:00}H {2:00}M", days, hours, minutes);
                }

                // Null rather than an empty string when no duration was computed.
                return null;
            }
        }

        /// <summary>
        /// Translates the nullable IsExpired into an integer level that bindings can switch on.
        /// </summary>
        private void SetMoDispensationExpiryDateLevel()
        {
            // Expired (true) maps to level 1.
            if (IsExpired.HasValue && IsExpired.Value)
            {
                MoDispensationExpiryDateLevel = 1;
            }
            else if (IsExpired.HasValue && !IsExpired.Value)
            {
                // Explicitly not expired (false) maps to level 2.
                MoDispensationExpiryDateLevel = 2;
            }
            else
            {
                // An unknown state (null), including a missing entity, maps to level 3.
                MoDispensationExpiryDateLevel = 3;
            }
        }


        public int MoDispensationExpiryDateLevel
        {
            get { return _moDispensationExpiryDateLevel; }
            set
            {
                // Stored and announced on every write, with no equality check and no dirty
                // marking, since the value lives only in this wrapper.
                _moDispensationExpiryDateLevel = value;
                RaisePropertyChanged(() => MoDispensationExpiryDateLevel);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                // Like the level, it always raises a notification and never affects the dirty
                // state.
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public TimeSpan? TimeSpentForApproval
        {
            get { return _timeSpentForApproval; }
            set
            {
                // Setting this also changes what TimeSpentForApprovalFormatted returns.
                _timeSpentForApproval = value;
                RaisePropertyChanged(() => TimeSpentForApproval);
            }
        }

        /// <summary>
        /// Wraps an existing entity; the initial derived values reflect that entity's IsExpired,
        /// names and dates at construction time.
        /// </summary>
        public CrewMoDispensationDetailViewModel(CrewMoDispensationDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must follow base construction so that the entity-backed getters read the supplied
            // entity rather than returning defaults.
            OnInitialised();
        }
    }
}
