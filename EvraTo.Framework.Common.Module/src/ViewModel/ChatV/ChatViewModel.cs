/*
 * Hosts the chat list in a CefSharp browser and keeps the open chat boxes in VChatBoxes, one per
 * ChannelId. Boxes arrive in three ways: through AddChatBoxCommand, through the "OpenChatBox"
 * messenger token (which first builds the box's conversation address), or from JavaScript messages
 * posted by the browser page. OnReceiveNotification parses those page messages into channel events
 * and routes them on the UI dispatcher. The "CloseChatBox" token removes a box by channel id after
 * cleaning it up. OnWebBrowserChanged attaches the browser's loading and message handlers, and on
 * logout a script clears the page's session storage. Cleanup unregisters both tokens before
 * cleaning up and clearing every box.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CefSharp;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.ChatV;

/// <summary>
///     The chat view model class
/// </summary>
public partial class ChatViewModel : BaseViewModel
{
    /// <summary>
    ///     The on v chat list refresh
    /// </summary>
    public Action OnVChatListRefresh;

    /// <summary>
    /// The url
    /// </summary>
    private string _url = System.Configuration.ConfigurationManager.AppSettings["VChatListURL"];

    /// <summary>
    ///     The is initialize
    /// </summary>
    private bool _isInit;

    /// <summary>
    ///     The is chat visible
    /// </summary>
    private bool _isChatVisible = true;

    /// <summary>
    ///     The VChat box view models
    /// </summary>
    private ObservableCollection<ChatBoxViewModel> _vChatBoxes;

    /// <summary>
    ///     The web browser
    /// </summary>
    private CefSharp.Wpf.IWpfWebBrowser _webBrowser;

    /// <summary>
    /// The v chat references
    /// </summary>
    private VChatReferences _vChatReferences =>
        VChatVLinkURLReferences != null ? VChatVLinkURLReferences.VChatReferences : null;

    /// <summary>
    ///     The add chat box command
    /// </summary>
    private RelayCommand<ChatBoxViewModel> _addChatBoxCommand;

    /// <summary>
    ///     Gets the add chat box command.
    /// </summary>
    /// <value>The add chat box command.</value>
    public RelayCommand<ChatBoxViewModel> AddChatBoxCommand
    {
        get
        {
            // Created on first read and cached, so every caller shares one command that routes to
            // OpenChatBox.
            return _addChatBoxCommand ?? (_addChatBoxCommand =
                       new RelayCommand<ChatBoxViewModel>(OpenChatBox));
        }
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ChatViewModel" /> class.
    /// </summary>
    public ChatViewModel()
    {
        // MVVM Light matches on both token and payload type: an int channel id under
        // "CloseChatBox" and a ChatBoxViewModel under "OpenChatBox"; Cleanup unregisters the same
        // pairs.
        Messenger.Default.Register<int>(this, "CloseChatBox", CloseChatBox);
        Messenger.Default.Register<ChatBoxViewModel>(this, "OpenChatBox", OpenChatBoxFromMessanger);

        // VChatBoxes is created here because OpenChatBox reads it without a null check.
        InitialiseChatBoxViewModels();
        InitialiseWebBrowser();

        VMService.SecurityService.LoginChanged += LoginChangeEvent;
    }

    /// <summary>
    /// Logins the change event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void LoginChangeEvent(object sender, EventArgs e)
    {
        // Acts only on logout with a browser attached; the script runs without awaiting, and any
        // exception from it is swallowed so the login change itself cannot fail here.
        if (_webBrowser != null && !VMService.SecurityService.IsLoggedIn)
        {
            try
            {
                _webBrowser.ExecuteScriptAsync(CefSharpHelper.CleanSessionStorage());
            }
            catch
            {
                //NoOp
            }
        }
    }

    /// <summary>
    /// WebBrowsers changed.
    /// </summary>
    private void OnWebBrowserChanged()
    {
        // Handlers attach only when a browser is present, and a DownloadHandler already set on the
        // browser is kept rather than replaced.
        if (_webBrowser != null)
        {
            WebBrowser.LoadingStateChanged += OnLoadingStateChanged;
            WebBrowser.JavascriptMessageReceived += OnReceiveNotification;

            if (_webBrowser.DownloadHandler == null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
            }
        }
    }

    /// <summary>
    /// Initialises the web browser.
    /// </summary>
    private void InitialiseWebBrowser()
    {
    }

    /// <summary>
    ///     Initialises the chat box view models.
    /// </summary>
    private void InitialiseChatBoxViewModels()
    {
        if (_vChatBoxes == null)
        {
            VChatBoxes = new SpecialisedObservableCollection<ChatBoxViewModel>();
        }
    }

    /// <summary>
    ///     Opens the chat box from messanger.
    /// </summary>
    /// <param name="chatBox">The chat box.</param>
    private void OpenChatBoxFromMessanger(ChatBoxViewModel chatBox)
    {
        if (chatBox != null)
        {
            var hostUrl = System.Configuration.ConfigurationManager.AppSettings["VChatListURL"];
            // The host setting is prefixed with no separator added; with host H and ChannelId 42
            // the box gets "Hchat?OverlayLayout=conversationdetails&conversationid=42".
            var chatUrl = hostUrl + "chat?OverlayLayout=conversationdetails&conversationid={0}";

            chatBox.Url = string.Format(chatUrl, chatBox.ChannelId);

            OpenChatBox(chatBox);
        }
    }

    /// <summary>
    /// Opens the chat box.
    /// </summary>
    /// <param name="chatBox">The chat box.</param>
    private void OpenChatBox(ChatBoxViewModel chatBox)
    {
        if (chatBox == null)
        {
            return;
        }

        // Dispatcher.Invoke runs the body synchronously on the UI thread, so the bound collection
        // changes there whichever thread the command or message came from.
        Application.Current.Dispatcher.Invoke(() =>
        {
            // The box loads its address before the duplicate check, so a box that replaces an
            // existing one still loads.
            chatBox.LoadURL();

            var existingChat = VChatBoxes.FirstOrDefault(x => x.ChannelId == chatBox.ChannelId);

            if (existingChat == null)
            {
                VChatBoxes.Add(chatBox);
            }
            else
            {
                var index = VChatBoxes.IndexOf(existingChat);

                // A different instance for the same channel replaces the old one, which is cleaned
                // up first, while the same instance is only moved; with [A(1), B(2)], opening C(1)
                // cleans A and leaves [B, C].
                if (!ReferenceEquals(existingChat, chatBox))
                {
                    existingChat.Cleanup();
                }

                // Removing and re-adding puts the opened box last even when it was already
                // present.
                VChatBoxes.RemoveAt(index);
                VChatBoxes.Add(chatBox);
            }
        });
    }

    /// <summary>
    ///     receives notification
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void OnReceiveNotification(object sender, CefSharp.JavascriptMessageReceivedEventArgs e)
    {
        // e.Message is cast straight to string, so a non-string message throws here, and a null
        // result from ExtractVChatChannelEvent ends handling.
        var messageRecieved = VChatUtilities.ExtractVChatChannelEvent((string)e.Message);

        if (messageRecieved == null)
        {
            return;
        }

        // MessageType is compared with each event type's key value from EnumsHelper, and a type
        // matching none of the four branches is ignored.
        if (messageRecieved.MessageType ==
            EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelChatEvent))
        {
            Application.Current.Dispatcher.Invoke(() => { AddChatBoxCommand.Execute(messageRecieved.Response); });
        }
        else if (messageRecieved.MessageType ==
                 EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelCreate))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A created channel opens its box first, then requests the all-chats view with
                // ActionOnly when references exist, and finally sends three refresh messages for
                // the chat button and counts.
                AddChatBoxCommand.Execute(messageRecieved.Response);

                if (_vChatReferences != null)
                {
                    var vChatParam = new VChatNavigationParameter
                    {
                        VChatButtonTypeValue = EnumsHelper.GetKeyValue(VChatButtonType.ActionOnly),
                        VChatURL = _vChatReferences.ViewAllChats
                    };

                    Messenger.Default.Send(vChatParam, "OpenChatBox");
                }

                //refresh vchat icon to update number of unread convo

                Messenger.Default.Send(true, "RefreshChatButton");

                Messenger.Default.Send(true, "RefreshChatCount");

                Messenger.Default.Send(true, "RefreshAllChatCount");
            });
        }
        else if (messageRecieved.MessageType ==
                 EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelCancel))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A cancelled channel only closes the chat list and opens no box.
                Messenger.Default.Send(true, "CloseChatList");
            });
        }
        else if (messageRecieved.MessageType ==
                 EnumsHelper.GetKeyValue(VChatChannelEventType.CreateNewConversation))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (_vChatReferences != null)
                {
                    // Creating a conversation sends ActionAndURL with the CreateNewConversation
                    // address and opens no box here.
                    var vChatParam = new VChatNavigationParameter
                    {
                        VChatButtonTypeValue = EnumsHelper.GetKeyValue(VChatButtonType.ActionAndURL),
                        VChatURL = _vChatReferences.CreateNewConversation
                    };

                    Messenger.Default.Send(vChatParam, "OpenChatBox");
                }
            });
        }
    }

    /// <summary>
    /// Refreshes the chat list.
    /// </summary>
    private async Task RefreshChatList()
    {
        if (_webBrowser == null)
        {
            return;
        }

        IsChatVisible = true;

        var hostUrl = System.Configuration.ConfigurationManager.AppSettings["VChatListURL"];
        var chatUrl = hostUrl + "chat?OverlayLayout=Conversationlist";

        if (!IsInit)
        {
            IsInit = true;
        }

        // IsInit has just been set to true, so this check always passes and every call with a
        // browser reloads the conversation list.
        if (IsInit)
        {
            await WebBrowser.LoadUrlAsync(chatUrl);
        }
    }

    /// <summary>
    /// called when [loading state changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void OnLoadingStateChanged(object sender, EventArgs e)
    {
        // Runs on each loading-state change, so the main-frame script is injected again after
        // every navigation, and while logged out the session storage is cleared each time.
        if (_webBrowser is not null)
        {
            try
            {
                if (!VMService.SecurityService.IsLoggedIn)
                {
                    _webBrowser.ExecuteScriptAsync(CefSharpHelper.CleanSessionStorage());
                }
            }
            catch
            {
                //NoOp
            }

            var mainFrame = WebBrowser.GetMainFrame();

            mainFrame?.ExecuteJavaScriptAsync(VChatUtilities.GetScriptForMainFrame());
        }
    }

    /// <summary>
    ///     Toggles all chats.
    /// </summary>
    /// <param name="isHidden">if set to <c>true</c> [is hidden].</param>
    public void ToggleAllChats(bool isHidden)
    {
        if (_vChatBoxes is null || !_vChatBoxes.Any())
        {
            return;
        }

        // ToList copies the boxes, so the loop runs over a fixed snapshot.
        _vChatBoxes.ToList().ForEach(c => c.IsHidden = isHidden);
    }

    /// <summary>
    ///     Loads the URL.
    /// </summary>
    /// <param name="url">The URL.</param>
    public void LoadURL(string url)
    {
        // Sets the field directly, so no IsInit notification is raised, unlike RefreshChatList,
        // which uses the property.
        if (!_isInit)
        {
            _isInit = true;
        }

        Application.Current.Dispatcher.Invoke(() =>
        {
            InitialiseWebBrowser();

            // Url changes only when a browser is attached; without one, the call changes only
            // _isInit.
            if (_isInit && _webBrowser is not null)
            {
                Url = url;
                WebBrowser.LoadUrl(Url);
            }
        });
    }


    /// <summary>
    ///     Webs the browser_ load error.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void WebBrowser_LoadError(object sender, CefSharp.LoadErrorEventArgs e)
    {
        // Aborted loads are not logged; any other error is logged with ErrorText as the message
        // and an inner exception carrying both the code and the text.
        if (e.ErrorCode != CefSharp.CefErrorCode.Aborted)
        {
            var actualException = new Exception(e.ErrorText,
                new Exception($"Error Code : {e.ErrorCode} , Error Message : {e.ErrorText}"));

            VMService.LoggerService.Error("Error occurred. Could not load URL", actualException.Message, actualException);
        }
    }

    /// <summary>
    /// Closes the chat box.
    /// </summary>
    /// <param name="channelId">The channel identifier.</param>
    private void CloseChatBox(int channelId)
    {
        // An unknown channel id or a missing collection returns quietly; a matching box is cleaned
        // up before it leaves the collection.
        if (_vChatBoxes == null || !_vChatBoxes.Any(c => c.ChannelId == channelId))
        {
            return;
        }

        var chatBox = _vChatBoxes.FirstOrDefault(c => c.ChannelId == channelId);

        if (chatBox != null)
        {
            chatBox.Cleanup();
            _vChatBoxes.Remove(chatBox);
        }
    }

    /// <summary>
    /// Cleanups the objects.
    /// </summary>
    public void CleanupObjects()
    {
        if (_vChatBoxes != null)
        {
            if (_vChatBoxes.Any())
            {
                // Cleaning up over a copy keeps the loop valid even if a cleanup changes the
                // collection, and Clear then empties whatever remains.
                _vChatBoxes.ToList().ForEach(c => c.Cleanup());
            }

            _vChatBoxes.Clear();
        }
    }

    /// <summary>
    ///     Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public override void Cleanup()
    {
        // Unregistering first stops messenger calls from reaching this instance while its boxes
        // are being cleaned up.
        Messenger.Default.Unregister<int>(this, "CloseChatBox", CloseChatBox);
        Messenger.Default.Unregister<ChatBoxViewModel>(this, "OpenChatBox", OpenChatBoxFromMessanger);

        CleanupObjects();

        base.Cleanup();
    }

        /// <summary>
        /// Starts from the VChatListURL app setting and is replaced by LoadURL.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public bool IsInit
        {
            get { return _isInit; }
            set
            {
                _isInit = value;
                RaisePropertyChanged(() => IsInit);
            }
        }

        public bool IsChatVisible
        {
            get { return _isChatVisible; }
            set
            {
                _isChatVisible = value;
                RaisePropertyChanged(() => IsChatVisible);
            }
        }

        /// <summary>
        /// Replacing the collection raises a notification, while adds and removals inside it are
        /// reported by the collection itself.
        /// </summary>
        public ObservableCollection<ChatBoxViewModel> VChatBoxes
        {
            get { return _vChatBoxes; }
            set
            {
                _vChatBoxes = value;
                RaisePropertyChanged(() => VChatBoxes);
            }
        }

        public CefSharp.Wpf.IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }

        /// <summary>
        /// Recomputed from VChatVLinkURLReferences on each read, and null when that is null.
        /// </summary>
        public VChatReferences VChatReferences
        {
            get { return _vChatReferences; }
        }
}
