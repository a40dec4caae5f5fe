using System;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// Awaiting helpers for service calls that may be cancelled.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Awaits the task; a cancellation ends it quietly instead of throwing.
        /// </summary>
        public static async Task WithCatchCancellation(this Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Awaits the task; a cancellation gives the result type's default instead of throwing.
        /// </summary>
        public static async Task<T> WithCatchCancellation<T>(this Task<T> task)
        {
            try
            {
                return await task;
            }
            catch (OperationCanceledException)
            {
                return default(T);
            }
        }
    }
}
