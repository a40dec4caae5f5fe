/*
 * Hosts the conversation page of the chat panel in an embedded Chromium browser. Assigning a
 * browser subscribes to its loading, frame and JavaScript-message events and immediately loads the
 * current Url. Callers choose the page through LoadChatUsingChannelId or LoadURL. Messages posted
 * by the page open external links, open a maximised chat, report title edits, or report create,
 * cancel and new-conversation events. The owner receives the last two kinds through OnTitleUpdated
 * and OnVChatCreated.
 */
using CefSharp;
using CefSharp.Wpf;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.View.VChat;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.VChatUtilities;

namespace EvraTo.Framework.Common.Module.ViewModel.VChat
{
    public partial class VChannelChatDetailsViewModel: BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Raised for create, cancel and new-conversation page events alike, not only when a chat
        /// is created.
        /// </summary>
        /// <summary>
        /// The chat details shown beside the channel list of the given context.
        /// </summary>
        public VChannelChatDetailsViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Cleared in Cleanup, so page events that arrive after teardown reach nobody.
        /// </summary>
        public Action OnVChatCreated;
        /// <summary>
        /// Receives the numeric channel id from an EditChatSubject message.
        /// </summary>
        public Action<int> OnTitleUpdated;

        private string _url;
        public string Url
        {
            get { return _url; }
            set
            {
                Set(() => Url, ref _url, value);
            }
        }

        /// <summary>
        /// Compared by the owner to skip reloading the channel already shown. Null means the
        /// new-chat page is loaded.
        /// </summary>
        private string _channelId;
        public string ChannelId
        {
            get { return _channelId; }
            set
            {
                Set(() => ChannelId, ref _channelId, value);
            }
        }

