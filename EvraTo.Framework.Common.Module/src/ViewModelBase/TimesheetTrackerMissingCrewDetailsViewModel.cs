/*
 * Wraps a TimesheetTrackerMissingCrewDetails record for binding. Each data property is forwarded
 * to Entity under the same rules: no write without an Entity, dirty only on a real change, and a
 * notification on every set. Two values live only in this object and not in the record: a
 * selection flag, and a display name that OnInitialised composes once from the fore, middle and
 * surnames at the end of each constructor. IsSelected raises OnIsSelectedChanged when an
 * assignment changes it, while UpdateSelection changes it silently. Cleanup removes every handler
 * from that event.
 */
using System;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TimesheetTrackerMissingCrewDetailsViewModel : BaseEntityWrapper<TimesheetTrackerMissingCrewDetails>
    {
        /// <summary>
        /// Backing field for IsSelected.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Backing field for CrewFullName, which OnInitialised builds from the three name parts.
        /// </summary>
        private string _crewFullName;

        public string PpcId
        {
            // With no Entity this returns null, so a binding shows an empty value instead of
            // failing.
            get => Entity == null ? null : Entity.PpcId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content and treats two nulls as equal, so
                    // clearing an already empty id is no change.
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }
        public string CrwId
        {
            get => Entity == null ? null : Entity.CrwId;
            set
            {
                if (Entity != null)
                {
                    // Same rule as PpcId: an unchanged CrwId raises PropertyChanged but does not
                    // mark the record dirty.
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string SetId
        {
            get => Entity == null ? null : Entity.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public string RnkId
        {
            get => Entity == null ? null : Entity.RnkId;
            set
            {
                if (Entity != null)
                {
                    // RnkId, RankShortCode and RankDescription are stored independently, so
                    // changing the id leaves the code and description text as they were.
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string RankShortCode
        {
            get => Entity == null ? null : Entity.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RankDescription
        {
            get => Entity == null ? null : Entity.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string CrewForeName
        {
            get => Entity == null ? null : Entity.CrewForeName;
            set
            {
                if (Entity != null)
                {
                    // Editing a name part after construction does not rebuild CrewFullName, which
                    // keeps the text composed in OnInitialised.
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }
        public string CrewSurName
        {
            get => Entity == null ? null : Entity.CrewSurName;
            set
            {
                if (Entity != null)
                {
                    // A change here also leaves CrewFullName unchanged. Only OnInitialised reads
                    // the surname into it.
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }
        public string CrewMiddleName
        {
            get => Entity == null ? null : Entity.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    // A null and an empty middle name both count as empty in CrewFullName, but
                    // here they are different values, so a change between them marks the record
                    // dirty.
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        public string DepartmentId
        {
            get => Entity == null ? null : Entity.DepartmentId;
            set
            {
                if (Entity != null)
                {
                    // DepartmentId, DepartmentName and DepartmentShortCode are separate fields,
                    // and setting one does not update the others.
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentName
        {
            get => Entity == null ? null : Entity.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public string DepartmentShortCode
        {
            get => Entity == null ? null : Entity.DepartmentShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public DateTime? SignOnDate
        {
            get => Entity == null ? null : Entity.SignOnDate;
            set
            {
                if (Entity != null)
                {
                    // Nullable<DateTime>.Equals treats null as equal only to null, so setting a
                    // date on a record with none marks it dirty, while the same date assigned
                    // again does not.
                    if (!Entity.SignOnDate.Equals(value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }
        public DateTime? SignOffDate
        {
            get => Entity == null ? null : Entity.SignOffDate;
            set
            {
                if (Entity != null)
                {
                    // Nothing here checks SignOffDate against SignOnDate, so the two may be set in
                    // any order or to any values.
                    if (!Entity.SignOffDate.Equals(value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }
        public string Station
        {
            get => Entity == null ? null : Entity.Station;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Station, value))
                    {
                        Entity.Station = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Station);
                }
            }
        }
        /// <summary>
        /// Wraps a record that is passed in, such as a loaded one, so CrewFullName is built from
        /// the names it already holds.
        /// </summary>
        public TimesheetTrackerMissingCrewDetailsViewModel(TimesheetTrackerMissingCrewDetails entity, INavigationContext context)
            : base(entity, context)
        {
            // Runs after the base constructor has stored Entity, so the name getters read the
            // supplied record rather than returning null.
            this.OnInitialised();
        }

        /// <summary>
        /// Always wraps a new empty TimesheetTrackerMissingCrewDetails, so at construction every
        /// name field is null.
        /// </summary>
        public TimesheetTrackerMissingCrewDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TimesheetTrackerMissingCrewDetails(), context, true, isStartMarkingDirty, true)
        {
            // Runs before any field is loaded, so CrewFullName is built from the empty record.
            this.OnInitialised();
        }
        /// <summary>
        /// This method is private and called only from the two constructors, so nothing here
        /// refreshes the name afterwards.
        /// </summary>
        private void OnInitialised()
        {
            // Nulls become empty strings, so the empty record gives "  " (two spaces) and a
            // missing middle name leaves a double space, as in "Ann  Lee".
            CrewFullName = CrewForeName + " " + CrewMiddleName + " " + CrewSurName;
        }

        /// <summary>
        /// The selection lives in _isSelected, not in the record, so toggling it neither reaches
        /// Entity nor marks the record dirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged is raised only when Set reports true. The null-conditional
                // invoke skips it when there is no subscriber.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The event carries no data, so a handler reads the new state from the
                    // sender's IsSelected.
                    OnIsSelectedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sets the selection from outside (select all) without raising OnIsSelectedChanged.
        /// </summary>
        public void UpdateSelection(bool isSelected)
        {
            // This writes the field directly, bypassing Set and OnIsSelectedChanged, so a bulk
            // update does not trigger per-row handlers, yet bindings still refresh through the
            // notification below.
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Subscribers are held by this object; Cleanup detaches them so the view model does not
        /// keep listeners alive after it is discarded.
        /// </summary>
        public event EventHandler OnIsSelectedChanged;
        /// <summary>
        /// Only this event is cleared here, and the base Cleanup is not called from this override.
        /// </summary>
        public override void Cleanup()
        {
            // With no subscriber the event field is null, and calling GetInvocationList on it
            // would throw a NullReferenceException.
            if (OnIsSelectedChanged != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb the enumeration.
                foreach (EventHandler subscriber in OnIsSelectedChanged.GetInvocationList())
                {
                    // Each -= removes one occurrence, and a handler subscribed twice appears twice
                    // in the list, so every subscription is removed.
                    OnIsSelectedChanged -= subscriber;
                }
                // Already empty after the loop; setting null makes the cleared state explicit.
                OnIsSelectedChanged = null;
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                // The setter has no Entity check and never calls AddConditionalIsDirty, so setting
                // the display name leaves the record and its dirty state untouched.
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
}
