/*
 * Wraps a CrewLineupDetail entity so a view can edit it. Each entity-backed property reads from
 * and writes through to Entity, calls AddConditionalIsDirty when the value actually changes, and
 * raises a change notification. The constructor hands a new, empty CrewLineupDetail to the base
 * class and then runs OnInitialised. OnInitialised creates empty onsigner and offsigner lists,
 * registers the arrival/departure ordering rules, and copies the dates into the separate time
 * properties while _isInitialLoad is set. After that, a real change to either date clears
 * PositionId and sets IsCrewDateChanges. Cleanup empties and drops both lists before handing off
 * to the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View Model for Crew BA Lineup Edit
    /// </summary>
    public partial class CrewLineupDetailViewModel : BaseEntityWrapper<CrewLineupDetail>
    {
        /// <summary>
        /// True only while OnInitialised runs. The date-change handlers read it so that a date set
        /// during setup is not treated as a crew date change.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Set from ArrivalDate at construction when that date has a value. The ArrivalDate setter
        /// does not touch it afterwards, so the two can drift apart.
        /// </summary>
        private DateTime? _arrivalTime;
        private DateTime? _departureTime;

        /// <summary>
        /// Created empty in OnInitialised, then cleared and set to null in Cleanup.
        /// </summary>
        private List<CrewListDetailViewModel> _onsignerList;
        private List<CrewListDetailViewModel> _offsignerList;
        /// <summary>
        /// Becomes true when ArrivalDate or DepartureDate changes after initial load. The date
        /// handlers only ever set it to true, never back to false.
        /// </summary>
        private bool _isCrewDateChanges;
        private List<MemoDetail> _lineupMemoDetails;

        /// <summary>
        /// Each entity-backed property below follows the same pattern. The getter returns null, or
        /// false for a plain bool, when there is no entity. The setter does nothing at all without
        /// an entity. When the value differs, it writes the new value and calls
        /// AddConditionalIsDirty. It raises the change notification in either case.
        /// </summary>
        public string LineupId
        {
            get => Entity != null ? Entity.LineupId : null;

            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares the boxed values, so two nulls count as
                    // equal and assigning the same text again skips the dirty call.
                    if (!Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment made while an entity exists.
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string VesselGenType
        {
            get => Entity != null ? Entity.VesselGenType : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselGenType, value))
                    {
                        Entity.VesselGenType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselGenType);
                }
            }
        }

        public string LineupName
        {
            get => Entity != null ? Entity.LineupName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;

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
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;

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
        public string PortId
        {
            get => Entity != null ? Entity.PortId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string PortName
        {
            get => Entity != null ? Entity.PortName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string AgentId
        {
            get => Entity != null ? Entity.AgentId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentId, value))
                    {
                        Entity.AgentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentId);
                }
            }
        }
        public string AgentName
        {
            get => Entity != null ? Entity.AgentName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgentName, value))
                    {
                        Entity.AgentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentName);
                }
            }
        }
        public string LineupNotes
        {
            get => Entity != null ? Entity.LineupNotes : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupNotes, value))
                    {
                        Entity.LineupNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupNotes);
                }
            }
        }
        /// <summary>
        /// Both date handlers set this to null whenever ArrivalDate or DepartureDate actually
        /// changes.
        /// </summary>
        public string PositionId
        {
            get => Entity != null ? Entity.PositionId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PositionId, value))
                    {
                        Entity.PositionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PositionId);
                }
            }
        }
        public DateTime? ArrivalDate
        {
            get => Entity?.ArrivalDate;

            set
            {
                if (Entity != null)
                {
                    // For DateTime? the boxed comparison matches on ticks, so assigning the same
                    // moment again neither clears PositionId nor flags a crew date change.
                    if (!Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new date and after the dirty
                        // call. Because the handler assigns PositionId, PositionId's notification
                        // fires before ArrivalDate's own.
                        OnArrivalDateChanged();
                    }
                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }
        public DateTime? DepartureDate
        {
            get => Entity?.DepartureDate;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                        // Same handling as for ArrivalDate: PositionId is cleared and, outside
                        // initial load, IsCrewDateChanges is set.
                        OnDepartureDateChanged();
                    }
                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }
        public string ItineraryComment
        {
            get => Entity != null ? Entity.ItineraryComment : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItineraryComment, value))
                    {
                        Entity.ItineraryComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItineraryComment);
                }
            }
        }
        public string VoyageNumber
        {
            get => Entity != null ? Entity.VoyageNumber : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyageNumber);
                }
            }
        }
        public bool LineupActive
        {
            // Falls back to false rather than null because the property is a plain bool.
            get => Entity != null ? Entity.LineupActive : false;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupActive, value))
                    {
                        Entity.LineupActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupActive);
                }
            }
        }
        public int? NoOfAttachment
        {
            get => Entity?.NoOfAttachment;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfAttachment, value))
                    {
                        Entity.NoOfAttachment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachment);
                }
            }
        }
        public string PortCountryCode
        {
            get => Entity != null ? Entity.PortCountryCode : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortCountryCode, value))
                    {
                        Entity.PortCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCountryCode);
                }
            }
        }
        public string OwnerId
        {
            get => Entity != null ? Entity.OwnerId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OwnerId, value))
                    {
                        Entity.OwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OwnerId);
                }
            }
        }
        public string OwnerName
        {
            get => Entity != null ? Entity.OwnerName : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OwnerName, value))
                    {
                        Entity.OwnerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OwnerName);
                }
            }
        }

        public int? LineupMemoCount
        {
            get => Entity?.LineupMemoCount;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupMemoCount, value))
                    {
                        Entity.LineupMemoCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupMemoCount);
                }
            }
        }

        public string LastLineupMemoNote
        {
            get => Entity != null ? Entity.LastLineupMemoNote : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastLineupMemoNote, value))
                    {
                        Entity.LastLineupMemoNote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastLineupMemoNote);
                }
            }
        }
        public string LastLineupMemoUpdatedBy
        {
            get => Entity != null ? Entity.LastLineupMemoUpdatedBy : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastLineupMemoUpdatedBy, value))
                    {
                        Entity.LastLineupMemoUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastLineupMemoUpdatedBy);
                }
            }
        }

        public DateTime? LastLineupMemoUpdatedOn
        {
            get => Entity?.LastLineupMemoUpdatedOn;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastLineupMemoUpdatedOn, value))
                    {
                        Entity.LastLineupMemoUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastLineupMemoUpdatedOn);
                }
            }
        }
        public string AirportId
        {
            get => Entity != null ? Entity.AirportId : null;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirportId, value))
                    {
                        Entity.AirportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportId);
                }
            }
        }
        public bool LineupCancelled
        {
            // Like LineupActive, this yields false when there is no entity.
            get => Entity != null ? Entity.LineupCancelled : false;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupCancelled, value))
                    {
                        Entity.LineupCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupCancelled);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Always wraps a freshly created CrewLineupDetail, then sets up the lists, validation
        /// rules and time values on top of it.
        /// </summary>
        public CrewLineupDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
           base(new CrewLineupDetail(), context, true, isStartMarkingDirty, true)
        {
            // Sets up the collections, the validation rules and the time values for the new
            // entity.
            OnInitialised();
        }

        #endregion

        #region Private Method

        private void OnInitialised()
        {
            // Set before any setup step, so a date change made during setup does not reach
            // IsCrewDateChanges.
            _isInitialLoad = true;
            // Assigned through the properties, so listeners are notified and each list starts
            // empty rather than null.
            OnsignerList = new List<CrewListDetailViewModel>();
            OffsignerList = new List<CrewListDetailViewModel>();
            // Registers one rule per date property; both rules check the same
            // arrival-versus-departure ordering.
            CreateValidationRules();
            // Copies the dates into the time properties. A date with no value leaves its time at
            // null.
            SetArrivalDepartureTime();
            // From here on, date changes count as crew date changes.
            _isInitialLoad = false;
        }

        #region OnDateChanged Event

        private void OnArrivalDateChanged()
        {
            // Goes through the property rather than the field. If PositionId held a value,
            // AddConditionalIsDirty runs and the change is raised; if it was already null, only
            // the notification fires.
            PositionId = null;
            // Only changes made after construction mark the crew dates as changed.
            if (!_isInitialLoad)
            {
                IsCrewDateChanges = true;
            }
        }
        private void OnDepartureDateChanged()
        {
            PositionId = null;
            if (!_isInitialLoad)
            {
                IsCrewDateChanges = true;
            }
        }

        #endregion
        private void SetArrivalDepartureTime()
        {
            // The whole DateTime, date and time of day, is copied. When a date is null, its time
            // property keeps its current value instead of being cleared.
            if (ArrivalDate.HasValue)
            {
                ArrivalTime = ArrivalDate;
            }

            if (DepartureDate.HasValue)
            {
                DepartureTime = DepartureDate;
            }
        }
        private void CreateValidationRules()
        {
            // Both rules test the same condition from opposite sides, so an arrival after the
            // departure flags both properties. For example, arrival on day 5 with departure on day
            // 3 gives both messages. Equal dates give neither, and a missing date on either side
            // skips the check.
            AddPropertyValidation(() => ArrivalDate, () =>
            {
                var errorMsg = string.Empty;

                if (ArrivalDate.HasValue && DepartureDate.HasValue && (ArrivalDate.Value > DepartureDate.Value))
                {
                    errorMsg = "Arrival date should be less than or equal to departure date.";
                }

                // errorMsg stays empty unless the ordering check fails.
                return errorMsg;
            });

            AddPropertyValidation(() => DepartureDate, () =>
            {
                var errorMsg = string.Empty;

                // Mirrors the arrival rule. DepartureDate.Value < ArrivalDate.Value holds exactly
                // when arrival is later than departure.
                if (ArrivalDate.HasValue && DepartureDate.HasValue && (DepartureDate.Value < ArrivalDate.Value))
                {
                    errorMsg = "Departure date should be greater than or equal to arrival date.";
                }

                return errorMsg;
            });
        }
        #endregion

        /// <summary>
        /// Clear empties the list instance itself. Because the setters store the reference they are
        /// given, anything else holding the same list sees it emptied too.
        /// </summary>
        public override void Cleanup()
        {
            if (_onsignerList != null)
            {
                _onsignerList.Clear();
                // The field is set to null directly, bypassing the setter, so no OnsignerList
                // change notification is raised here.
                _onsignerList = null;
            }

            if (_offsignerList != null)
            {
                _offsignerList.Clear();
                // As with the onsigner list, no OffsignerList notification is raised.
                _offsignerList = null;
            }

            // Base cleanup runs last, after both lists have been released.
            base.Cleanup();
        }

        /// <summary>
        /// Not backed by the entity. Setting it changes neither ArrivalDate nor the entity and does
        /// not call AddConditionalIsDirty. It raises a notification on every assignment.
        /// </summary>
        public DateTime? ArrivalTime
        {
            get { return _arrivalTime; }
            set
            {
                _arrivalTime = value;
                RaisePropertyChanged(() => ArrivalTime);
            }
        }

        /// <summary>
        /// Holds the departure counterpart of ArrivalTime, set from DepartureDate only at
        /// construction and otherwise changed just through this setter.
        /// </summary>
        public DateTime? DepartureTime
        {
            get { return _departureTime; }
            set
            {
                _departureTime = value;
                RaisePropertyChanged(() => DepartureTime);
            }
        }

        /// <summary>
        /// Stores the given reference without copying it. Null is accepted, and Cleanup checks for
        /// it before clearing.
        /// </summary>
        public List<CrewListDetailViewModel> OnsignerList
        {
            get { return _onsignerList; }
            set
            {
                _onsignerList = value;
                RaisePropertyChanged(() => OnsignerList);
            }
        }

        /// <summary>
        /// Same reference semantics as OnsignerList; Cleanup empties whatever list was last
        /// assigned here.
        /// </summary>
        public List<CrewListDetailViewModel> OffsignerList
        {
            get { return _offsignerList; }
            set
            {
                _offsignerList = value;
                RaisePropertyChanged(() => OffsignerList);
            }
        }

        /// <summary>
        /// The date handlers set this to true. Every assignment raises a notification, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsCrewDateChanges
        {
            get { return _isCrewDateChanges; }
            set
            {
                _isCrewDateChanges = value;
                RaisePropertyChanged(() => IsCrewDateChanges);
            }
        }
    }
}
