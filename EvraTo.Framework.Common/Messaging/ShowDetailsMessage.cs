using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Messaging
{
    /// <summary>
    /// Sent through the messenger to ask for the details of an entity to be shown;
    /// <see cref="ContextId"/> names the navigation context the request came from.
    /// </summary>
    public class ShowDetailsMessage<TEntity> : MessageBase
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        public ShowDetailsMessage(TEntity entity, string contextId, string viewName)
        {
            Entity = entity;
            ContextId = contextId;
            ViewName = viewName;
        }

        /// <summary>
        /// Gets the entity whose details are to be shown.
        /// </summary>
        public TEntity Entity { get; private set; }

        /// <summary>
        /// Gets the id of the navigation context the request was made in.
        /// </summary>
        public string ContextId { get; private set; }

        /// <summary>
        /// Gets the name of the view that shows the details; empty for the default one.
        /// </summary>
        public string ViewName { get; private set; }
    }
}
