using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Messaging
{
    /// <summary>
    /// Sent through the messenger when an entity was added, changed or removed, so that the lists
    /// that show it can refresh; <see cref="ContextId"/> names the navigation context it came from.
    /// </summary>
    public class EntityChangedMessage<TEntity> : MessageBase
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        public EntityChangedMessage(TEntity entity, ChangeTypes changeType, string contextId = null)
        {
            Entity = entity;
            ChangeType = changeType;
            ContextId = contextId;
        }

        /// <summary>
        /// Gets the entity that changed.
        /// </summary>
        public TEntity Entity { get; private set; }

        /// <summary>
        /// Gets what happened to the entity.
        /// </summary>
        public ChangeTypes ChangeType { get; private set; }

        /// <summary>
        /// Gets the id of the navigation context the change was made in.
        /// </summary>
        public string ContextId { get; private set; }
    }
}
