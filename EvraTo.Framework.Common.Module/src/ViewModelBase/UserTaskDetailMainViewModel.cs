/*
 * Wraps a UserTaskDetailMain object so a task's title, owner, priority, type, outcome document,
 * crew pool, API client ids and dates can be bound. Every property uses one setter shape: return
 * without an entity, write and call AddConditionalIsDirty only when the static Equals sees a
 * different value, then raise PropertyChanged on every call. DueDateUtc differs from the rest
 * because its setter first passes the value through OnDueDateUtcChanging, which cuts it to a bare
 * date, so both the comparison and the stored value use the trimmed date.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserTaskDetailMainViewModel : BaseEntityWrapper<UserTaskDetailMain>
    {
        #region Properties

        public bool IsAssignSeaferer
        {
            // Returns false when there is no entity, so a bound check box reads it as unset rather
            // than failing.
            get { return Entity != null && Entity.IsAssignSeaferer; }
            set
            {
                if (Entity == null) return;

                // Both booleans box, so Equals compares their values; writing the current value
                // does not mark the entity dirty.
                if (!Equals(Entity.IsAssignSeaferer, value))
                {
                    Entity.IsAssignSeaferer = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsAssignSeaferer);
            }
        }

        public string CrewPoolTeamId
        {
            get { return Entity?.CrewPoolTeamId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewPoolTeamId, value))
                {
                    Entity.CrewPoolTeamId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPoolTeamId);
            }
        }

        public string APIClientUserId
        {
            get { return Entity?.APIClientUserId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.APIClientUserId, value))
                {
                    Entity.APIClientUserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => APIClientUserId);
            }
        }

        public string APIClientId
        {
            get { return Entity?.APIClientId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.APIClientId, value))
                {
                    Entity.APIClientId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => APIClientId);
            }
        }

        public string AffectedCrewId
        {
            get { return Entity?.AffectedCrewId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.AffectedCrewId, value))
                {
                    Entity.AffectedCrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AffectedCrewId);
            }
        }

        public string CrewPoolId
        {
            get { return Entity?.CrewPoolId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewPoolId, value))
                {
                    Entity.CrewPoolId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewPoolId);
            }
        }

        public DateTime? DeleteAfterUtc
        {
            // The value is stored exactly as given, with its time and DateTimeKind; unlike
            // DueDateUtc it is not trimmed to a date.
            get { return Entity?.DeleteAfterUtc; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DeleteAfterUtc, value))
                {
                    Entity.DeleteAfterUtc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DeleteAfterUtc);
            }
        }

        public DateTime? DueDateUtc
        {
            // The getter returns whatever the entity holds. Only values that pass through the
            // setter are trimmed, so a loaded due date that has a time part is shown with that
            // time.
            get { return Entity?.DueDateUtc; }
            set
            {
                if (Entity == null) return;

                // Normalising before the comparison matters. If the entity holds midnight of some
                // day and the user picks 15:00 on the same day, the trimmed value equals the
                // stored one, so nothing is written and the entity is not marked dirty.
                OnDueDateUtcChanging(ref value);

                if (!Equals(Entity.DueDateUtc, value))
                {
                    Entity.DueDateUtc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DueDateUtc);
            }
        }

        public string OutcomeDocumentGroupTypeId
        {
            get { return Entity?.OutcomeDocumentGroupTypeId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OutcomeDocumentGroupTypeId, value))
                {
                    Entity.OutcomeDocumentGroupTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OutcomeDocumentGroupTypeId);
            }
        }

        public string OutcomeDocumentName
        {
            get { return Entity?.OutcomeDocumentName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OutcomeDocumentName, value))
                {
                    Entity.OutcomeDocumentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OutcomeDocumentName);
            }
        }

        public string OutcomeDocumentTypeId
        {
            get { return Entity?.OutcomeDocumentTypeId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OutcomeDocumentTypeId, value))
                {
                    Entity.OutcomeDocumentTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OutcomeDocumentTypeId);
            }
        }

        public int OutcomeType
        {
            // When Entity is null, ?? supplies 0, so 0 stands for both "no entity" and a stored 0;
            // TaskPriorityId and TaskTypeId behave the same way.
            get { return Entity?.OutcomeType ?? 0; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OutcomeType, value))
                {
                    Entity.OutcomeType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OutcomeType);
            }
        }

        public string ParentTaskId
        {
            get { return Entity?.ParentTaskId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ParentTaskId, value))
                {
                    Entity.ParentTaskId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ParentTaskId);
            }
        }

        /// <summary>
        /// Kept nullable, unlike OutcomeType, so null passes through unchanged and clearing a
        /// stored id counts as a change.
        /// </summary>
        public int? ResponseDataTypeId
        {
            get { return Entity?.ResponseDataTypeId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ResponseDataTypeId, value))
                {
                    Entity.ResponseDataTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ResponseDataTypeId);
            }
        }

        public string ServiceRecordId
        {
            get { return Entity?.ServiceRecordId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ServiceRecordId, value))
                {
                    Entity.ServiceRecordId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceRecordId);
            }
        }

        public bool TaskCanBeMarkedAsCompleteByUser
        {
            get { return Entity != null && Entity.TaskCanBeMarkedAsCompleteByUser; }
            set
            {
                if (Entity == null) return;

                // Like the other flags, this is compared by value, so re-assigning the same
                // setting leaves the dirty state alone.
                if (!Equals(Entity.TaskCanBeMarkedAsCompleteByUser, value))
                {
                    Entity.TaskCanBeMarkedAsCompleteByUser = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskCanBeMarkedAsCompleteByUser);
            }
        }

        public string TaskId
        {
            get { return Entity?.TaskId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TaskId, value))
                {
                    Entity.TaskId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskId);
            }
        }

        public string TaskOwnerId
        {
            get { return Entity?.TaskOwnerId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TaskOwnerId, value))
                {
                    Entity.TaskOwnerId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskOwnerId);
            }
        }

        /// <summary>
        /// A priority of 0 cannot be told apart from a missing entity through this getter.
        /// </summary>
        public int TaskPriorityId
        {
            get { return Entity?.TaskPriorityId ?? 0; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TaskPriorityId, value))
                {
                    Entity.TaskPriorityId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskPriorityId);
            }
        }

        public string TaskTitle
        {
            get { return Entity?.TaskTitle; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TaskTitle, value))
                {
                    Entity.TaskTitle = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTitle);
            }
        }

        public int TaskTypeId
        {
            get { return Entity?.TaskTypeId ?? 0; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TaskTypeId, value))
                {
                    Entity.TaskTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTypeId);
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Trims the incoming value in place through ref, so the caller compares and stores the
        /// trimmed date. Date keeps the calendar day as written, with no time-zone conversion, and
        /// SpecifyKind then marks the result Unspecified even if it arrived as Utc or Local. For
        /// example, a Utc value at 23:30 becomes midnight of that same day with Kind Unspecified.
        /// </summary>
        private void OnDueDateUtcChanging(ref DateTime? value)
        {
            // A null due date passes through untouched, so clearing the date still reaches the
            // entity as null.
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        #endregion
    }
}
