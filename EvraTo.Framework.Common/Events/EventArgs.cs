using System;

namespace EvraTo.Framework.Common.Events
{
    /// <summary>
    /// Placeholder for the event arguments that carry one value (written with the infrastructure).
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Creates the arguments with a value.
        /// </summary>
        public EventArgs(T data)
        {
            Data = data;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public T Data { get; }
    }
}
