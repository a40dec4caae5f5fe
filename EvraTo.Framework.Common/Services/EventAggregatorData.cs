namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// A recorded event-aggregator subscription: the event, the view model that subscribed and its token.
    /// </summary>
    public class EventAggregatorData
    {
        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// Gets or sets the name of the view model that subscribed.
        /// </summary>
        public string ViewModelName { get; set; }

        /// <summary>
        /// Gets or sets the subscription token.
        /// </summary>
        public object Token { get; set; }
    }
}
