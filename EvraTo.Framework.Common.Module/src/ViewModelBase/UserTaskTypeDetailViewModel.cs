/*
 * Exposes a user task type definition for binding: its identifier, type and outcome numbers, title
 * and description, completion window, response data type, group and a flag for completion by the
 * user. Each property forwards to the wrapped Entity. When no Entity is wrapped, non-nullable ints
 * read 0, nullable ints and strings read null, and the flag reads false. Setters ignore
 * assignments without an Entity, mark the wrapper dirty only when object.Equals sees a change, and
 * raise PropertyChanged on every set to a live entity.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UserTaskTypeDetail entity class.
    /// </summary>
    public class UserTaskTypeDetailViewModel : BaseEntityWrapper<UserTaskTypeDetail>
    {
		#region " Entity Properties "
		/// <summary>
		/// Null while no entity is wrapped; assignments made then are dropped without notification.
		/// </summary>
		public string UTTIdentifier
        {
            get
            {
                return Entity == null ? null : Entity.UTTIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UTTIdentifier, value))
                    {
                        Entity.UTTIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UTTIdentifier);
                }
            }
        }

        public int TypeId
        {
            get
            {
                return Entity == null ? 0 : Entity.TypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// new int?() is a null int?, so without an entity this reads as null, unlike TypeId, which
        /// reads 0.
        /// </summary>
        public int? ResponseDataTypeId
        {
            get
            {
                return Entity == null ? new int?() : Entity.ResponseDataTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two int? values treats null and null as equal and a value
                    // and null as different, so 5 → null marks dirty but null → null does not.
                    if (!Equals(Entity.ResponseDataTypeId, value))
                    {
                        Entity.ResponseDataTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponseDataTypeId);
                }
            }
        }

        /// <summary>
        /// Nullable, so null is kept apart from 0; no range or sign check is applied, and any int,
        /// negative included, is written as given.
        /// </summary>
        public int? ToBeCompletedIn
        {
            get
            {
                return Entity == null ? new int?() : Entity.ToBeCompletedIn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToBeCompletedIn, value))
                    {
                        Entity.ToBeCompletedIn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToBeCompletedIn);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Title and Description are independent strings; nothing here requires either to be
        /// non-empty.
        /// </summary>
        public string Title
        {
            get
            {
                return Entity == null ? null : Entity.Title;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// A plain int, so any number is accepted; reading 0 without an entity cannot be told apart
        /// from an outcome of 0.
        /// </summary>
        public int OutcomeType
        {
            get
            {
                return Entity == null ? 0 : Entity.OutcomeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutcomeType, value))
                    {
                        Entity.OutcomeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutcomeType);
                }
            }
        }

        /// <summary>
        /// Reads false with no entity, so views bound to it treat an empty wrapper as not allowing
        /// completion by the user.
        /// </summary>
        public bool CanTaskBeMarkedCompletedByUser
        {
            get
            {
                return Entity == null ? false : Entity.CanTaskBeMarkedCompletedByUser;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CanTaskBeMarkedCompletedByUser, value))
                    {
                        Entity.CanTaskBeMarkedCompletedByUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanTaskBeMarkedCompletedByUser);
                }
            }
        }

        /// <summary>
        /// Null both when no entity is wrapped and when the entity has no group.
        /// </summary>
        public int? TaskTypeGroupId
        {
            get
            {
                return Entity == null ? new int?() : Entity.TaskTypeGroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskTypeGroupId, value))
                    {
                        Entity.TaskTypeGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskTypeGroupId);
                }
            }
        }
		#endregion

  }
}
