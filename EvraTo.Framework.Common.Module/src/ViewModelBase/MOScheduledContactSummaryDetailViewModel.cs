/*
 * Wraps one scheduled crew contact record for view binding, with each record field exposed as a
 * property whose setter writes through to the record. Every setter compares the old and new value
 * with object.Equals, marks the wrapper dirty only on a real change, and raises a change notice
 * afterwards. With no record, a setter does nothing. Both constructors call OnInitialised after
 * the base constructor has run, and it composes CrewFullName once from the name fields.
 * CrewFullName is held in this class alone, not on the record, so setting it never marks the
 * record dirty.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOScheduledContactSummaryDetailViewModel : BaseEntityWrapper<MOScheduledContactSummaryDetail>
    {
        /// <summary>
        /// Backing field for the display name that OnInitialised composes. The name setters do not
        /// keep it in step.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// The setters below all follow one pattern. They write through to the record only when it
        /// exists. They mark the wrapper dirty only on a real change, and they always raise the
        /// change notice for a binding.
        /// </summary>
        public string ScheduleContactId
        {
            // This reads null when there is no record, the same as for a record whose field is
            // unset, so a caller cannot tell the two cases apart from this property.
            get => Entity?.ScheduleContactId;
            set
            {
                // A value set while no record is wrapped is dropped and no change notice is
                // raised, so the view goes on showing null.
                if (Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive. Changing "abc" to
                    // "ABC" marks the record dirty, and so does replacing null with an empty
                    // string, since null and "" are not equal.
                    if (!object.Equals(Entity.ScheduleContactId, value))
                    {
                        Entity.ScheduleContactId = value;
                        // The dirty mark goes through the base class, which receives the
                        // isStartMarkingDirty flag from the constructors.
                        AddConditionalIsDirty();
                    }

                    // The lambda names the property for the notice, so the notice follows the
                    // property if it is renamed.
                    RaisePropertyChanged(() => ScheduleContactId);
                }
            }
        }
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        // Writing a name changes the record only. CrewFullName keeps the text
                        // composed at construction, so a caller that edits a name must set
                        // CrewFullName itself if the display is to follow.
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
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

        public string CellManagerName
        {
            get => Entity?.CellManagerName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CellManagerName, value))
                    {
                        Entity.CellManagerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CellManagerName);
                }
            }
        }

        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        public string PlanningCellName
        {
            get => Entity?.PlanningCellName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellName, value))
                    {
                        Entity.PlanningCellName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCellName);
                }
            }
        }

        public string MobilisationCellName
        {
            get => Entity?.MobilisationCellName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MobilisationCellName, value))
                    {
                        // The planning and mobilisation cell names are separate fields, and
                        // setting one leaves the other untouched.
                        Entity.MobilisationCellName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MobilisationCellName);
                }
            }
        }

        public DateTime? ScheduledDate
        {
            get => Entity?.ScheduledDate;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares nullable dates by value, so setting the same date
                    // again does not mark the record dirty.
                    if (!object.Equals(Entity.ScheduledDate, value))
                    {
                        Entity.ScheduledDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduledDate);
                }
            }
        }

        public DateTime? LastContactedDate
        {
            get => Entity?.LastContactedDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value with the same
                    // ticks but a different Kind counts as equal, does not mark the record dirty
                    // and is not written to the record.
                    if (!object.Equals(Entity.LastContactedDate, value))
                    {
                        Entity.LastContactedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastContactedDate);
                }
            }
        }

        public string SupplyOfficeId
        {
            get => Entity?.SupplyOfficeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplyOfficeId, value))
                    {
                        // Nothing here keeps SupplyOfficeId and SupplyOfficeName matched. A caller
                        // that changes the office must set both.
                        Entity.SupplyOfficeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplyOfficeId);
                }
            }
        }

        public string SupplyOfficeName
        {
            get => Entity?.SupplyOfficeName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplyOfficeName, value))
                    {
                        Entity.SupplyOfficeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplyOfficeName);
                }
            }
        }

        public string ContactReason
        {
            get => Entity?.ContactReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactReason, value))
                    {
                        Entity.ContactReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactReason);
                }
            }
        }

        public string AssigneeName
        {
            get => Entity?.AssigneeName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssigneeName, value))
                    {
                        Entity.AssigneeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssigneeName);
                }
            }
        }

        public DateTime? ScheduleCreatedDate
        {
            get => Entity?.ScheduleCreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleCreatedDate, value))
                    {
                        Entity.ScheduleCreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleCreatedDate);
                }
            }
        }

        public string ContactNotes
        {
            get => Entity?.ContactNotes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactNotes, value))
                    {
                        // Free text is compared in full, so a trailing space added in the view
                        // counts as a change and marks the record dirty.
                        Entity.ContactNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactNotes);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        // This is independent of RankDescription. Changing one does not update the
                        // other.
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// The lock flag is stored on the record like the other fields. A change marks the record
        /// dirty through the same path as any other property.
        /// </summary>
        public bool IsCrewLock
        {
            // With no record, this reads false, so a checkbox bound to it shows unchecked.
            get => Entity?.IsCrewLock ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewLock, value))
                    {
                        // The flag is compared as a boxed bool, so setting true on a record that
                        // is already true leaves the dirty state alone.
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewLock);
                }
            }
        }

        // Pass 'false' to isStartMarkingDirty to prevent IsDirty from being set to true when properties get changed.
        public MOScheduledContactSummaryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new MOScheduledContactSummaryDetail(), context, true, isStartMarkingDirty, true)
        {
            // This runs once, at construction, against a freshly created empty record. The full
            // name computed here is not recomputed later when the name properties change.
            OnInitialised();
        }

        /// <summary>
        /// This is private and called only from the two constructors, so the composed name reflects
        /// the record's names at that moment. It assigns through the CrewFullName setter, so a
        /// change notice is raised during construction.
        /// </summary>
        private void OnInitialised()
        {
            // The full name is built only when both last and first name have text, for example
            // "Smith, John Paul". A missing middle name leaves a double space, as in "Smith,
            // Paul". A blank last or first name gives an empty string, not a partial name.
            CrewFullName = !(string.IsNullOrWhiteSpace(CrewLastName) || string.IsNullOrWhiteSpace(CrewFirstName))
              ? CrewLastName + ", " + CrewMiddleName + " " + CrewFirstName
              : "";
        }

        public string CrewFullName
        {
            // This returns null until OnInitialised has run. After construction it holds a string,
            // because both branches give one, unless a caller later sets null.
            get { return _crewFullName; }
            set
            {
                // The notice is raised on every set, even when the value is unchanged. Nothing is
                // written to the record and no dirty mark is made.
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// This wraps an existing record. It differs from the other constructor in the record it
        /// passes and in giving false, not true, as the base constructor's third argument.
        /// </summary>
        public MOScheduledContactSummaryDetailViewModel(MOScheduledContactSummaryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor, so the name getters read the supplied record
            // and the full name is built from its stored names.
            OnInitialised();
        }
    }
}
