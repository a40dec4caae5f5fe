/*
 * Backs a single chat box that shows a channel's web page in a window. LoadURL creates a
 * ChromiumWebBrowser when none is set, gives it a download handler and loads Url. On browser
 * events it wipes session storage when no user is logged in and injects a main-frame script after
 * loading-state changes. It also opens http, https or mailto links that the page reports as URL
 * events. IsHidden and WindowState are mirrored by two change helpers, and the close command
 * broadcasts the channel ID under the token "CloseChatBox".
 */
using System;
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.ChatV
{
    public partial class ChatBoxViewModel : BaseViewModel
    {
        private string _title = "";
        private string _url;
        /// <summary>
        /// Starts true; Cleanup sets it to false.
        /// </summary>
        private bool _isOpen = true;
        private int _channelId;
        private bool _isHidden;
        private WindowState _windowState = WindowState.Normal;
        private IWpfWebBrowser _webBrowser;

        private RelayCommand<ChatBoxViewModel> _closeCommand;
        public RelayCommand<ChatBoxViewModel> CloseCommand {
            get
            {
                // Created on first read and cached.
                return _closeCommand ?? (_closeCommand = new RelayCommand<ChatBoxViewModel>(CloseChatBox));
            }
        }

        /// <summary>
        /// Method to close chatbox
        /// </summary>
        /// <param name="chatBox"></param>
        private void CloseChatBox(ChatBoxViewModel chatBox)
        {
            // Sends this box's ChannelId with the token CloseChatBox to registered recipients; for
            // channel 42, the message is the integer 42.
            Messenger.Default.Send(ChannelId, "CloseChatBox");
        }

        /// <summary>
        /// Sets the window state from the hidden flag
        /// </summary>
        private void OnIsHiddenChanged()
        {
            // Writes the backing field and raises the notification itself instead of going through
            // the WindowState setter. Hidden maps to Minimized and visible maps to Normal.
            _windowState = _isHidden ? WindowState.Minimized : WindowState.Normal;
            RaisePropertyChanged(() => WindowState);
        }

        /// <summary>
        /// Sets the hidden flag from the window state
        /// </summary>
        private void OnWindowStateChanged()
        {
            // Only Minimized counts as hidden, so Maximized and Normal both clear the flag.
            _isHidden = _windowState == WindowState.Minimized;
            RaisePropertyChanged(() => IsHidden);
        }

        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            // Handlers are attached to the incoming browser, and a null value attaches nothing.
            // The ref argument is not reassigned.
            if (value != null)
            {
                value.LoadingStateChanged += OnLoadingStateChanged;
                value.JavascriptMessageReceived += OnReceiveNotification;
            }
        }

        private void OnLoadingStateChanged(object sender, System.EventArgs e)
        {
            if (_webBrowser != null)
            {
                try
                {
                    // Once the user is logged out, the page's session storage is wiped by script.
                    // Any exception from the check or the script call is swallowed, so the
                    // main-frame script below still runs.
                    if (!VMService.SecurityService.IsLoggedIn)
                    {
                        _webBrowser.ExecuteScriptAsync(CefSharpHelper.CleanSessionStorage());
                    }
                }
                catch { }

                // Runs on every loading-state change, so the main-frame script is injected again
                // at both the start and the end of each load.
                var frame = WebBrowser.GetMainFrame();
                if (frame != null)
                {
                    frame.ExecuteJavaScriptAsync(Data.VChatUtilities.GetScriptForMainFrame());
                }
            }
        }

        private void OnReceiveNotification(object sender, JavascriptMessageReceivedEventArgs e)
        {
            // The script message is cast to string, and only events with a non-blank MessageType
            // are handled.
            VChatChannelEvent vCEvent = VChatUtilities.ExtractVChatChannelEvent((string)e.Message);

            if (vCEvent != null && !string.IsNullOrWhiteSpace(vCEvent.MessageType))
            {
                // Only URL events are acted on; other message types are ignored.
                if (vCEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.URL))
                {
                    Uri uri;
                    // Only absolute http, https or mailto addresses go on to the shell; for
                    // example, a relative path or a file: URI is dropped.
                    if (Uri.TryCreate(vCEvent.Response.Url, UriKind.Absolute, out uri)
                        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto))
                    {
                        // Process.Start with a URL lets the operating system open it with its
                        // default handler.
                        Process.Start(vCEvent.Response.Url);
                    }
                }
            }
        }

        private void InitialiseWebBrowser()
        {
            // A browser is created only when none is attached, through the property so that
            // bindings are notified.
            if (_webBrowser == null)
            {
                WebBrowser = new ChromiumWebBrowser();
            }
            // A download handler already present is kept.
            if (_webBrowser.DownloadHandler == null)
            {
                _webBrowser.DownloadHandler = new DownloadHandler();
            }
        }

        public void LoadURL()
        {
            InitialiseWebBrowser();
            if (_webBrowser != null)
            {
                _webBrowser.LoadUrl(Url);
            }
        }

        public override void Cleanup()
        {
            if (_webBrowser != null)
            {
                // Disposed and cleared through the field, so no WebBrowser change notification is
                // raised.
                _webBrowser.Dispose();
                _webBrowser = null;
            }

            _closeCommand = null;
            // Set through the property so that bindings are notified that the box is closed.
            IsOpen = false;
            base.Cleanup();
        }

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                RaisePropertyChanged(() => IsOpen);
            }
        }

        public int ChannelId
        {
            get { return _channelId; }
            set
            {
                _channelId = value;
                RaisePropertyChanged(() => ChannelId);
            }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set
            {
                _isHidden = value;
                RaisePropertyChanged(() => IsHidden);
            }
        }

        public WindowState WindowState
        {
            get { return _windowState; }
            set
            {
                _windowState = value;
                RaisePropertyChanged(() => WindowState);
            }
        }

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }
    }
}
