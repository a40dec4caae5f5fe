using System;

namespace EvraTo.Framework.Common.Events
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public EventArgs(T data)
        {
            Data = data;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public T Data { get; private set; }
    }
}
