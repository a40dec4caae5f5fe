using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Interfaces;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Implementations;

internal partial class LookupCache<T> : ILookupCache<T>, IDisposable
{
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
    private readonly double _cacheDurationHours;
    private readonly string _lookupName;
    private readonly Func<CancellationToken, Task<System.Collections.Generic.List<T>>> _loadDataFunc;
    private Task<System.Collections.Generic.List<T>>? _ongoingFetchTask;
    private System.Threading.Timer? _invalidateTimer;
    private readonly object _timerLock = new object();

    // Payload: GZip-compressed JSON text (nullable = “invalid/not yet loaded”)
    private byte[]? _compressedJsonCache;

    private bool _disposed = false;

    public LookupCache(string lookupName,
    Func<CancellationToken, Task<System.Collections.Generic.List<T>>> loadDataFunc,
    double cacheDurationHours)
    {
        if (loadDataFunc == null) throw new ArgumentNullException(nameof(loadDataFunc));
        if (cacheDurationHours <= 0) throw new ArgumentOutOfRangeException("cacheDurationHours must be > 0");

        _lookupName = lookupName;
        _loadDataFunc = loadDataFunc;
        _cacheDurationHours = cacheDurationHours;
    }

    /// <summary>
    /// Cache-aside read: load-on-demand, deserialize per call.
    /// </summary>
    public async Task<System.Collections.Generic.List<T>> GetAsync(CancellationToken cancellationToken)
    {
        return await GetAsyncInternal(false, cancellationToken);
    }

    public async Task LoadAsync(CancellationToken cancellationToken)
    {
        await GetAsyncInternal(true, cancellationToken);
    }

    /// <summary>
    /// With onlyLoadCache set, the data is warmed into the cache and null is returned instead of a
    /// list.
    /// </summary>
    private async Task<System.Collections.Generic.List<T>> GetAsyncInternal(bool onlyLoadCache, CancellationToken cancellationToken)
    {
        ThrowIfDisposed();

        // Cancellation before the lock is acquired throws without touching any state.
        await _semaphore.WaitAsync(cancellationToken);

        Task<System.Collections.Generic.List<T>> ongoingFetchTask;
        try
        {
            // HIT: cache has payload → return immediately.
            if (_compressedJsonCache != null && !onlyLoadCache)
            {
                // Each hit deserializes a fresh list, so a caller can modify its copy without
                // affecting other callers or the cache.
                var jsonDecompressed = Decompress(_compressedJsonCache);
                return JsonConvert.DeserializeObject<System.Collections.Generic.List<T>>(jsonDecompressed);
            }
            //cache is present and caller only wants it loaded
            else if (_compressedJsonCache != null && onlyLoadCache)
            {
                return null;
            }

            // Ongoing fetch: if another caller already started it, await that same Task.
            if (_ongoingFetchTask != null)
            {
                ongoingFetchTask = _ongoingFetchTask;
            }
            else
            {
                // Start the actual fetch (one in-flight call to loadDataFunc).
                ongoingFetchTask = _loadDataFunc(CancellationToken.None);
                _ongoingFetchTask = ongoingFetchTask; // publish in-flight
            }
        }
        finally
        {
            _semaphore.Release();
        }

        // Await outside the semaphore so other callers can attach to _ongoingFetchTask meanwhile.
        System.Collections.Generic.List<T> data;
        try
        {
            // Callers that attached to an in-flight fetch all receive that fetch's result or its
            // exception, unless their own token is cancelled first.
            var cancelled = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => cancelled.TrySetCanceled()))
                await Task.WhenAny(ongoingFetchTask, cancelled.Task).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            data = await ongoingFetchTask.ConfigureAwait(false);
        }
        catch
        {
            // a failed fetch must not stay published, so the next caller retries
            if (ongoingFetchTask.IsFaulted || ongoingFetchTask.IsCanceled)
                Interlocked.CompareExchange(ref _ongoingFetchTask, null, ongoingFetchTask);
            throw;
        }

        // If this wait is cancelled, the data already fetched is not cached and _ongoingFetchTask
        // stays set to the completed task.
        await _semaphore.WaitAsync(cancellationToken);
        try
        {
            // Serialize and compress current data.
            _ongoingFetchTask = null; // clear in-flight marker
            // A null result is cached as an empty list, so it counts as loaded and is not fetched
            // again until expiry.
            var json = JsonConvert.SerializeObject(data ?? new System.Collections.Generic.List<T>());
            _compressedJsonCache = Compress(json);

            // Schedule (or reschedule) invalidation from NOW.
            StartOrResetTimer();

            // Serve the same thing any late callers would see: fresh deserialize from cache.
            if (!onlyLoadCache)
            {
                var jsonDecompressed = Decompress(_compressedJsonCache);
                return JsonConvert.DeserializeObject<System.Collections.Generic.List<T>>(jsonDecompressed);
            }

            return null;
        }
        finally
        {
            _semaphore.Release();
        }
    }

    public void Invalidate()
    {
        ThrowIfDisposed();

        // keep it simple: serialize invalidation ops
        _semaphore.Wait();
        try
        {
            _compressedJsonCache = null;
            StopAndDisposeTimer();
        }
        finally
        {
            _semaphore.Release();
        }
    }

    private void StartOrResetTimer()
    {
        lock (_timerLock)
        {
            if (_invalidateTimer == null)
            {
                // One-shot timer with no period: after it fires, the next load re-arms it.
                _invalidateTimer = new System.Threading.Timer(TimerCallback, null, TimeSpan.FromHours(_cacheDurationHours), Timeout.InfiniteTimeSpan);
            }
            else
            {
                _invalidateTimer.Change(TimeSpan.FromHours(_cacheDurationHours), Timeout.InfiniteTimeSpan);
            }
        }
    }

    private void StopAndDisposeTimer()
    {
        lock (_timerLock)
        {
            if (_invalidateTimer != null)
            {
                _invalidateTimer.Dispose();
                _invalidateTimer = null;
            }
        }
    }

    public void Dispose()
    {
        // After dispose, public calls throw from ThrowIfDisposed.
        if (_disposed) return;
        _semaphore.Dispose();
        StopAndDisposeTimer();
        _disposed = true;
    }

    private static byte[] Compress(string text)
    {
        // Deterministic: Encoding.UTF8 has no BOM
        var bytes = Encoding.UTF8.GetBytes(text);
        using var ms = new MemoryStream(bytes);
        using var outMs = new MemoryStream();
        // The GZip stream must be closed before ToArray is called, or the trailing compressed
        // block is missing from the output.
        using (var gz = new GZipStream(outMs, CompressionMode.Compress))
            ms.CopyTo(gz);

        return outMs.ToArray();
    }

    private static string Decompress(byte[] data)
    {
        using var ms = new MemoryStream(data);
        using var outMs = new MemoryStream();
        using (var gz = new GZipStream(ms, CompressionMode.Decompress))
            gz.CopyTo(outMs);

        return Encoding.UTF8.GetString(outMs.ToArray());
    }

    /// <summary>
    /// The expiry timer drops the cached payload; the next read reloads it.
    /// </summary>
    private void TimerCallback(object state)
    {
        if (_disposed)
        {
            return;
        }

        try
        {
            Invalidate();
        }
        catch (ObjectDisposedException)
        {
            // Disposed while the timer was firing: nothing left to drop.
        }
    }

    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(LookupCache<T>), $"The lookup cache '{_lookupName}' has been disposed.");
        }
    }
}
