using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// Change in the Option choice for selected external payment.
    /// </summary>
    public class SelectionChangedMessage : MessageBase
    {
        /// <summary>
        /// Public field, not a property, so it raises no change notification and cannot be bound
        /// to; the sender and receivers must agree on its type.
        /// </summary>
        public object MessageObject;

        public bool IsSelected;

        public SelectionChangedMessage(object messageObject, bool isSelected)
        {
            this.MessageObject = messageObject;
            this.IsSelected = isSelected;
        }
    }
}
