using System;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Hands failures to the logger, which records them and alerts the user.
    /// </summary>
    public class ErrorHandlingService : IErrorHandlingService
    {
        private readonly ILoggerService _logger;

        /// <summary>
        /// Creates the service over a logger.
        /// </summary>
        public ErrorHandlingService(ILoggerService logger)
        {
            _logger = logger;
        }

        /// <inheritdoc />
        public void HandleError(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            var inner = exception is AggregateException aggregate ? aggregate.Flatten().InnerException ?? exception : exception;
            if (inner is OperationCanceledException)
            {
                return;
            }

            _logger?.Error(inner.Source, inner.Message, inner);
        }
    }
}
