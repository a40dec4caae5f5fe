/*
 * Wraps one TaskCompletionSource so one party can await a result that another party supplies later
 * through Signal, Cancel or Fault. Only the first completion takes effect, because later Try calls
 * are ignored. After Dispose, every member except Dispose throws ObjectDisposedException.
 */
#region using

using System;
using System.Threading.Tasks;

#endregion

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public partial class AsyncSignal<TResult> : IDisposable
    {
        private bool _disposed;
        private TaskCompletionSource<TResult> _tcs = new TaskCompletionSource<TResult>();
        public Task<TResult> WaitAsync()
        {
            if (_disposed) throw new ObjectDisposedException(nameof(AsyncSignal<TResult>));

            return _tcs.Task;
        }

        public void Signal(TResult result)
        {
            if (_disposed) throw new ObjectDisposedException(nameof(AsyncSignal<TResult>));

            _tcs.TrySetResult(result);
        }

        public void Cancel()
        {
            if (_disposed) throw new ObjectDisposedException(nameof(AsyncSignal<TResult>));

            if (!_tcs.Task.IsCompleted) _tcs.TrySetCanceled();
        }

        public void Fault(Exception ex)
        {
            if (_disposed) throw new ObjectDisposedException(nameof(AsyncSignal<TResult>));

            if (!_tcs.Task.IsCompleted) _tcs.TrySetException(ex);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // Dispose cancels a still-pending task first, so WaitAsync awaiters end with a
                // cancellation instead of waiting forever. Cancel must run before _disposed is
                // set, or its own check would throw.
                Cancel();
                _tcs = null;
                _disposed = true;
            }
        }
    }
}
