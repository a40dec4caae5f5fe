/*
 * Hosts the create-chat page in an embedded Chromium browser. The page first points at the
 * configured chat base URL. When the view assigns a browser, this view model subscribes to its
 * loading-state and JavaScript-message events and attaches a download handler. The page's create,
 * cancel and new-conversation messages each notify the owner through OnVChatCreated on the UI
 * thread. LoadURL navigates the live browser, or only records the URL when no browser is attached
 * yet.
 */
using CefSharp;
using CefSharp.Wpf;
using CommonServiceLocator;
using System;
using System.Configuration;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.VChatUtilities;

namespace EvraTo.Framework.Common.Module.ViewModel.VChat
{
    public class VChatCreateNewChatViewModel: BaseViewModel
    {
        #region Variables

        public Action OnVChatCreated;
        /// <summary>
        /// Read from configuration when the instance is constructed. A missing key leaves it null.
        /// </summary>
        private string _url = ConfigurationManager.AppSettings["VChatListURL"];
        public string Url
        {
            get { return _url; }
            set
            {
                Set(() => Url, ref _url, value);
            }
        }

        private bool _isChatVisible = true;
        public bool IsChatVisible
        {
            get { return _isChatVisible; }
            set
            {
                _isChatVisible = value;
            }
        }

        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }

            set
            {
                // Handlers are attached only when Set reports a real change, so assigning the same
                // instance again does not add duplicates.
                if (Set(() => WebBrowser, ref _webBrowser, value))
                {
                    OnWebBrowserChanged();
                }
            }
        }

        #endregion Variables

        public VChatCreateNewChatViewModel(INavigationContext context) : base(context)
        {

        }

        #region Event Handlers

        private void OnWebBrowserChanged()
        {
            if (_webBrowser != null)
            {
                WebBrowser.LoadingStateChanged += OnLoadingStateChanged;
                WebBrowser.JavascriptMessageReceived += OnReceiveNotification;
                // A download handler that is already set is kept.
                if (_webBrowser.DownloadHandler == null)
                {
                    WebBrowser.DownloadHandler = new DownloadHandler();
                }
            }
        }

        
        private void OnReceiveNotification(object sender, JavascriptMessageReceivedEventArgs e)
        {
            VChatChannelEvent channelEvent = ExtractVChatChannelEvent(e.Message as string);
            if (channelEvent == null)
                return;


            // Chat events stop processing here. Any type that matches none of the branches below
            // is also ignored.
            if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelChatEvent))
            {
                return;
            }
            else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelCreate))
            {
                //Process channel event
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CleanupWebBrowser();
                    RaiseOnVChatCreated();
                });
            }
            else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelCancel))
            {
                //Process channelevent
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CleanupWebBrowser();
                    RaiseOnVChatCreated();
                });
            }
            else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.CreateNewConversation))
            {
                //Process channelevent
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CleanupWebBrowser();
                    RaiseOnVChatCreated();
                });
            }
        }


        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (_webBrowser != null)
            {
                try
                {
                    // When the user is signed out, the page's session storage is cleared.
                    // Exceptions from this step are swallowed so the script below still runs.
                    if (!VMService.SecurityService.IsLoggedIn)
                    {
                        _webBrowser.ExecuteScriptAsync(CefSharpHelper.CleanSessionStorage());
                    }
                }
                catch
                {

                }

                var browser = WebBrowser.GetMainFrame();
                if (browser != null)
                {
                    // Injects the main-frame script on every loading-state change, labelled with
                    // the script URL "about:blank".
                    browser.ExecuteJavaScriptAsync(GetScriptForMainFrame(), "about:blank");
                }
            }
        }

        #endregion Event Handlers

        #region Functions
        public void LoadURL(string url)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // With a browser attached the page navigates at once. Otherwise only Url changes,
                // and nothing navigates here when a browser arrives later.
                if (_webBrowser != null)
                {
                    WebBrowser.LoadUrl(url);
                }
                else
                {
                    Url = url;
                }
            });
            
        }
        #endregion Functions

        #region Call Backs

        private void RaiseOnVChatCreated()
        {
            if(OnVChatCreated != null)
            {
                OnVChatCreated();
            }
        }

        #endregion Call Backs

        #region Overrides

        public void CleanupWebBrowser()
        {
            if (_webBrowser != null)
            {
            }
        }

        /// <summary>
        /// Clearing the callback stops page events that arrive after teardown from reaching the
        /// owner.
        /// </summary>
        public override void Cleanup()
        {
            CleanupWebBrowser();
            OnVChatCreated = null;
            base.Cleanup();
        }
        #endregion Overrides
    }
}
