using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Messaging
{
    /// <summary>
    /// Sent through the messenger when the selected item of a list changes.
    /// </summary>
    public class SelectionMessage<TEntity> : MessageBase
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        /// <param name="selectedItem">The item now selected, or null.</param>
        /// <param name="contextId">The id of the navigation context of the list.</param>
        /// <param name="sender">The object that sends the message.</param>
        public SelectionMessage(TEntity selectedItem, string contextId, object sender = null)
            : base(sender)
        {
            SelectedItem = selectedItem;
            ContextId = contextId;
        }

        /// <summary>
        /// Gets the item now selected.
        /// </summary>
        public TEntity SelectedItem { get; private set; }

        /// <summary>
        /// Gets the id of the navigation context of the list.
        /// </summary>
        public string ContextId { get; private set; }
    }
}