        private bool _isOpen = false;
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                Set(() => IsOpen, ref _isOpen, value);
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
                // Handlers are attached to the incoming instance before it is stored. A null value
                // attaches nothing.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
                // Any assignment loads Url straight away. When the value is null,
                // InitialiseWebBrowser creates a ChromiumWebBrowser through this same setter, so
                // that browser is wired and loaded as well.
                LoadURL();
            }
        }

        #endregion Variables

        #region Functions

        public void OpenDetails()
        {
            // Raises the change only on the first open. Cleanup resets it to false.
            if (!_isOpen)
            {
                IsOpen = true;
            }
        }

        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value != null)
            {
                value.LoadingStateChanged += OnLoadingStateChanged;
                value.JavascriptMessageReceived += OnReceiveNotification;
                value.FrameLoadStart += WebBrowser_FrameLoadStart;
                value.FrameLoadEnd += WebBrowser_FrameLoadEnd;
            }
        }

        private void WebBrowser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            // Only the main frame drives the busy indicator, so iframes loading inside the page do
            // not toggle it.
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    AddIsBusy();
                });
            }
        }

        private void WebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    // The indicator stays on for two seconds after the main frame finishes
                    // loading.
                    await Task.Delay(2000);
                    RemoveIsBusy();
                });
            }
        }

        private void OnLoadingStateChanged(object sender, EventArgs e)
        {
            if (_webBrowser != null)
            {
                try
                {
                    // When the user is signed out, the page's session storage is cleared. Any
                    // exception from this check or the script is swallowed, so the script
                    // injection below still runs.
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
                    // Reinjects the page-event script on every loading-state change. "about:blank"
                    // is only the script URL label that CefSharp attaches to the script.
                    browser.ExecuteJavaScriptAsync(GetDispatcherEvents(), "about:blank");
                }
            }
        }

        private void MaximiseVChat(int channelId)
        {
            // Runs on the UI thread. It does nothing unless the service, the security service and
            // a signed-in user all exist.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (VMService != null
             && VMService.SecurityService != null
             && VMService.SecurityService.IsLoggedIn == true)
                {
                    // Without an access token no navigation happens, and an alert is shown
                    // instead.
                    if (VMService.SecurityService.GetCurrentOMNIAccessToken() != null)
                    {
                        // For example, channel 42 gives the HtmlUrl
                        // "<VChatListURL>homepage?OverlayLayout=conversationfullView&channelId=42".
                        // A missing ShipsureApplicationId setting converts to 0, and a non-numeric
                        // one throws.
                        var navigationArgs = new CreateChannelParameters()
                        {
                            NotificationJwtToken = VMService.SecurityService.GetCurrentOMNIAccessToken() != null ? VMService.SecurityService.GetCurrentOMNIAccessToken().Token : null,
                            ApplicationId = Convert.ToInt32(ConfigurationManager.AppSettings["ShipsureApplicationId"]),
                            HtmlUrl = ConfigurationManager.AppSettings["VChatListURL"] + "homepage?OverlayLayout=conversationfullView&channelId=" + channelId.ToString(),
                            CategoryId = 1,
                            OpenChannelChat = true
                        };
                        VMService.ModuleNavigationService.Common.NavigateToMaximiseVChat(NavigationContext, navigationArgs);
                    }
                    else
                    {
                        VMService.DialogService.Alert("Chat cannot be loaded at the moment. \nPlease check if your email id updated in the system.");

                    }

                }
            });
        }
        #endregion Functions

        #region Event Handlers

        private void OnReceiveNotification(object sender, JavascriptMessageReceivedEventArgs e)
        {
            // Messages that are not strings, or that parse to no event or a blank type, are
            // ignored.
            VChatChannelEvent channelEvent = ExtractVChatChannelEvent(e.Message as string);
            if (channelEvent != null && !string.IsNullOrWhiteSpace(channelEvent.MessageType))
            {
                if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.URL))
                {
                    Uri linkUri;
                    // Only absolute http, https or mailto links are handed to the shell, which
                    // opens them in the default program. Any other scheme is dropped.
                    if (channelEvent.Response != null
                        && Uri.TryCreate(channelEvent.Response.Url, UriKind.Absolute, out linkUri)
                        && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps || linkUri.Scheme == Uri.UriSchemeMailto))
                    {
                        Process.Start(linkUri.AbsoluteUri);
                    }
                }

                if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ExpandChatConversation))
                {
                    if(channelEvent.Response != null)
                        MaximiseVChat(channelEvent.Response.ChannelId);
                }

                if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.EditChatSubject))
                {
                    if(channelEvent.Response != null)
                    {
                        // Invoke blocks the browser's callback until the owner has finished
                        // rebuilding its list.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            RaiseOnTitleUpdated(channelEvent.Response.ChannelId);
                        });
                    }
                   
                }

                // Chat events are recognised here and deliberately cause no action.
                if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelChatEvent))
                {
                }
                else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelCreate))
                {
                    //Process channel event
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Create, cancel and new-conversation messages all take the same path and
                        // notify the owner through OnVChatCreated, which makes the owner fetch its
                        // channels again.
                        CleanupWebBrowser();

                        RaiseOnVChatCreated();
                    });
                }
                else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.ChannelCancel))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CleanupWebBrowser();
                        
                        RaiseOnVChatCreated();
                    });
                }
                else if (channelEvent.MessageType == EnumsHelper.GetKeyValue<VChatChannelEventType>(VChatChannelEventType.CreateNewConversation))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CleanupWebBrowser();
                        
                        RaiseOnVChatCreated();
                    });
                }
            }
        }


        private void RaiseOnTitleUpdated(int channelId)
        {
            if (OnTitleUpdated != null)
            {
                OnTitleUpdated(channelId);
            }
        }
        #endregion Event Handlers

        #region WebBrowser Implementations

        private void InitialiseWebBrowser()
        {
            if (_webBrowser == null ) 
            {
                // Created only when no browser was assigned. The setter call then recursively
                // loads Url once before this method continues.
                WebBrowser = new ChromiumWebBrowser();
            }

            // A download handler is attached only if the browser has none, so one supplied
            // elsewhere is kept.
            if (WebBrowser.DownloadHandler == null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
            }
        }

        public void LoadURL()
        {
            InitialiseWebBrowser();

            if (_webBrowser != null)
            {
                // Loads the current Url, which may be null when nothing has been set yet.
                _webBrowser.LoadUrl(Url);
            }
        }

        public void LoadURL(string url)
        {
            // Writes the field directly, so no change notification for Url is raised for this
            // overload.
            _url = url;

            InitialiseWebBrowser();

            if (_webBrowser != null)
            {
                _webBrowser.LoadUrl(Url);
            }
        }

        public void LoadChatUsingChannelId(string channelId)
        {
            // The id is stored without notification. Only Url raises a change.
            _channelId = channelId;

            string url = ConfigurationManager.AppSettings["VChatListURL"] + "chat?OverlayLayout=conversationdetails&conversationid={0}&showTags=false&showUtc=false";

            // For example, channel "abc" gives
            // "<VChatListURL>chat?OverlayLayout=conversationdetails&conversationid=abc&showTags=false&showUtc=false".
            Url = string.Format(url, _channelId);

            LoadURL();
        }

        public void CleanupWebBrowser()
        {
            if (_webBrowser != null)
            {
            }
        }

        #endregion WebBrowser Implementations

        #region Call Backs

        private void RaiseOnVChatCreated()
        {
            if (OnVChatCreated != null)
            {
                OnVChatCreated();
            }
        }

        #endregion Call Backs

        #region Overrides

        public override void Cleanup()
        {
            if (_webBrowser != null)
            {
                // The browser is disposed and the field is nulled directly, so the setter does not
                // run and no replacement browser is created.
                _webBrowser.Dispose();
                _webBrowser = null;
            }

            OnVChatCreated = null;
            OnTitleUpdated = null;
            IsOpen = false;
            base.Cleanup();
        }

        #endregion Overrides
    }
}
