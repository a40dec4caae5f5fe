// Stand-in for CefSharp.Wpf's ChromiumWebBrowser: a plain browser control over WPF's WebBrowser (no Chromium engine).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWpfWebBrowser
    {
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            nameof(Address), typeof(string), typeof(ChromiumWebBrowser),
            new PropertyMetadata(null, OnAddressChanged));

        private readonly WebBrowser _host;
        private readonly BrowserFrame _mainFrame;
        private readonly JavascriptObjectRepository _javascriptObjectRepository = new JavascriptObjectRepository();
        private readonly Queue<string> _scriptsWaitingForLoad = new Queue<string>();
        private bool _isLoading;
        private bool _isNavigatingFromCode;
        private ICommand _cleanupCommand;

        public ChromiumWebBrowser()
        {
            _mainFrame = new BrowserFrame(this);
            _host = new WebBrowser();
            _host.Navigating += OnHostNavigating;
            _host.LoadCompleted += OnHostLoadCompleted;
            Content = _host;
        }

        public ChromiumWebBrowser(string address)
            : this()
        {
            Address = address;
        }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<LoadErrorEventArgs> LoadError;

        /// <summary>Never raised: pages shown by the stand-in have no channel to post messages to the host.</summary>
        public event EventHandler<JavascriptMessageReceivedEventArgs> JavascriptMessageReceived;

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public bool IsDisposed { get; private set; }

        public bool IsBrowserInitialized
        {
            get { return !IsDisposed; }
        }

        public IDownloadHandler DownloadHandler { get; set; }

        public IResourceRequestHandlerFactory ResourceRequestHandlerFactory { get; set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public ICommand CleanupCommand
        {
            get { return _cleanupCommand ?? (_cleanupCommand = new DisposeCommand(this)); }
        }

        public IJavascriptObjectRepository JavascriptObjectRepository
        {
            get { return _javascriptObjectRepository; }
        }

        public void Load(string url)
        {
            LoadUrl(url);
        }

        /// <summary>Navigates to the address, keeping any binding on Address; the same address loads again.</summary>
        public void LoadUrl(string url)
        {
            if (string.Equals(Address, url, StringComparison.Ordinal))
            {
                Navigate(url);
            }
            else
            {
                SetCurrentValue(AddressProperty, url);
            }
        }

        /// <summary>Navigates to the address; the task ends with true when the page has loaded, false when the load failed.</summary>
        public Task<bool> LoadUrlAsync(string url)
        {
            if (IsDisposed || string.IsNullOrWhiteSpace(url))
            {
                return Task.FromResult(false);
            }

            var completion = new TaskCompletionSource<bool>();
            EventHandler<LoadingStateChangedEventArgs> loaded = null;
            EventHandler<LoadErrorEventArgs> failed = null;
            loaded = (sender, e) =>
            {
                if (!e.IsLoading)
                {
                    LoadingStateChanged -= loaded;
                    LoadError -= failed;
                    completion.TrySetResult(true);
                }
            };
            failed = (sender, e) =>
            {
                LoadingStateChanged -= loaded;
                LoadError -= failed;
                completion.TrySetResult(false);
            };
            LoadingStateChanged += loaded;
            LoadError += failed;
            LoadUrl(url);
            return completion.Task;
        }

        public IFrame GetMainFrame()
        {
            return IsDisposed ? null : _mainFrame;
        }

        public void ExecuteScriptAsync(string script)
        {
            EvaluateScriptAsync(script);
        }

        public void ExecuteScriptAsyncWhenPageLoaded(string script)
        {
            if (!_isLoading && _host.Document != null)
            {
                ExecuteScriptAsync(script);
            }
            else
            {
                _scriptsWaitingForLoad.Enqueue(script);
            }
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            return Dispatcher.InvokeAsync(() => Evaluate(script)).Task;
        }

        /// <summary>The stand-in has no engine that renders a page to PDF, so nothing is written and the answer is false.</summary>
        public Task<bool> PrintToPdfAsync(string path)
        {
            return Task.FromResult(false);
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            IsDisposed = true;
            _scriptsWaitingForLoad.Clear();
            _host.Navigating -= OnHostNavigating;
            _host.LoadCompleted -= OnHostLoadCompleted;
            _host.Dispose();
            Content = null;
        }

        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChromiumWebBrowser)d).Navigate((string)e.NewValue);
        }

        private void Navigate(string address)
        {
            if (IsDisposed || string.IsNullOrWhiteSpace(address))
            {
                return;
            }

            Uri uri;
            if (!Uri.TryCreate(address, UriKind.Absolute, out uri))
            {
                LoadError?.Invoke(this, new LoadErrorEventArgs(_mainFrame, _mainFrame, CefErrorCode.Failed, "Not an absolute address.", address));
                return;
            }

            try
            {
                _isNavigatingFromCode = true;
                _host.Navigate(uri);
            }
            catch (Exception ex)
            {
                SetLoading(false);
                LoadError?.Invoke(this, new LoadErrorEventArgs(_mainFrame, _mainFrame, CefErrorCode.Failed, ex.Message, address));
            }
            finally
            {
                _isNavigatingFromCode = false;
            }
        }

        private void OnHostNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (!_isNavigatingFromCode && e.Uri != null)
            {
                SetCurrentValue(AddressProperty, e.Uri.AbsoluteUri);
            }

            SetLoading(true);
            FrameLoadStart?.Invoke(this, new FrameLoadStartEventArgs(_mainFrame, _mainFrame));
        }

        private void OnHostLoadCompleted(object sender, NavigationEventArgs e)
        {
            SetLoading(false);
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(_mainFrame, _mainFrame));
            while (_scriptsWaitingForLoad.Count > 0)
            {
                ExecuteScriptAsync(_scriptsWaitingForLoad.Dequeue());
            }
        }

        private void SetLoading(bool isLoading)
        {
            if (_isLoading == isLoading)
            {
                return;
            }

            _isLoading = isLoading;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(_mainFrame, isLoading));
        }

        private JavascriptResponse Evaluate(string script)
        {
            if (IsDisposed || _host.Document == null)
            {
                return new JavascriptResponse { Success = false, Message = "No page is loaded." };
            }

            try
            {
                return new JavascriptResponse { Success = true, Result = _host.InvokeScript("eval", script) };
            }
            catch (Exception ex)
            {
                return new JavascriptResponse { Success = false, Message = ex.Message };
            }
        }

        /// <summary>The one frame of the stand-in's page, which is also what the events report as the browser.</summary>
        private sealed class BrowserFrame : IBrowser, IFrame
        {
            private readonly ChromiumWebBrowser _owner;

            public BrowserFrame(ChromiumWebBrowser owner)
            {
                _owner = owner;
            }

            public IFrame MainFrame
            {
                get { return this; }
            }

            public bool IsMain
            {
                get { return true; }
            }

            public string Url
            {
                get { return _owner.Dispatcher.Invoke(() => _owner.Address); }
            }

            public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank")
            {
                _owner.Dispatcher.InvokeAsync(() => _owner.ExecuteScriptAsync(code));
            }
        }

        private sealed class DisposeCommand : ICommand
        {
            private readonly ChromiumWebBrowser _browser;

            public DisposeCommand(ChromiumWebBrowser browser)
            {
                _browser = browser;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                _browser.Dispose();
            }
        }
    }
}
