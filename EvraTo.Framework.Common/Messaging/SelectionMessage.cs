namespace EvraTo.Framework.Common.Messaging
{
    /// <summary>
    /// Placeholder for the selection message (written with the infrastructure): an item selected in the view of
    /// a navigation context.
    /// </summary>
    /// <typeparam name="T">The type of the selected item.</typeparam>
    public class SelectionMessage<T>
    {
        /// <summary>
        /// Creates the message.
        /// </summary>
        public SelectionMessage(T selectedItem, string contextId)
        {
            SelectedItem = selectedItem;
            ContextId = contextId;
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        public T SelectedItem { get; }

        /// <summary>
        /// Gets the identifier of the navigation context the selection was made in.
        /// </summary>
        public string ContextId { get; }
    }
}
