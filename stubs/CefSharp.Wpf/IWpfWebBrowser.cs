// Stand-in for CefSharp.Wpf's IWpfWebBrowser: the browser as view models hold it, with the members this tree calls.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CefSharp.Wpf
{
    public interface IWpfWebBrowser : IDisposable
    {
        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        event EventHandler<LoadErrorEventArgs> LoadError;

        event EventHandler<JavascriptMessageReceivedEventArgs> JavascriptMessageReceived;

        bool IsBrowserInitialized { get; }

        IDownloadHandler DownloadHandler { get; set; }

        IResourceRequestHandlerFactory ResourceRequestHandlerFactory { get; set; }

        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        ICommand CleanupCommand { get; }

        void Load(string url);

        void LoadUrl(string url);

        Task<bool> LoadUrlAsync(string url);

        IFrame GetMainFrame();

        /// <summary>
        /// These two are interface members here, but in CefSharp they are extension methods on
        /// IWebBrowser, not members an implementation supplies.
        /// </summary>
        void ExecuteScriptAsync(string script);

        void ExecuteScriptAsyncWhenPageLoaded(string script);

        Task<JavascriptResponse> EvaluateScriptAsync(string script);

        Task<bool> PrintToPdfAsync(string path);
    }
}
