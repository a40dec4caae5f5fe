// Stand-in for Prism's ThreadOption: where a subscriber is called.
namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>
    /// The thread on which a subscriber's action runs.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>On the publisher's thread, during Publish.</summary>
        PublisherThread,

        /// <summary>On the thread that created the event aggregator (the UI thread).</summary>
        UIThread,

        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
