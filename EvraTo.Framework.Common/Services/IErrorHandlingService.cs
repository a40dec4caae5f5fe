using System;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Handles the failures of work that nobody awaits (logged and shown to the user).
    /// </summary>
    public interface IErrorHandlingService
    {
        /// <summary>
        /// Handles a failure.
        /// </summary>
        /// <param name="exception">The failure.</param>
        void HandleError(Exception exception);
    }
}
