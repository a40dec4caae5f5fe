/*
 * Wraps a CrewServiceRecord entity so a view can bind to it and edit it. Entity-backed properties
 * read through a null-safe getter and write back only when an entity is attached, marking the
 * wrapper dirty only on a real change but raising PropertyChanged on every such set. A second
 * group of properties lives in private fields rather than on the entity. These fields are filled
 * by OnInitialised right after construction from the entity's values: the record type, day-aligned
 * contract dates, duration and inclusive day count, and a future-onshore flag.
 * SetPreferredOnboardDetails can be called later to move the start of a non-availability record to
 * its preferred on-board date.
 */
using System;
using System.Linq;

using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Sdcontracts;

using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.ShipSure.DAL.DataAccess;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>Wrapper for CrewServiceRecord</summary>
    public partial class CrewServiceRecordViewModel : BaseEntityWrapper<CrewServiceRecord>
    {
        /// <summary>Gets or sets the service id</summary>
        public string ServiceId
        {
            // With no entity attached the getter returns null instead of throwing, so bindings can
            // be evaluated before or without an entity.
            get { return Entity?.ServiceId; }
            set
            {
                // With no entity attached the assignment is dropped silently and no
                // PropertyChanged is raised, so the view keeps showing null.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // value, so assigning identical text never marks the record dirty.
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, as long as an
                    // entity exists; listeners must tolerate repeated notifications with the same
                    // value.
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>Gets or sets the vessel id</summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>Gets or sets the vessel name</summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>Gets or sets the vessel flag</summary>
        public string VesselFlag
        {
            get { return Entity?.VesselFlag; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        /// <summary>Gets or sets the contract start date</summary>
        public DateTime? ContractStartDate
        {
            // Nullable dates come back as null both when the entity has no date and when no entity
            // is attached, so callers cannot tell the two apart from this value.
            get { return Entity?.ContractStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is on the full DateTime including time of day, so the same day
                    // with a different time counts as a change and marks the record dirty.
                    if (!Equals(Entity.ContractStartDate, value))
                    {
                        Entity.ContractStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractStartDate);
                }
            }
        }

        /// <summary>Gets or sets the contract end date</summary>
        public DateTime? ContractEndDate
        {
            get { return Entity?.ContractEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractEndDate, value))
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractEndDate);
                }
            }
        }

        /// <summary>Gets or sets the contract length</summary>
        public Int32? ContractLength
        {
            // The number itself carries no unit; it is read together with ContractLengthUnit.
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>Gets or sets the contract length unit</summary>
        public string ContractLengthUnit
        {
            // Holds an enum key string rather than an enum value. OnInitialised fills in the
            // Months key when this is blank and later looks the string up among ContractLengthUnit
            // values.
            get { return Entity?.ContractLengthUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        /// <summary>Gets or sets the crew status id</summary>
        public string CrewStatusId
        {
            // The id and the text in CrewStatus are stored independently; setting one does not
            // update the other, so callers must keep the pair consistent.
            get { return Entity?.CrewStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatusId, value))
                    {
                        Entity.CrewStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatusId);
                }
            }
        }

        /// <summary>Gets or sets the crew status</summary>
        public string CrewStatus
        {
            get { return Entity?.CrewStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        /// <summary>Gets or sets the rank id</summary>
        public string RankId
        {
            // RankId and Rank are separate fields on the entity; neither setter touches the other.
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>Gets or sets the rank</summary>
        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>Gets or sets the planning status id</summary>
        public string PlanningStatusId
        {
            // As with rank and crew status, the id and its display text are set separately and can
            // drift apart if only one is assigned.
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        /// <summary>Gets or sets the planning status</summary>
        public string PlanningStatus
        {
            get { return Entity?.PlanningStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatus, value))
                    {
                        Entity.PlanningStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatus);
                }
            }
        }

        /// <summary>Gets or sets the active status id</summary>
        public int? SetActiveStatusId
        {
            // OnInitialised compares this value with the integer form of the Future active-status
            // key; a null here never matches, so the record is not flagged as future onshore.
            get { return Entity?.SetActiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetActiveStatusId, value))
                    {
                        Entity.SetActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetActiveStatusId);
                }
            }
        }

        /// <summary>Gets or sets whether the record overlaps another</summary>
        public Boolean IsOverlap
        {
            // The entity property is lifted to bool? by the null-conditional access, so ?? false
            // makes a missing entity read as false.
            get { return Entity?.IsOverlap ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOverlap, value))
                    {
                        Entity.IsOverlap = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOverlap);
                }
            }
        }

        /// <summary>Gets or sets the event id</summary>
        public String EventId
        {
            // A non-blank EventId makes OnInitialised classify the record as an "Event"; blank or
            // whitespace classifies it as "Service".
            get { return Entity?.EventId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventId);
                }
            }
        }

        /// <summary>Gets or sets the event short code</summary>
        public String EventShortCode
        {
            get { return Entity?.EventShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventShortCode, value))
                    {
                        Entity.EventShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventShortCode);
                }
            }
        }

        /// <summary>Gets or sets the event description</summary>
        public String EventDescription
        {
            get { return Entity?.EventDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDescription);
                }
            }
        }

        /// <summary>Gets or sets whether this is an availability record</summary>
        public Boolean IsAvailabilityRecord
        {
            // Checked by OnInitialised and SetPreferredOnboardDetails. When true, the start date
            // is taken from AvailableFromDate, and SetPreferredOnboardDetails does nothing.
            get { return Entity?.IsAvailabilityRecord ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAvailabilityRecord, value))
                    {
                        Entity.IsAvailabilityRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAvailabilityRecord);
                }
            }
        }

        /// <summary>Gets or sets whether the crew member is available</summary>
        public Boolean IsCrewAvailable
        {
            // Like the other flags, this reads false when no entity is attached, the same as an
            // explicit false.
            get { return Entity?.IsCrewAvailable ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewAvailable, value))
                    {
                        Entity.IsCrewAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewAvailable);
                }
            }
        }

        /// <summary>Gets or sets the available from date</summary>
        public DateTime? AvailableFromDate
        {
            // For availability records OnInitialised copies this into ContractStartDate, replacing
            // any start date already on the entity.
            get { return Entity?.AvailableFromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailableFromDate, value))
                    {
                        Entity.AvailableFromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableFromDate);
                }
            }
        }

        /// <summary>Gets or sets the preferred on board date</summary>
        public DateTime? PreferredOnBoardDate
        {
            // Used only by SetPreferredOnboardDetails, which turns this date, without its time
            // part, into the record's start.
            get { return Entity?.PreferredOnBoardDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreferredOnBoardDate, value))
                    {
                        Entity.PreferredOnBoardDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreferredOnBoardDate);
                }
            }
        }

        /// <summary>Gets or sets the background color</summary>
        public String BackgroundColor
        {
            // Colour strings are passed through unchanged; no format is checked here, so whatever
            // the entity holds reaches the view as is.
            get { return Entity?.BackgroundColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BackgroundColor, value))
                    {
                        Entity.BackgroundColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BackgroundColor);
                }
            }
        }

        /// <summary>Gets or sets the foreground color</summary>
        public String ForegroundColor
        {
            get { return Entity?.ForegroundColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForegroundColor, value))
                    {
                        Entity.ForegroundColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForegroundColor);
                }
            }
        }

        /// <summary>Gets or sets the border color</summary>
        public String BorderColor
        {
            get { return Entity?.BorderColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BorderColor, value))
                    {
                        Entity.BorderColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BorderColor);
                }
            }
        }

        /// <summary>Gets or sets the crew id</summary>
        public String CrewId
        {
            // Identifies the crew member; like every entity-backed setter, assigning it with no
            // entity attached has no effect.
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>Gets or sets the restrict type</summary>
        public Int32? RestrictType
        {
            // Nullable int comparison via Equals: null to null is unchanged, and null to 0 counts
            // as a change and marks the record dirty.
            get { return Entity?.RestrictType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RestrictType, value))
                    {
                        Entity.RestrictType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestrictType);
                }
            }
        }
        /// <summary>
        /// These fields hold view state that is not written to the entity. Their setters raise
        /// PropertyChanged but never call AddConditionalIsDirty, so changing them never marks the
        /// record dirty.
        /// </summary>
        TimeSpan? _contractDuration;
        int _contractLengthInDays;
        string _recordType;
        string _overdueType;
        DateTime? _visibleStartDate;
        Boolean _isPreferredOnBoard;
        Boolean _isTravelRecord;
        Boolean _isFDSRecord;
        string _travelType;
        string _linkTo;
        string _linkToDescription;
        Boolean _isFutureOnshoreRecord;
        Boolean _isTrainingEventRecord;
        Boolean _isCalenderEventRecord;
        Boolean _isCadetProgramDetailsEventRecord;
        CadetProgramDetailsForTimelineResponse _cadetProgramDetails;
        string _calenderEventContactName;
        DateTime _calenderEventStart;
        DateTime _calenderEventEnd;
        string _calenderEventDescription;
        string _calenderEventTitle;

        /// <summary>
        /// OnInitialised and SetPreferredOnboardDetails set this only to "Event" or "Service".
        /// </summary>
        public string Recordtype
        {
            get
            {
                return _recordType;
            }
            set
            {
                // No equality check, so every assignment raises PropertyChanged even when the text
                // is the same.
                _recordType = value;
                RaisePropertyChanged(() => Recordtype);
            }
        }

        /// <summary>
        /// Set to the start date for availability and preferred-on-board records; otherwise it
        /// stays null.
        /// </summary>
        public DateTime? VisibleStartDate
        {
            get
            {
                return _visibleStartDate;
            }
            set
            {
                _visibleStartDate = value;
                RaisePropertyChanged(() => VisibleStartDate);
            }
        }

        /// <summary>
        /// End minus start after both are aligned to day boundaries. For example, a start of day 1
        /// and an end of day 3 give 2 days 23:59:59.
        /// </summary>
        public TimeSpan? ContractDuration
        {
            get
            {
                return _contractDuration;
            }
            set
            {
                _contractDuration = value;
                RaisePropertyChanged(() => ContractDuration);
            }
        }

        /// <summary>
        /// The inclusive day count derived from ContractDuration; it stays 0 when either date is
        /// missing.
        /// </summary>
        public int ContractLengthInDays
        {
            get
            {
                return _contractLengthInDays;
            }
            set
            {
                _contractLengthInDays = value;
                RaisePropertyChanged(() => ContractLengthInDays);
            }
        }

        /// <summary>
        /// True only when the start date is after today and the active status is Future. No code
        /// shown resets it to false.
        /// </summary>
        public Boolean IsFutureOnshoreRecord
        {
            get
            {
                return _isFutureOnshoreRecord;
            }
            set
            {
                _isFutureOnshoreRecord = value;
                RaisePropertyChanged(() => IsFutureOnshoreRecord);
            }
        }

        /// <summary>
        /// Set by SetPreferredOnboardDetails once a preferred on-board date has been applied.
        /// </summary>
        public Boolean IsPreferredOnBoard
        {
            get
            {
                return _isPreferredOnBoard;
            }
            set
            {
                _isPreferredOnBoard = value;
                RaisePropertyChanged(() => IsPreferredOnBoard);
            }
        }

        /// <summary>Initializes a new instance of CrewServiceRecordViewModel class</summary>
        public CrewServiceRecordViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CrewServiceRecord(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged:true)
        {
            // The base is given a freshly created entity marked as new. The derived values are
            // computed here once, from whatever that entity holds, and are not recomputed when
            // entity-backed properties change later.
            OnInitialised();
        }

        /// <summary>
        /// Order matters. The unit default is set first because the availability branch looks it
        /// up. The record type is decided before the dates are aligned. Duration and length need
        /// both aligned dates, and the future check needs the aligned start date.
        /// </summary>
        void OnInitialised()
        {
            // The default is assigned through the public setter, so it goes through the same
            // dirty-marking path as a user edit.
            if (string.IsNullOrWhiteSpace(ContractLengthUnit))
            {
                ContractLengthUnit = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Months);
            }

            if (this.IsAvailabilityRecord)
            {
                // First throws InvalidOperationException if the stored unit string matches no
                // ContractLengthUnit key, so the availability branch needs a recognised unit.
                var unit = EnumsHelper.GetValues<ContractLengthUnit>().First(x => EnumsHelper.GetKeyValue(x).Equals(ContractLengthUnit));
                var unitvalue = (int)unit;

                // A missing AvailableFromDate leaves the existing start date unchanged.
                if (AvailableFromDate != null) ContractStartDate = AvailableFromDate.Value;
                // The literal "Dummy" makes the EventId check below also treat availability
                // records as events.
                EventId = "Dummy";
                Recordtype = "Event";
                if (ContractStartDate.HasValue)
                    this.VisibleStartDate = ContractStartDate.Value;
            }

            // IsNullOrWhiteSpace means an id made only of spaces still yields "Service".
            if (!string.IsNullOrWhiteSpace(this.EventId))
            {
                Recordtype = "Event";
            }
            else
            {
                Recordtype = "Service";
            }

            ///Remove time section
            if (ContractStartDate.HasValue)
                ContractStartDate = ContractStartDate.Value.Date;
            // The end is pushed to the last second of its own day. For example, day 3 at 10:00
            // becomes day 3 at 23:59:59, so a record runs through its whole final day.
            if (ContractEndDate.HasValue)
                ContractEndDate = ContractEndDate.Value.Date.AddHours(24).AddSeconds(-1);

            // Both dates are needed; if either is missing, ContractDuration and
            // ContractLengthInDays keep their default values.
            if (ContractEndDate.HasValue && ContractStartDate.HasValue)
            {
                ContractDuration = ContractEndDate - ContractStartDate;
                if (ContractDuration.HasValue)
                {
                    // TimeSpan.Days drops the partial day, so the +1 counts inclusively. Day 1 to
                    // day 3 gives 2 + 1 = 3, and a single day gives 0 + 1 = 1. An end two days
                    // before the start gives -1 day 00:00:01, so Days = -1 and the length is 0.
                    ContractLengthInDays = ContractDuration.Value.Days + 1;
                }
            }

            // DateTime.Today is the local date, so the comparison is a strictly later calendar
            // day. A record starting today is not flagged as future.
            if (ContractStartDate != null && ContractStartDate.Value.Date > DateTime.Today
                    && this.SetActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Future)))
            {
                IsFutureOnshoreRecord = true;
            }
        }

        /// <summary>Applies the preferred on board date as the start of the record</summary>
        public void SetPreferredOnboardDetails()
        {
            // Only non-availability records with a preferred date take part; otherwise the record
            // is left exactly as it is.
            if (this.PreferredOnBoardDate != null && !this.IsAvailabilityRecord)
            {
                // The flag is forced on here, so the block below always runs once this point is
                // reached.
                if (IsPreferredOnBoard == false)
                {
                    IsPreferredOnBoard = true;
                }
                if (IsPreferredOnBoard == true)
                {
                    // The time is dropped from the new start. ContractEndDate, ContractDuration
                    // and ContractLengthInDays are not recomputed here, so they keep the values
                    // set by OnInitialised.
                    ContractStartDate = PreferredOnBoardDate.Value.Date;
                    Recordtype = "Event";
                    if (ContractStartDate.HasValue)
                        VisibleStartDate = ContractStartDate.Value.Date;
                }
            }
        }

    }
}
