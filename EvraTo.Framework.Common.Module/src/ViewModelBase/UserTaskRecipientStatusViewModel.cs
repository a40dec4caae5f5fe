/*
 * Wraps a recipient's status on a user task: task id, recipient id, a numeric status id and
 * free-text notes. Each property forwards to the wrapped Entity, with a default of null or 0 when
 * there is none. Setters write the value and mark the wrapper dirty only when object.Equals sees a
 * change, and they raise PropertyChanged on every set to a live entity.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UserTaskRecipientStatus entity class.
    /// </summary>
    public class UserTaskRecipientStatusViewModel : BaseEntityWrapper<UserTaskRecipientStatus>
    {

		#region " Entity Properties "
		/// <summary>
		/// An assignment made while Entity is null is dropped and raises no PropertyChanged, so set
		/// values only after an entity is wrapped.
		/// </summary>
		public string TaskId
        {
            get
            {
                return Entity == null ? null : Entity.TaskId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskId, value))
                    {
                        Entity.TaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskId);
                }
            }
        }

        /// <summary>
        /// Compared by string content, so reassigning an equal id raises PropertyChanged without
        /// marking the entity dirty.
        /// </summary>
        public string RecipientId
        {
            get
            {
                return Entity == null ? null : Entity.RecipientId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecipientId, value))
                    {
                        Entity.RecipientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecipientId);
                }
            }
        }

        /// <summary>
        /// Reads 0 without an entity; int also defaults to 0, so an empty wrapper and a status id
        /// of 0 look the same to bindings.
        /// </summary>
        public int RecipientStatusId
        {
            get
            {
                return Entity == null ? 0 : Entity.RecipientStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecipientStatusId, value))
                    {
                        Entity.RecipientStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecipientStatusId);
                }
            }
        }

        /// <summary>
        /// Notes text; null and empty differ under Equals, so clearing from null to empty marks the
        /// entity dirty.
        /// </summary>
        public string RecipientNotes
        {
            get
            {
                return Entity == null ? null : Entity.RecipientNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecipientNotes, value))
                    {
                        Entity.RecipientNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecipientNotes);
                }
            }
        }
        #endregion Ends

        protected async override Task<UpdateResponse<UserTaskRecipientStatus>> ExecuteSave(UserTaskRecipientStatus entity, CancellationToken token)
        {
            bool result = false;
            try
            {
            }
            catch (System.OperationCanceledException)
            {
            }

            if (result)
            {
                return new UpdateResponse<UserTaskRecipientStatus>
                {
                    Result = Entity
                };
            }
            return null;
        }
    }
}
