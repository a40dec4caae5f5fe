/*
 * Exposes a DummyEntity's fields as bindable properties. Their setters write to the entity, mark
 * the row dirty when the value really changes, and raise change notification. Building the wrapper
 * with an entity works out the due-date band flags from DueDate and the status colour from Status.
 * Later writes to DueDate or CreatedDate recompute the bands, but writes to Status leave the
 * colour as it is. Selection toggles go to a single callback field that the list owner assigns,
 * and Cleanup clears that callback before base cleanup.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Wraps a DummyEntity for binding. Entity-backed properties read and write straight through to
    /// the entity, while the due flags, reschedule count, status colour, crew lookup, sequence
    /// number and selection live only on this wrapper.
    /// </summary>
    public class DummyEntityViewModel : BaseEntityWrapper<DummyEntity>
    {
        /// <summary>
        /// A public field, not an event, so assigning it replaces any earlier subscriber. It is
        /// raised only when IsSelected actually changes value. Cleanup clears it.
        /// </summary>
        public Action IsSelectedChanged;
        #region Private Data Properties
        /// <summary>
        /// After SetDueDateStatus runs, exactly one of these three band flags is true, because it
        /// takes exactly one branch of an if / else-if / else after clearing them.
        /// </summary>
        private bool _isDue;

        private bool _isOverDueVisible;

        private bool _isOverduePeriodVisible;

        /// <summary>
        /// Nullable, so a row can show no count at all rather than zero. Nothing in this class
        /// assigns it, so it stays null until outside code sets it.
        /// </summary>
        private int? _rescheduleCount;

        /// <summary>
        /// Holds KPI's default value until SetRescheduleStatus matches a status. Later changes to
        /// Status never reset or change it.
        /// </summary>
        private KPI _statusColor;

        /// <summary>
        /// Only stored and exposed for binding. This class creates no lookup, and its Cleanup does
        /// not clean one up.
        /// </summary>
        private CrewLookupControlViewModel _crewNameLookup;
        #endregion


        #region Data Properties

        public string CabinNo
        {
            get
            {
                // Every entity-backed getter returns null, or false for the bool properties, when
                // there is no entity. This matters for the parameterless constructor, which never
                // runs Initialise.
                return Entity != null ? Entity.CabinNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The dirty mark is added only on a real change. PropertyChanged is still
                    // raised whenever an entity exists, even when the value is the same, but never
                    // when the entity is null.
                    if (!object.Equals(Entity.CabinNo, value))
                    {
                        // object.Equals compares strings by value and case. Changing "A12" to
                        // "a12" marks the row dirty, and so does changing null to an empty string.
                        // Assigning "A12" over "A12" does not.
                        Entity.CabinNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CabinNo);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        // Every entity-backed setter follows this pattern, and each one marks the
                        // row dirty through AddConditionalIsDirty from the base type.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string DwoId
        {
            get
            {
                return Entity != null ? Entity.DwoId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        public string Equipment
        {
            get
            {
                return Entity != null ? Entity.Equipment : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Equipment, value))
                    {
                        Entity.Equipment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Equipment);
                }
            }
        }

        public string Name
        {
            get
            {
                return Entity != null ? Entity.Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string PlannedFor
        {
            get
            {
                return Entity != null ? Entity.PlannedFor : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }

        public string Priority
        {
            get
            {
                return Entity != null ? Entity.Priority : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public DateTime? ReportedDate
        {
            get
            {
                return Entity != null ? Entity.ReportedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        // For DateTime? values, object.Equals compares the boxed DateTime. A new
                        // value on the same day but at another time of day therefore counts as a
                        // change and marks the row dirty. Two nulls count as equal.
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get
            {
                // SetDueDateStatus reads this getter, so when Entity is null it sees no due date.
                return Entity != null ? Entity.DueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        // For example, with today 15 March, moving the due date from 10 March to
                        // 20 March switches the row from IsOverDueVisible to IsDue. Assigning the
                        // same date again skips both the dirty mark and the recompute.
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        // The flags are recomputed after the entity holds the new value, because
                        // SetDueDateStatus reads DueDate back through the getter. The method clears
                        // all three flags before setting the one that applies.
                        SetDueDateStatus();
                    }
                    // The flag properties raise their own notifications through Set while
                    // SetDueDateStatus runs, so those come before this DueDate notification.
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? CreatedDate
        {
            get
            {
                return Entity != null ? Entity.CreatedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        // CreatedDate plays no part in the due-date calculation. The status
                        // refresh here works exactly like the one in the DueDate setter.
                        SetDueDateStatus();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        /// <summary>
        /// These three flags are set only by SetDueDateStatus and never written back to the
        /// entity's fields of the same names.
        /// </summary>
        public bool IsDue
        {
            // The setters are public, so outside code can change a flag. That value then stays
            // until the next DueDate or CreatedDate change, or until a new wrapper recomputes the
            // bands.
            get
            {
                return _isDue;
            }
            set
            {
                Set(() => IsDue, ref _isDue, value);
            }
        }

        public bool IsOverDueVisible
        {
            get
            {
                return _isOverDueVisible;
            }
            set
            {
                Set(() => IsOverDueVisible, ref _isOverDueVisible, value);
            }
        }

        public bool IsOverduePeriodVisible
        {
            get
            {
                return _isOverduePeriodVisible;
            }
            set
            {
                Set(() => IsOverduePeriodVisible, ref _isOverduePeriodVisible, value);
            }
        }

        public int? RescheduleCount
        {
            get
            {
                return _rescheduleCount;
            }
            set
            {
                Set((() => RescheduleCount), ref _rescheduleCount, value);
            }
        }

        public string Responsibility
        {
            get
            {
                return Entity != null ? Entity.Responsibility : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        public string Title
        {
            get
            {
                return Entity != null ? Entity.Title : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Type
        {
            get
            {
                return Entity != null ? Entity.Type : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string DefectNumber
        {
            get
            {
                return Entity != null ? Entity.DefectNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }
        public bool IsSpareAvailable
        {
            get
            {
                return Entity != null ? Entity.IsSpareAvailable : false;
            }
            set
            {
                if (Entity != null)
                {
                    // For the bool properties, object.Equals compares the boxed values. Assigning
                    // the current value changes nothing and marks nothing dirty, though change
                    // notification is still raised.
                    if (!object.Equals(Entity.IsSpareAvailable, value))
                    {
                        Entity.IsSpareAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSpareAvailable);
                }
            }
        }
        public bool IsTemporaryFixed
        {
            get
            {
                return Entity != null ? Entity.IsTemporaryFixed : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTemporaryFixed, value))
                    {
                        Entity.IsTemporaryFixed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemporaryFixed);
                }
            }
        }
        
        public string Category
        {
            get
            {
                return Entity != null ? Entity.Category : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }
        public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Writing Status does not call SetRescheduleStatus. StatusColor keeps the
                    // colour worked out at construction, even when the status moves between
                    // "Pending" and "Approved".
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string StatusShortCode
        {
            get
            {
                return Entity != null ? Entity.StatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        // Stored separately from Status. Neither setter updates the other.
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public KPI StatusColor
        {
            get
            {
                return _statusColor;
            }
            set
            {
                // The public setter lets outside code replace the colour that SetRescheduleStatus
                // chose.
                Set(() => StatusColor, ref _statusColor, value);
            }
        }

        public CrewLookupControlViewModel CrewNameLookup
        {
            get
            {
                return _crewNameLookup;
            }

            set
            {
                // Replacing the lookup does not touch the entity and does not mark the row dirty.
                // Only Set's change notification is raised.
                Set(() => CrewNameLookup, ref _crewNameLookup, value);
            }
        }

        public string ReportedBy
        {
            get
            {
                return Entity != null ? Entity.ReportedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }
        public string Department
        {
            get
            {
                return Entity != null ? Entity.Department : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get
            {
                return Entity != null ? Entity.ClosedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        // Writing ClosedDate does not recompute the due-date flags. Only writes to
                        // DueDate and CreatedDate do that.
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        public DateTime? PreviousDueDate
        {
            get
            {
                return Entity != null ? Entity.PreviousDueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousDueDate, value))
                    {
                        // Stored on its own. SetDueDateStatus reads only DueDate, so this value
                        // never affects the band flags.
                        Entity.PreviousDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousDueDate);
                }
            }
        }

        public DateTime? RequestedDueDate
        {
            get
            {
                return Entity != null ? Entity.RequestedDueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime? NewDueDate
        {
            get
            {
                return Entity != null ? Entity.NewDueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewDueDate, value))
                    {
                        // NewDueDate and RequestedDueDate are independent of DueDate. Setting
                        // either one leaves DueDate and the band flags unchanged until DueDate
                        // itself is written.
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        public string Reason
        {
            get
            {
                return Entity != null ? Entity.Reason : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string RequesterName
        {
            get
            {
                return Entity != null ? Entity.RequesterName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterName, value))
                    {
                        Entity.RequesterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequesterName);
                }
            }
        }

        public string RequesterRank
        {
            get
            {
                return Entity != null ? Entity.RequesterRank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterRank, value))
                    {
                        Entity.RequesterRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequesterRank);
                }
            }
        }

        public string ApproverName
        {
            get
            {
                return Entity != null ? Entity.ApproverName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverName, value))
                    {
                        Entity.ApproverName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverName);
                }
            }
        }

        public string ApproverRank
        {
            get
            {
                return Entity != null ? Entity.ApproverRank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        /// <summary>
        /// The getter reads ApproverRank and the setter writes Name. Writing through this property
        /// therefore changes what the Name property returns, and the change notification names
        /// ApproverRank.
        /// </summary>
        public string MakersReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.ApproverRank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRank, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        private int _sequenceNumber;
        public int SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                // Wrapper-only, like the band flags. It never reaches the entity and never marks
                // the row dirty, so renumbering rows for display does not make them count as
                // changed.
                Set(() => SequenceNumber, ref _sequenceNumber, value);
            }
        }
        #endregion

        #region Selection Properties

        private bool _isSelected;
        /// <summary>
        /// Set returns true only on a real change, so IsSelectedChanged fires once per toggle and
        /// never for a repeated assignment of the same value.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The callback runs after Set has stored the value and raised IsSelected's
                    // notification, so a handler that reads IsSelected sees the new value.
                    OnIsSelectedChanged();
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The bool arguments passed to the base type are defined by BaseEntityWrapper. Both entity
        /// constructors run Initialise so the flags and colour match the entity's current data from
        /// the start.
        /// </summary>
        public DummyEntityViewModel(DummyEntity entity,INavigationContext context)
            : base(entity, context, true, true)
        {
            // Runs in the constructor body after the base constructor has been given the entity,
            // because SetDueDateStatus and SetRescheduleStatus read DueDate and Status through the
            // entity-backed getters.
            Initialise();
        }
        public DummyEntityViewModel(DummyEntity entity,bool isStartMarkingDirty,INavigationContext context)
            : base(entity,context,false, isStartMarkingDirty, true)
        {
            // Same initialisation as the other entity constructor. Only the arguments handed to
            // the base type differ, including the caller's isStartMarkingDirty.
            Initialise();
        }


        /// <summary>
        /// Leaves Entity unset and skips Initialise, so all flags stay false and StatusColor keeps
        /// its default value.
        /// </summary>
        public DummyEntityViewModel() : base() { }
        #endregion

        #region Private Methods

        /// <summary>
        /// Splits on the first day of the current month. For example, with today 15 March, a due
        /// date of 10 March sets IsOverDueVisible, 28 February sets IsOverduePeriodVisible, and 15
        /// March, any later date or no due date sets IsDue. Due today counts as due, not overdue,
        /// because the comparison with today is strict.
        /// </summary>
        private void SetDueDateStatus()
        {
            // The first of the month is rebuilt from DateTime.Now on every check. A record loaded
            // near midnight at month end can therefore fall into a different band than one loaded
            // just after it.
            IsDue = false;
            IsOverDueVisible = false;
            IsOverduePeriodVisible = false;
            // When today is the first of the month, this first branch can never match, because no
            // date is both on or after the first and before today. For example, with today 1
            // April, a due date of 31 March falls through to the second branch.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                && DueDate.Value.Date < DateTime.Now.Date)
            {
                // This branch covers dates earlier in the current month, up to yesterday. With
                // today 15 March, that is 1 to 14 March.
                IsOverDueVisible = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                // Every date before the first of the current month, however old, shares this one
                // flag.
                IsOverduePeriodVisible = true;
            }
            else
            {
                IsDue = true;
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive strings "Approved" and "Pending" set a colour. Any other
        /// status, or null, leaves StatusColor as it was.
        /// </summary>
        private void SetRescheduleStatus()
        {
            // The null check comes first because calling Equals on a null Status would throw a
            // NullReferenceException.
            if (this.Status != null)
            {
                // string.Equals(string) is ordinal, so "approved", or "Approved" with a trailing
                // space, does not match.
                if (this.Status.Equals("Approved"))
                {
                    this.StatusColor = KPI.Green;
                }
                else if (this.Status.Equals("Pending"))
                {
                    this.StatusColor = KPI.ORANGE;
                }
            }
        }
        /// <summary>
        /// SetDueDateStatus and SetRescheduleStatus do not depend on each other, so their order
        /// here does not matter.
        /// </summary>
        private void Initialise()
        {
            SetDueDateStatus();
            // This is the only call to SetRescheduleStatus in the class, so the colour is worked
            // out once per construction.
            SetRescheduleStatus();
        }
        #endregion

        #region Event Handler and RaiseEvent

        private void OnIsSelectedChanged()
        {
            RaiseIsSelectedChanged();
        }

        private void RaiseIsSelectedChanged()
        {
            // With no subscriber, a toggle still updates IsSelected and its binding. Only the
            // callback is skipped.
            if (IsSelectedChanged != null)
            {
                // The callback runs synchronously inside the IsSelected setter, so whatever it
                // does finishes before the assignment returns.
                IsSelectedChanged();
            }
        }
        #endregion


        /// <summary>
        /// The handler is dropped before base cleanup so a discarded row can no longer call back
        /// into its subscriber.
        /// </summary>
        public override void Cleanup()
        {
            IsSelectedChanged = null;
            base.Cleanup();
        }
    }
}
