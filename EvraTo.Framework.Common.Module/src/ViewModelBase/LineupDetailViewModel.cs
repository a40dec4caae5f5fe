/*
 * Wraps a LineupDetail entity for binding. Each entity-backed property reads through to the entity
 * and writes back only on a real change, then marks the wrapper dirty and raises change
 * notification. A real change to ArrivalDate or DepartureDate also clears PositionId and, once
 * construction is over, sets IsCrewDateChanges. The constructor supplies a new LineupDetail,
 * starts empty on-signer and off-signer lists, registers date-order validation and copies any
 * dates into ArrivalTime and DepartureTime. Callers fill the two lists and then call
 * CalculateTravelSummaryCounts to fill eight counters, and Cleanup empties and drops both lists
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using MemoDetail = EvraTo.Contracts.Custom.Crew.MemoDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LineupDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<LineupDetail>
    {
        #region private variables
        /// <summary>
        /// True only while OnInitialised runs, so date-change handlers that fire during setup do
        /// not flag IsCrewDateChanges.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Backing stores for ArrivalTime and DepartureTime. They live outside the entity and are
        /// filled from the dates during setup.
        /// </summary>
        private DateTime? _arrivalTime;
        private DateTime? _departureTime;
        /// <summary>
        /// Backing fields for the crew lists. Cleanup clears and nulls them directly, which
        /// bypasses the property setters and their notifications.
        /// </summary>
        private List<LineupCrewDetailViewModel> _onsignerList;
        private List<LineupCrewDetailViewModel> _offsignerList;
        /// <summary>
        /// Backing field for IsCrewDateChanges. It starts false and is raised by the date change
        /// handlers.
        /// </summary>
        private bool _isCrewDateChanges;
        private List<MemoDetail> _lineupMemoDetails;
        /// <summary>
        /// Backing fields for the travel summary counters. They start at zero and change only
        /// through CalculateTravelSummaryCounts or their public setters.
        /// </summary>
        private int _travelOnsignerCompletedCount;
        private int _travelOnsignerAcceptedCount;
        private int _travelOnsignerAwaitingApprovalCount;
        private int _travelOnsignerMissingCount;
        private int _travelOffsignerCompletedCount;
        private int _travelOffsignerAcceptedCount;
        private int _travelOffsignerAwaitingApprovalCount;
        private int _travelOffsignerMissingCount;
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property below follows one pattern. With no entity, the getter
        /// returns null (false for the bool ones) and the setter does nothing. The setter writes
        /// and marks dirty only when Object.Equals reports a difference, and it raises change
        /// notification whether or not the value changed.
        /// </summary>
        public string LineupId
        {
            get
            {
                return Entity == null ? null : Entity.LineupId;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals copes with a null current value, so assigning null over null
                    // counts as no change and does not mark the lineup dirty.
                    if (!Object.Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bound views refresh on every
                    // assignment made while an entity is present.
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string VesselGenType
        {
            get
            {
                return Entity == null ? null : Entity.VesselGenType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselGenType, value))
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
            get
            {
                return Entity == null ? null : Entity.LineupName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupName, value))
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
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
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
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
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
            get
            {
                return Entity == null ? null : Entity.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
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
            get
            {
                return Entity == null ? null : Entity.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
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
            get
            {
                return Entity == null ? null : Entity.AgentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AgentId, value))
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
            get
            {
                return Entity == null ? null : Entity.AgentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AgentName, value))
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
            get
            {
                return Entity == null ? null : Entity.LineupNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupNotes, value))
                    {
                        Entity.LineupNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupNotes);
                }
            }
        }

        public string PositionId
        {
            get
            {
                return Entity == null ? null : Entity.PositionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PositionId, value))
                    {
                        Entity.PositionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PositionId);
                }
            }
        }
        
        /// <summary>
        /// On top of the shared pattern, a real change runs OnArrivalDateChanged, which clears
        /// PositionId and may flag IsCrewDateChanges.
        /// </summary>
        public DateTime? ArrivalDate
        {
            get
            {
                return Entity == null ? null : Entity.ArrivalDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;
                        AddConditionalIsDirty();
                        // The handler runs after the new date is stored and dirty-marked, so the
                        // entity already holds the new date when PositionId is cleared.
                        OnArrivalDateChanged();
                    }
                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }
        
        /// <summary>
        /// Mirrors ArrivalDate. A real change runs OnDepartureDateChanged after the value is stored
        /// and marked dirty.
        /// </summary>
        public DateTime? DepartureDate
        {
            get
            {
                return Entity == null ? null : Entity.DepartureDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                        // Assigning the same date again skips this handler, so PositionId survives
                        // a no-op assignment.
                        OnDepartureDateChanged();
                    }
                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }
        
        public string ItineraryComment
        {
            get
            {
                return Entity == null ? null : Entity.ItineraryComment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ItineraryComment, value))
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
            get
            {
                return Entity == null ? null : Entity.VoyageNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyageNumber);
                }
            }
        }
        
        /// <summary>
        /// The entity's bool is boxed for Object.Equals, which still compares by value.
        /// </summary>
        public bool LineupActive
        {
            get
            {
                // Reads false rather than null when there is no entity, since the property is a
                // non-nullable bool.
                return (Entity == null) ? false : Entity.LineupActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupActive, value))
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
            get
            {
                return Entity == null ? null : Entity.NoOfAttachment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfAttachment, value))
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
            get
            {
                return Entity == null ? null : Entity.PortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortCountryCode, value))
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
            get
            {
                return Entity == null ? null : Entity.OwnerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OwnerId, value))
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
            get
            {
                return Entity == null ? null : Entity.OwnerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OwnerName, value))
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
            get
            {
                return Entity == null ? null : Entity.LineupMemoCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupMemoCount, value))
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
            get
            {
                return Entity == null ? null : Entity.LastLineupMemoNote;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastLineupMemoNote, value))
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
            get
            {
                return Entity == null ? null : Entity.LastLineupMemoUpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastLineupMemoUpdatedBy, value))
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
            get
            {
                return Entity == null ? null : Entity.LastLineupMemoUpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastLineupMemoUpdatedOn, value))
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
            get
            {
                return Entity == null ? null : Entity.AirportId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AirportId, value))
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
            get
            {
                // Same as LineupActive: with no entity it reads as false, not null.
                return (Entity == null) ? false : Entity.LineupCancelled;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupCancelled, value))
                    {
                        Entity.LineupCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupCancelled);
                }
            }
        }

        public string TravelClusterId
        {
            get
            {
                return Entity == null ? null : Entity.TravelClusterId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TravelClusterId, value))
                    {
                        Entity.TravelClusterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelClusterId);
                }
            }
        }

        public string TravelClusterName
        {
            get
            {
                return Entity == null ? null : Entity.TravelClusterName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TravelClusterName, value))
                    {
                        Entity.TravelClusterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelClusterName);
                }
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Passes a fresh LineupDetail to the base, so setters have an entity to write to right
        /// after construction. isStartMarkingDirty is forwarded unchanged, together with fixed true
        /// flags.
        /// </summary>
        public LineupDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LineupDetail(), context, true, isStartMarkingDirty, true)
        {
            // Setup runs only after the base constructor has returned.
            OnInitialised();
        }

        #region private Method

        /// <summary>
        /// The flag is raised first and lowered last, so everything in between counts as the
        /// initial load and cannot set IsCrewDateChanges.
        /// </summary>
        private void OnInitialised()
        {
            _isInitialLoad = true;
            // Both lists start empty rather than null. Setting them through the properties raises
            // change notification for each.
            OnsignerList = new List<LineupCrewDetailViewModel>();
            OffsignerList = new List<LineupCrewDetailViewModel>();
            // Date-order rules are registered once, at construction.
            CreateValidationRules();
            // Copies whatever dates the new entity already carries into the time fields.
            SetArrivalDepartureTime();
            // From here on, any real date change sets IsCrewDateChanges.
            _isInitialLoad = false;
        }

        /// <summary>
        /// Runs only on a real ArrivalDate change. Nulling PositionId goes through its setter, so
        /// the lineup is marked dirty only if a position was set, and PositionId notification is
        /// still raised. Example: after construction, changing ArrivalDate from null to a date
        /// clears PositionId and sets IsCrewDateChanges to true.
        /// </summary>
        private void OnArrivalDateChanged()
        {
            PositionId = null;
            // Skips the flag during OnInitialised, so setup is not reported as a crew date change.
            // Nothing in this class resets the flag to false.
            if (!(_isInitialLoad))
            {
                IsCrewDateChanges = true;
            }
        }

        /// <summary>
        /// Same steps as OnArrivalDateChanged, triggered by a real DepartureDate change.
        /// </summary>
        private void OnDepartureDateChanged()
        {
            PositionId = null;
            if (!(_isInitialLoad))
            {
                IsCrewDateChanges = true;
            }
        }

        /// <summary>
        /// Copies each date only when it has a value, so a null date leaves the matching time field
        /// as it was, which is null on a new instance. The copy keeps the full DateTime, date part
        /// included. It is called only from OnInitialised, so later date edits do not refresh
        /// ArrivalTime or DepartureTime.
        /// </summary>
        private void SetArrivalDepartureTime()
        {
            if(ArrivalDate.HasValue)
            {
                ArrivalTime = ArrivalDate;
            }
            if (DepartureDate.HasValue)
            {
                DepartureTime = DepartureDate;
            }
        }

        /// <summary>
        /// Registers one rule per date, and each returns an empty string when valid. Both rules
        /// apply only when both dates are set, and equal dates pass. Example: arrival on the 10th
        /// and departure on the 9th fails both rules, each with its own message; with either date
        /// null, both pass.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => ArrivalDate, () =>
            {
                var error = string.Empty;
                // The comparison is strict, so equal arrival and departure produce no error.
                if (ArrivalDate.HasValue && DepartureDate.HasValue && ArrivalDate.Value > DepartureDate.Value)
                {
                    error = "Arrival date should be less than or equal to departure date.";
                }
                return error;
            });

            AddPropertyValidation(() => DepartureDate, () =>
            {
                var error = string.Empty;
                // Same condition as the arrival rule seen from the other side, so the two fields
                // always agree on whether the pair is valid.
                if (ArrivalDate.HasValue && DepartureDate.HasValue && DepartureDate.Value < ArrivalDate.Value)
                {
                    error = "Departure date should be greater than or equal to arrival date.";
                }
                return error;
            });
        }

        #endregion private Method

        /// <summary>
        /// Each list is counted only when it is non-null and non-empty; a null or empty list keeps
        /// its four counters at their previous values rather than zero. Missing, awaiting approval
        /// and accepted split rows by whether a travel id exists and whether both acceptance fields
        /// are set, so a row with a travel id and only one acceptance field set lands in none of
        /// them. Completed is judged separately by status and can overlap the other three.
        /// </summary>
        public void CalculateTravelSummaryCounts()
        {
            if (OnsignerList != null && OnsignerList.Any())
            {
                // On-signers are keyed on the reliever travel id. Example: three rows with no id,
                // an id but no acceptance, and an id with both acceptance fields give missing 1,
                // awaiting approval 1, accepted 1.
                TravelOnsignerMissingCount = OnsignerList.Where(x => x.RelieverTravelId == null).Count();
                TravelOnsignerAwaitingApprovalCount = OnsignerList.Where(x => x.RelieverTravelId != null && x.TravelAcceptedBy == null && x.TravelAcceptedOn == null).Count();
                TravelOnsignerAcceptedCount = OnsignerList.Where(x => x.RelieverTravelId != null && x.TravelAcceptedBy != null && x.TravelAcceptedOn != null).Count();
                // Counts rows whose reliever travel status is Confirmed or AwaitingConfirmation,
                // regardless of travel id or acceptance fields.
                TravelOnsignerCompletedCount = OnsignerList.Where(x => x.RelieverTravelStatusId == (int)ETravelStatus.Confirmed || x.RelieverTravelStatusId == (int)ETravelStatus.AwaitingConfirmation).Count();
            }

            if (OffsignerList != null && OffsignerList.Any())
            {
                // Off-signers use the onboard travel fields instead, with the same three-way split
                // as on-signers.
                TravelOffsignerMissingCount = OffsignerList.Where(x => x.OnboardTravelId == null).Count();
                TravelOffsignerAwaitingApprovalCount = OffsignerList.Where(x => x.OnboardTravelId != null && x.TravelAcceptedBy == null && x.TravelAcceptedOn == null).Count();
                TravelOffsignerAcceptedCount = OffsignerList.Where(x => x.OnboardTravelId != null && x.TravelAcceptedBy != null && x.TravelAcceptedOn != null).Count();
                // Same status rule as for on-signers, applied to the onboard travel status.
                TravelOffsignerCompletedCount = OffsignerList.Where(x => x.OnboardTravelStatusId == (int)ETravelStatus.Confirmed || x.OnboardTravelStatusId == (int)ETravelStatus.AwaitingConfirmation).Count();
            }
        }

        #region IDisposableMethods

        /// <summary>
        /// Clears each list before dropping it, so any other holder of the same list object also
        /// sees it emptied. The fields are nulled directly with no change notification. Afterwards
        /// both list properties return null and CalculateTravelSummaryCounts leaves the counters
        /// untouched. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_onsignerList != null)
            {
                _onsignerList.Clear();
                _onsignerList = null;
            }

            if (_offsignerList != null)
            {
                _offsignerList.Clear();
                _offsignerList = null;
            }

            base.Cleanup();
        }
        #endregion    

        /// <summary>
        /// Filled by SetArrivalDepartureTime or by callers. Unlike the entity-backed properties, it
        /// neither compares values nor marks dirty, and it raises notification on every set.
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
        /// Same behaviour as ArrivalTime, seeded from DepartureDate during setup.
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
        /// Replacing the list raises notification but does not recompute the travel counters, so
        /// call CalculateTravelSummaryCounts afterwards.
        /// </summary>
        public List<LineupCrewDetailViewModel> OnsignerList
        {
            get { return _onsignerList; }
            set
            {
                _onsignerList = value;
                RaisePropertyChanged(() => OnsignerList);
            }
        }

        /// <summary>
        /// Same as OnsignerList: a new list leaves the off-signer counters as they were until they
        /// are recalculated.
        /// </summary>
        public List<LineupCrewDetailViewModel> OffsignerList
        {
            get { return _offsignerList; }
            set
            {
                _offsignerList = value;
                RaisePropertyChanged(() => OffsignerList);
            }
        }

        /// <summary>
        /// Set true by the date change handlers once setup is over; this class never sets it back
        /// to false.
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

        /// <summary>
        /// On-signers whose reliever travel status is Confirmed or AwaitingConfirmation. Like every
        /// counter here, it raises notification on each set, even with an unchanged value, and does
        /// not mark the lineup dirty.
        /// </summary>
        public int TravelOnsignerCompletedCount
        {
            get { return _travelOnsignerCompletedCount; }
            set
            {
                _travelOnsignerCompletedCount = value;
                RaisePropertyChanged(() => TravelOnsignerCompletedCount);
            }
        }

        /// <summary>
        /// On-signers with a reliever travel id and both acceptance fields set.
        /// </summary>
        public int TravelOnsignerAcceptedCount
        {
            get { return _travelOnsignerAcceptedCount; }
            set
            {
                _travelOnsignerAcceptedCount = value;
                RaisePropertyChanged(() => TravelOnsignerAcceptedCount);
            }
        }

        /// <summary>
        /// On-signers with a reliever travel id but neither acceptance field set.
        /// </summary>
        public int TravelOnsignerAwaitingApprovalCount
        {
            get { return _travelOnsignerAwaitingApprovalCount; }
            set
            {
                _travelOnsignerAwaitingApprovalCount = value;
                RaisePropertyChanged(() => TravelOnsignerAwaitingApprovalCount);
            }
        }

        /// <summary>
        /// On-signers with no reliever travel id.
        /// </summary>
        public int TravelOnsignerMissingCount
        {
            get { return _travelOnsignerMissingCount; }
            set
            {
                _travelOnsignerMissingCount = value;
                RaisePropertyChanged(() => TravelOnsignerMissingCount);
            }
        }

        /// <summary>
        /// Off-signers whose onboard travel status is Confirmed or AwaitingConfirmation.
        /// </summary>
        public int TravelOffsignerCompletedCount
        {
            get { return _travelOffsignerCompletedCount; }
            set
            {
                _travelOffsignerCompletedCount = value;
                RaisePropertyChanged(() => TravelOffsignerCompletedCount);
            }
        }

        /// <summary>
        /// Off-signers with an onboard travel id and both acceptance fields set.
        /// </summary>
        public int TravelOffsignerAcceptedCount
        {
            get { return _travelOffsignerAcceptedCount; }
            set
            {
                _travelOffsignerAcceptedCount = value;
                RaisePropertyChanged(() => TravelOffsignerAcceptedCount);
            }
        }

        /// <summary>
        /// Off-signers with an onboard travel id but neither acceptance field set.
        /// </summary>
        public int TravelOffsignerAwaitingApprovalCount
        {
            get { return _travelOffsignerAwaitingApprovalCount; }
            set
            {
                _travelOffsignerAwaitingApprovalCount = value;
                RaisePropertyChanged(() => TravelOffsignerAwaitingApprovalCount);
            }
        }

        /// <summary>
        /// Off-signers with no onboard travel id.
        /// </summary>
        public int TravelOffsignerMissingCount
        {
            get { return _travelOffsignerMissingCount; }
            set
            {
                _travelOffsignerMissingCount = value;
                RaisePropertyChanged(() => TravelOffsignerMissingCount);
            }
        }
    }
}
