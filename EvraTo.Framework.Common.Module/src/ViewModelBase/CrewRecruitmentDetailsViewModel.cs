/*
 * Exposes a CrewRecruitmentDetails record to bindable UI code through pass-through properties,
 * plus two values computed once at construction: a display name and a lock-visibility flag. Every
 * entity-backed property follows one pattern. The getter yields null, false or an empty nullable
 * when there is no entity, and the setter ignores writes when there is none. Each constructor runs
 * OnInitialised after the base wrapper is set up. CrewFullName and IsCrewLockVisible therefore
 * reflect the entity's values at that moment and are not recomputed when the name or TPA
 * properties later change.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewRecruitmentDetailsViewModel : BaseEntityWrapper<CrewRecruitmentDetails>
    {

        /// <summary>
        /// Holds the display name built in OnInitialised; after that it changes only through the
        /// CrewFullName setter.
        /// </summary>
        private string _crewFullName;

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            // Writes reach the entity and the dirty tracking only when the value actually differs,
            // but the change notification is raised either way, so assigning the same value still
            // refreshes listeners. With no entity the call does nothing at all, not even a
            // notification.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        // Called after the entity already holds the new value and before the
                        // notification, so anything reacting to the property sees the updated
                        // entity.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);

                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);

                }
            }
        }
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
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
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);

                }
            }
        }

        public string PCN
        {
            get { return Entity != null ? Entity.PCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);

                }
            }
        }
        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }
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
        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);

                }
            }
        }
        public DateTime? AvailableFromDate
        {
            // Returns null rather than failing when no entity is wrapped; the other date and
            // nullable int properties below use the same form.
            get { return Entity == null ? default(DateTime?) : Entity.AvailableFromDate; }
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
        public string PlannigCell
        {
            get { return Entity != null ? Entity.PlannigCell : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannigCell, value))
                    {
                        Entity.PlannigCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannigCell);

                }
            }
        }
        public string CurrentStatus
        {
            get { return Entity != null ? Entity.CurrentStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStatus, value))
                    {
                        Entity.CurrentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStatus);

                }
            }
        }
        public DateTime? SuppliedOnDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SuppliedOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuppliedOnDate, value))
                    {
                        Entity.SuppliedOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuppliedOnDate);

                }
            }
        }
        public string RecruitmentStatus
        {
            get { return Entity != null ? Entity.RecruitmentStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentStatus, value))
                    {
                        Entity.RecruitmentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentStatus);

                }
            }
        }
        public string SuppliedByName
        {
            get { return Entity != null ? Entity.SuppliedByName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuppliedByName, value))
                    {
                        Entity.SuppliedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuppliedByName);

                }
            }
        }
        public string RccId
        {
            get { return Entity != null ? Entity.RccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RccId, value))
                    {
                        Entity.RccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RccId);

                }
            }
        }
        public string RecruitmentStatusId
        {
            get { return Entity != null ? Entity.RecruitmentStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentStatusId, value))
                    {
                        Entity.RecruitmentStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentStatusId);

                }
            }
        }
        public string RccReasonNotes
        {
            get { return Entity != null ? Entity.RccReasonNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RccReasonNotes, value))
                    {
                        Entity.RccReasonNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RccReasonNotes);

                }
            }
        }
        /// <summary>
        /// Equals on int? values compares the boxed contents, so replacing null with null or 5 with
        /// 5 counts as no change and does not mark the wrapper dirty.
        /// </summary>
        public int? RccRejectionReasonId
        {
            get { return Entity == null ? default(int?) : Entity.RccRejectionReasonId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RccRejectionReasonId, value))
                    {
                        Entity.RccRejectionReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RccRejectionReasonId);

                }
            }
        }
        public string RccRejectionReason
        {
            get { return Entity != null ? Entity.RccRejectionReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RccRejectionReason, value))
                    {
                        Entity.RccRejectionReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RccRejectionReason);

                }
            }
        }
        public string RequestId
        {
            get { return Entity != null ? Entity.RequestId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);

                }
            }
        }
        public bool IsCrewTPA
        {
            // With no entity this reads as false, the same value an unset flag gives, so callers
            // cannot tell the two cases apart through this property.
            get { return Entity != null && Entity.IsCrewTPA; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed bools by value, so setting true over true neither
                    // writes the entity nor marks it dirty.
                    if (!Equals(Entity.IsCrewTPA, value))
                    {
                        Entity.IsCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewTPA);

                }
            }
        }
        public bool IsUserTPA
        {
            get { return Entity != null && Entity.IsUserTPA; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);

                }
            }
        }
        public int? ReviewHours
        {
            get { return Entity == null ? default(int?) : Entity.ReviewHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReviewHours, value))
                    {
                        Entity.ReviewHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewHours);

                }
            }
        }

        /// <summary>
        /// A plain public field: assigning it raises no change notification and does not mark the
        /// wrapper dirty.
        /// </summary>
        public bool IsRecruitmentStatusUpdatedFromPlanReliever = false;
        /// <summary>
        /// Starts true; SetLockVisiblility can only switch it off, so the lock stays visible unless
        /// one of that method's conditions clears it.
        /// </summary>
        private bool _isCrewLockVisible = true;
        /// <summary>
        /// Convenience overload that starts dirty marking immediately by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public CrewRecruitmentDetailsViewModel(CrewRecruitmentDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; the false passed to the base distinguishes it from the
        /// context-only constructor, which passes true for a freshly created entity.
        /// </summary>
        public CrewRecruitmentDetailsViewModel(CrewRecruitmentDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh empty entity and passes true to the base. OnInitialised then sees blank
        /// names and gets an empty CrewFullName.
        /// </summary>
        public CrewRecruitmentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewRecruitmentDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The name is built only when the last name has content, in the form "Last, First
            // Middle". A null first or middle name concatenates as empty text, so last name L,
            // first name F and no middle name give "L, F " with a trailing space. A blank last
            // name yields an empty string even if the other parts are set.
            CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName + " " + CrewMiddleName;
            // Runs after the name so both derived values come from the same entity state;
            // IsUserTPA, CrewId and IsCrewTPA are read only this once.
            SetLockVisiblility();
        }

        /// <summary>
        /// The lock stays visible only when the user is TPA, the crew id is non-blank and the crew
        /// is not TPA. Example: IsUserTPA true, CrewId "C1" and IsCrewTPA false leave it true;
        /// making the user non-TPA, the id blank or the crew TPA sets it false.
        /// </summary>
        private void SetLockVisiblility()
        {
            if (IsUserTPA)
            {
                // Whitespace-only ids count as missing, the same as null or empty.
                if (string.IsNullOrWhiteSpace(CrewId))
                {
                    IsCrewLockVisible = false;
                }
                else
                {
                    // A non-TPA crew falls through with no assignment, which is the only path that
                    // keeps the initial true.
                    if (IsCrewTPA)
                    {
                        IsCrewLockVisible = false;
                    }

                }
            }
            else
            {
                IsCrewLockVisible = false;

            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and notifies on
        /// every assignment; the value lives only in the view model, never on the entity.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Same pattern as CrewFullName: stored locally rather than on the entity and notified on
        /// every assignment.
        /// </summary>
        public bool IsCrewLockVisible
        {
            get { return _isCrewLockVisible; }
            set
            {
                _isCrewLockVisible = value;
                RaisePropertyChanged(() => IsCrewLockVisible);
            }
        }
    }
}
