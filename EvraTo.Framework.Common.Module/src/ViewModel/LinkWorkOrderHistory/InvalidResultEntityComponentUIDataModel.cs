namespace EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory
{
    /// <summary>
    /// One message that explains why a list holds no valid result, e.g. an empty job history.
    /// </summary>
    public class InvalidResultEntityComponentUIDataModel
    {
        /// <summary>
        /// Creates the message with its identity; the description is set by the caller.
        /// </summary>
        public InvalidResultEntityComponentUIDataModel(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public string Description { get; set; }
    }
}
