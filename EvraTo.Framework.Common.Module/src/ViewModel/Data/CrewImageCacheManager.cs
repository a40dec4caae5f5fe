using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Directory = System.IO.Directory;
using EvraTo.Contracts.Custom.Document;
using Point = System.Drawing.Point;
using GalaSoft.MvvmLight.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Singleton that downloads crew photos, writes them as JPEG files under a local folder and
    /// hands them out as frozen bitmaps. All state is mutated on the UI dispatcher, so the
    /// collections need no locking.
    /// </summary>
    public class CrewImageCacheManager
    {
        private CancellationTokenSource _cancelationTokenSource;
        private static IViewModelService _vmService;
        #region Singleton

        private static CrewImageCacheManager _instance;
        private static IViewModelService VMService => _vmService ?? (_vmService = ServiceLocator.Current.GetInstance<IViewModelService>());
        public static CrewImageCacheManager Instance => _instance ?? (_instance = new CrewImageCacheManager());

        static CrewImageCacheManager()
        {
            // Instance is created lazily on first access; ClearCache sets this back to null, so a
            // later access after exit cleanup builds a fresh, empty instance.
            _instance = null;

            // The static constructor may run on any thread; the Exit event is hooked on the UI
            // thread, where Application.Current is available.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Application.Current.Exit += OnAppExit;
            });
        }

        private CrewImageCacheManager()
        {
            _pendingRequest = new Queue<string>();
            _cache = new Dictionary<string, string>();
            _pendingCallbacks = new Dictionary<string, Action<ImageSource>>();
            _runningRequest = new List<string>();
        }
        #endregion
        // Requests currently being processed.
        private List<string> _runningRequest = null;

        // Queue for pending requests to be processed.
        private Queue<string> _pendingRequest = null;

        // Dictionary to store crew IDs and their corresponding image paths.
        private Dictionary<string, string> _cache = null;

        // Callbacks for each request, to be invoked when the image is retrieved.
        private Dictionary<string, Action<ImageSource>> _pendingCallbacks = null;

        /// <summary>
        /// Thread-safe method to fetch an image from the cache if it exists.
        /// </summary>
        /// <param name="crewId"></param>
        /// <param name="onCompleted"></param>
        public void FetchImageIfNotInCacheThreadSafe(string crewId, Action<ImageSource> onCompleted)
        {
            // Check if the crewId is empty or null
            if (string.IsNullOrWhiteSpace(crewId) || onCompleted == null)
                return;

            // Marshals to the UI thread so the queue, running list, cache and callback map are
            // only touched from one thread, and callbacks run on the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => FetchImageIfNotInCacheInternalAsync(crewId, onCompleted));
        }

        /// <summary>
        /// Internal method to fetch an image from the cache if it exists.
        /// </summary>
        /// <param name="crewId"></param>
        /// <param name="onCompleted"></param>
        private async void FetchImageIfNotInCacheInternalAsync(string crewId, Action<ImageSource> onCompleted)
        {
            // Check if the image is already in the cache.
            if (_cache != null && _cache.ContainsKey(crewId))
            {
                string crewImageFilePath = _cache[crewId];
                // A cached path whose file was deleted (for example by exit cleanup) is treated as
                // a miss: the entry is dropped and the lookup reruns, which then downloads again.
                if (!string.IsNullOrWhiteSpace(crewImageFilePath) && File.Exists(crewImageFilePath))
                {
                    BitmapImage crewImage = await GetCrewImageFromCacheAsync(crewId);
                    if (onCompleted != null)
                    {
                        onCompleted(crewImage);
                    }
                }
                else
                {
                    // If the file path is invalid or the file doesn't exist, remove the cache entry.
                    if (_cache != null && _cache.ContainsKey(crewId))
                    {
                        _cache.Remove(crewId);
                        // Runs only once per stale entry, because the entry is removed first, so
                        // the rerun takes the download or queue branch.
                        FetchImageIfNotInCacheInternalAsync(crewId, onCompleted); // Recursively call the method to rerun the logic as the cahe has removed.
                    }
                }
            }
            // Check if the maximum number of running requests has been reached.
            else if (!_runningRequest.Contains(crewId) && _runningRequest.Count >= CacheManagerConfig.MAX_RUNNING_PROCESS)
            {
                // If the request is not being processed yet and the maximum number of running requests has been reached, queue the request.
                AddingEntryOfCallbackByRequestId(crewId, onCompleted);
                // Over the limit the callback is stored now and the id queued; it is resumed by
                // ExecuteNextRequestFromQueueIfExist when a running download ends.
                AddRequestToQueue(crewId);
            }
            // Proceed with running the process.
            else
            {
                // Register the callback; if the request is not yet being processed, add it to the running requests and proceed with downloading and caching the image.
                AddingEntryOfCallbackByRequestId(crewId, onCompleted);
                // A second request for an id already downloading only adds its callback; the
                // running request will invoke all combined callbacks when it finishes.
                if (_runningRequest != null && !_runningRequest.Contains(crewId))
                {
                    _runningRequest.Add(crewId);

                    string crewImagePath = await RunCrewImageProcessAsync(crewId);

                    // Update the image path in the cache.
                    if (_cache != null && !string.IsNullOrWhiteSpace(crewImagePath))
                    {
                        // A failed download or save leaves no cache entry, so callbacks receive
                        // null and the next request for this id tries the network again.
                        _cache[crewId] = crewImagePath;
                    }

                    if (_runningRequest != null)
                    {
                        _runningRequest.Remove(crewId);
                    }

                    // Once processing is Complete, Retrieve the image from the cache and invoke the stored callback.
                    BitmapImage crewImage = await GetCrewImageFromCacheAsync(crewId);
                    // Callbacks are invoked after the running entry is removed, so a callback that
                    // asks for the same id hits the cache instead of being merged.
                    OnCrewImageProcessSendCallbacks(crewImage, crewId);

                    // Execute the next request in the queue if there is one.
                    ExecuteNextRequestFromQueueIfExist();
                }
            }
        }

        private void AddRequestToQueue(string crewId)
        {
            // If the crew ID is not already in the queue, add it.
            if (_pendingRequest != null && !_pendingRequest.Contains(crewId))
            {
                _pendingRequest.Enqueue(crewId);
            }
        }

        private async Task<string> RunCrewImageProcessAsync(string crewId)
        {
            // Download image.
            Stream byteStream = await GetCrewImageOverNetworkAsync(crewId).ConfigureAwait(false);

            // Cache the image by saving it locally.
            string crewImagePath = null;
            if (byteStream != null)
            {
                crewImagePath = SaveJpegImage(byteStream, crewId);
            }
            return crewImagePath;
        }

        private void OnCrewImageProcessSendCallbacks(ImageSource crewImage, string crewId)
        {
            // Invoke the callback with the downloaded image.
            if (_pendingCallbacks != null && _pendingCallbacks.ContainsKey(crewId))
            {
                var callback = _pendingCallbacks[crewId];
                callback?.Invoke(crewImage);
                // Removed after invoking so a request arriving during the callbacks starts a new
                // callback list instead of being lost.
                _pendingCallbacks.Remove(crewId);
            }
        }

        private void ExecuteNextRequestFromQueueIfExist()
        {
            // Check if there are any pending requests in the queue.
            if (_pendingRequest != null && _pendingRequest.Any())
            {
                // Dequeue the next request and process it.
                string crewId = _pendingRequest.Dequeue();

                // Retrieve the appropriate callback for the request.
                Action<ImageSource> callback = (img) => { };
                // A queued id may have no callback left; an empty action keeps the rerun valid.
                if (_pendingCallbacks != null && _pendingCallbacks.ContainsKey(crewId))
                {
                    callback = _pendingCallbacks[crewId];
                    _pendingCallbacks.Remove(crewId);
                }

                // Start processing the request.
                bool wasRunning = _runningRequest.Contains(crewId);
                FetchImageIfNotInCacheInternalAsync(crewId, callback);

                // A cached or already running id starts no download, so move on to the next one.
                if ((wasRunning || !_runningRequest.Contains(crewId)) && _runningRequest.Count < CacheManagerConfig.MAX_RUNNING_PROCESS)
                {
                    ExecuteNextRequestFromQueueIfExist();
                }
            }
        }

        private void AddingEntryOfCallbackByRequestId(string crewId, Action<ImageSource> onCompleted)
        {
            if (_pendingCallbacks != null && !_pendingCallbacks.ContainsKey(crewId))
            {
                _pendingCallbacks.Add(crewId, onCompleted);
            }
            else if (_pendingCallbacks != null && _pendingCallbacks.ContainsKey(crewId))
            {
                // Delegate combination, so every caller waiting on the same crew id is notified
                // once by a single download.
                _pendingCallbacks[crewId] += onCompleted;
            }
        }

        /// <summary>
        /// Asynchronously retrieves a cached crew image
        /// </summary>
        private Task<BitmapImage> GetCrewImageFromCacheAsync(string crewId)
        {
            // Decoding runs on a pool thread; the image is frozen so it can be used on the UI
            // thread.
            return Task.Run(() => GetCrewImageFromCache(crewId));
        }

        /// <summary>
        /// Retrieves a cached crew image
        /// </summary>
        private BitmapImage GetCrewImageFromCache(string crewId)
        {
            BitmapImage bitmapImage = null;

            if (_cache != null && _cache.ContainsKey(crewId))
            {
                string crewImagePath = _cache[crewId];
                if (!string.IsNullOrWhiteSpace(crewImagePath))
                {
                    // Try to create the BitmapImage and Freeze it.
                    try
                    {
                        bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad reads the whole file during EndInit, so the file is not held open
                        // and can be deleted at exit.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                        bitmapImage.UriSource = new Uri(crewImagePath);
                        // Decoding at 100 x 100 limits memory per photo regardless of the source
                        // resolution.
                        bitmapImage.DecodePixelWidth = CacheManagerConfig.IMAGE_WIDTH;
                        bitmapImage.DecodePixelHeight = CacheManagerConfig.IMAGE_HEIGHT;
                        bitmapImage.EndInit();
                        if (bitmapImage.CanFreeze)
                        {
                            bitmapImage.Freeze();
                        }
                    }
                    catch { }
                }
            }

            return bitmapImage;
        }

        /// <summary>
        /// Retrieves the crew image.
        /// </summary>
        /// <param name="crewId">The crew identifier.</param>
        /// <returns></returns>
        private async Task<Stream> GetCrewImageOverNetworkAsync(string crewId)
        {
            if (!string.IsNullOrWhiteSpace(crewId))
            {
                ShipSureDocumentDownloadResponse result = null;
                try
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.GetCrewImage(new ShipSureDocumentDownloadRequest
                    {
                        Identifier = crewId,
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                // Cancellation at app exit or an unsuccessful response both give null, which means
                // no file is saved and no cache entry is made.
                if (result?.OperationSuccess == true)
                {
                    return result.ByteStream;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the image to a JPEG file and returns the file path.
        /// </summary>
        private string SaveJpegImage(Stream byteStream, string crewId)
        {
            string crewImagePath = null;
            bool success = false;

            // Validate existance of directory.
            if (Directories.EnsureDirectoryExists(CacheManagerConfig.DEFAULT_FOLDER_PATH, VMService.LoggerService))
            {
                success = true;

                // Create an image file.
                crewImagePath = Path.Combine(CacheManagerConfig.DEFAULT_FOLDER_PATH, $"{crewId}{CacheManagerConfig.IMAGE_FILE_EXTENSION}");
                try
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(byteStream);
                    image.Save(crewImagePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch
                {
                    success = false;
                }
            }

            return success ? crewImagePath : null;
        }

        public void RemoveCrewImageFromCache(string crewId)
        {
            if (!string.IsNullOrWhiteSpace(crewId) && _cache != null && _cache.ContainsKey(crewId))
            {
                _cache.Remove(crewId);
            }
        }

        #region Cancellation token handling
        protected CancellationToken GetCurrentCancellationToken()
        {
            var source = _cancelationTokenSource;
            if ((source != null) && !source.IsCancellationRequested)
                return _cancelationTokenSource.Token;


            // A new source is created when none exists or the previous one was cancelled, so
            // requests after cancellation still get a live token.
            return CreateCurrentCancelationToken();
        }


        protected CancellationToken CreateCurrentCancelationToken()
        {

            _cancelationTokenSource = new CancellationTokenSource();
            _cancelationTokenSource.Token.ThrowIfCancellationRequested();
            return _cancelationTokenSource.Token;

        }


        private void ReleaseCurrentCancelationToken()
        {
            var source = _cancelationTokenSource;
            if ((source != null) && !source.IsCancellationRequested)
            {
                _cancelationTokenSource = null;
                // Cancels in-flight downloads at exit; the field is cleared first so
                // GetCurrentCancellationToken will not hand out the disposed source.
                source.Cancel(true);
                source.Dispose();

            }

        }
        #endregion

        /// <summary>
        /// Handler for app exiting.
        /// </summary>
        private static void OnAppExit(object sender, ExitEventArgs e)
        {
            // dispose all crew image in cache.
            if (_instance != null)
            {
                Instance.ClearCache();
            }

            // cleaning up last session cache
            CleanUpPreviousCacheFiles();
        }

        /// <summary>
        /// Cleaning up file based caches.
        /// </summary>
        private static void CleanUpPreviousCacheFiles()
        {
            // Cleaning up the files from local disk.
            if (Directory.Exists(CacheManagerConfig.DEFAULT_FOLDER_PATH))
            {
                List<string> files = Directory.GetFiles(CacheManagerConfig.DEFAULT_FOLDER_PATH)
                    .Select(filePath => new FileInfo(filePath))
                    .Where(file => object.Equals(file.Extension.ToLower(), CacheManagerConfig.IMAGE_FILE_EXTENSION))
                    .Select(fileInfo => fileInfo.FullName)
                    .ToList();

                foreach (string filePath in files)
                {
                    File.Delete(filePath);
                }
            }
        }

        private void ClearCache()
        {
            // Release the token before clearing out the cache.
            ReleaseCurrentCancelationToken();

            if (_pendingRequest != null)
            {
                _pendingRequest.Clear();
                _pendingRequest = null;
            }

            if (_pendingCallbacks != null)
            {
                _pendingCallbacks.Clear();
                _pendingCallbacks = null;
            }

            if (_cache != null)
            {
                _cache.Clear();
                _cache = null;
            }

            // The running-request list is not nulled here, while the other collections are; code
            // that runs after this must tolerate null queue, callbacks and cache.
            _instance = null;
        }

        private static class CacheManagerConfig
        {
            public static readonly int MAX_RUNNING_PROCESS = 35;
            public static readonly string DEFAULT_FOLDER_PATH = Path.Combine(Directories.GetLocalDirectory(), "CrewImages");
            public static readonly string IMAGE_FILE_EXTENSION = ".jpeg";
            public static readonly int IMAGE_WIDTH = 100;
            public static readonly int IMAGE_HEIGHT = 100;
        }
    }
}
