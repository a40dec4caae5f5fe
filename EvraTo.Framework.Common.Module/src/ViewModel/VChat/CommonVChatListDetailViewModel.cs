/*
 * Drives a chat panel made of a channel list and a details pane that is created on demand. The
 * constructor wires the list, starts the channel fetch and listens for two messenger tokens that
 * update channel rows. Selecting a row, clicking a row or choosing the new-chat entry creates the
 * shared details view model if needed and loads either a conversation URL or a new-conversation
 * URL built from the active page. Callbacks from the details pane (chat created, title edited) and
 * RefreshVChatList all rebuild the list with the same sequence: clean up, recreate, then fetch
 * again.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System.Linq;
using EvraTo.Framework.Common.Module.View.VChat;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;

namespace EvraTo.Framework.Common.Module.ViewModel.VChat
{
    public partial class CommonVChatListDetailViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Raised after each channel fetch finishes, including when there is no list to fetch.
        /// </summary>
        public Action OnVChatRefreshComplete;

        /// <summary>
        /// Kept from the constructor and handed to every list built later, so rebuilt lists use the
        /// same request.
        /// </summary>
        private VChatChannelItemRequest _request;
        private bool _isSliderOpen = true;
        VChatChannelCollection _vChats;
        public VChatChannelCollection VChats
        {
            get { return _vChats; }
            set
            {
                Set(() => VChats, ref _vChats, value);
            }
        }

        VChannelChatDetailsViewModel _vChatChannel;
        public VChannelChatDetailsViewModel VChatChannel
        {
            get { return _vChatChannel; }
            set
            {
                Set(() => VChatChannel, ref _vChatChannel, value);
            }
        }

        public bool IsSliderOpen
        {
            get { return _isSliderOpen; }
            set
            {
                Set(() => IsSliderOpen, ref _isSliderOpen, value);
            }
        }

        #endregion Variables

        #region Constructor

        public CommonVChatListDetailViewModel(INavigationContext context, VChatChannelItemRequest request) : base(context)
        {
            // Both tokens go to one handler, which matches the channel by channelId and lets the
            // channel update itself.
            Messenger.Default.Register<VChatChannelItemResponse>(this, "LatestVChatMessageRecieved", OnVChatMessageRecieved);
            Messenger.Default.Register<VChatChannelItemResponse>(this, "VChatUnreadStatusMessageRecieved", OnVChatMessageRecieved);

            // Must be stored before InitialiseVChats, because GetVChatsListObject reads it through
            // GetVChatChannelItemRequest.
            _request = request;

            InitialiseVChats();

            // Not awaited, because a constructor cannot await. A callback assigned after
            // construction is raised only if the fetch has not already finished synchronously.
            GetShipsureChannels();
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own list. The list calls OpenChannel when a row is
        /// clicked and OnSelectedChatChanged when the selection moves.
        /// </summary>
        protected virtual VChatChannelCollection GetVChatsListObject()
        {
            var vChatListObj = new VChatChannelCollection(GetVChatChannelItemRequest(), NavigationContext);
            vChatListObj.OnViewChatClick = OpenChannel;
            vChatListObj.OnSelectedChannelChanged = OnSelectedChatChanged;
            return vChatListObj;
        }

        #endregion Constructor

        #region Functions

        #region Logical

        private void InitialiseVChats()
        {
            // Creates a list only when none exists. A rebuild therefore needs CleanupVChats to
            // null the field first.
            if (_vChats == null)
            {
                VChats = GetVChatsListObject();
            }
        }

        #endregion Logical

        private void OnVChatMessageRecieved(VChatChannelItemResponse latestMessageEvent)
        {
            // Events that are null, have a blank channelId or name a channel missing from the list
            // are dropped without any effect.
            if (latestMessageEvent == null || string.IsNullOrWhiteSpace(latestMessageEvent.channelId))
                return;

            var channel = _vChats?.FirstOrDefault(c => c.channelId == latestMessageEvent.channelId);
            if (channel == null)
                return;

            if (latestMessageEvent.latestMessage != null)
            {
                channel.UpdateChannel(latestMessageEvent);
            }
            else
            {
                channel.UpdateChannel(latestMessageEvent);
            }
        }



        protected void OnSelectedChatChanged(VChatChannelItemResponseViewModel selectedChat)
        {
            // An existing channel opens its conversation, the new-chat entry opens the create
            // page, and a null selection opens nothing.
            if (selectedChat != null && !string.IsNullOrWhiteSpace(selectedChat.channelId) && !selectedChat.IsNewChat)
            {
                OpenVChatChannel(selectedChat.channelId);
            }
            else if (selectedChat != null && selectedChat.IsNewChat)
            {
                OpenNewChat();
            }

            // Runs on the UI thread. When the selection has been cleared, for example after a
            // deselect, the details pane is disposed and removed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (_vChats != null && _vChats.SelectedChat == null && _vChatChannel != null)
                {
                    CleanupVChatChannel();
                    
                }
            });
        }

        private void OpenVChatChannel(string channelId)
        {
            InitialiseVChatChannel();

            // Loads only when a different channel is requested. Selecting the channel already
            // shown does not reload it.
            if (_vChatChannel != null && _vChatChannel.ChannelId != channelId)
            {
                _vChatChannel.OpenDetails();
                _vChatChannel.LoadChatUsingChannelId(channelId);
            }
        }

        private void OpenNewChat()
        {
            InitialiseVChatChannel();

            if (_vChatChannel != null)
            {
                // Clearing the id means reselecting the channel that was shown before still passes
                // the different-channel check in OpenVChatChannel and reloads it.
                _vChatChannel.ChannelId = null;
                var url = GetChatUrl();
                _vChatChannel.LoadURL(url);
            }
        }

        #region Current Channel & its object

        /// <summary>
        /// Returns the constructor's request, or null when none was given.
        /// </summary>
        protected VChatChannelItemRequest GetVChatChannelItemRequest()
        {
            if (_request != null)
            {
                return _request;
            }

            return null;
        }

        private async Task GetShipsureChannels()
        {
            if (_vChats != null)
            {
                // If this fetch throws, the exception stays in the returned task and the
                // completion callback below is not raised.
                await _vChats.GetShipsureChannels();
            }

            RaiseOnVChatRefreshComplete();
        }

        #endregion Current Channel & its object

        #region VChat Channel Details

        private void InitialiseVChatChannel()
        {
            // Created once and reused for every channel. Its create, cancel and new-conversation
            // events rebuild the list, and a title edit rebuilds the list and reselects that
            // channel.
            if (_vChatChannel == null)
            {
                VChatChannel = new VChannelChatDetailsViewModel(NavigationContext);
                VChatChannel.OnVChatCreated = OnVChatCreated;
                VChatChannel.OnTitleUpdated = RefreshList;
            }
        }

        private void RefreshList(int obj)
        {
            // An int always converts to a non-blank string, for example 17 becomes "17", so the
            // list is rebuilt on every call.
            var id = Convert.ToString(obj);
            if (!string.IsNullOrWhiteSpace(id))
            {
                CleanupVChats();
                InitialiseVChats();

                GetShipsureChannels();
            }

            // The fetch above is not awaited. The selection searches whatever the new list holds
            // at this moment and becomes null if channel "17" is not there yet.
            if (_vChats != null && _vChats.Any())
                _vChats.SelectedChat = _vChats.FirstOrDefault(x => x.channelId == id);
        }

        /// <summary>
        /// A chat created from the details view is picked up by fetching the channel list again.
        /// </summary>
        private void OnVChatCreated()
        {
            // Cleanup comes before InitialiseVChats; otherwise the null check would keep the old
            // list and the fetch would refill it.
            CleanupVChats();
            InitialiseVChats();

            GetShipsureChannels();
        }

        /// <summary>
        /// Opening a channel from its row selects it and shows its details.
        /// </summary>
        protected void OpenChannel(string channelId)
        {
            // A blank id is ignored, so neither the selection nor the details change.
            if (!string.IsNullOrWhiteSpace(channelId))
            {
                SelectVChat(channelId);
                OpenVChatChannel(channelId);
            }
        }

        private void SelectVChat(string channelId)
        {
            // Calls into the list only when the selection must change, so clicking the row that is
            // already selected does nothing here.
            if (_vChats != null && (_vChats.SelectedChat == null || _vChats.SelectedChat.channelId != channelId))
            {
                _vChats.SelectVChat(channelId);
            }
        }

        public void RefreshVChatList(bool shouldRefresh)
        {
            // Passing false leaves the current list untouched.
            if (shouldRefresh)
            {
                CleanupVChats();
                InitialiseVChats();
                GetShipsureChannels();
            }
        }

        #endregion VChat Channel Details

        #region Utilities

        /// <summary>
        /// The query string is appended with "&amp;", so the reference is expected to already
        /// contain "?". Title, tags and source are appended URL encoded. If the reference
        /// is blank, the URL starts with "&amp;" and has no base.
        /// </summary>
        private string GetChatUrl()
        {
            var urlReference = VChatVLinkURLReferences.VChatReferences.CreateNewConversation;
            // A missing key yields null, which string concatenation treats as empty.
            var baseURL = ConfigurationManager.AppSettings["VChatListURL"];
            var chatURL = string.Empty;
            if (!string.IsNullOrWhiteSpace(urlReference))
            {
                chatURL = (baseURL + urlReference);
            }

            // Title, tags and source come from the active navigation context. When there is no
            // service, context or details, the URL is returned without them.
            var navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
            var activeContext = navigationService?.ActiveContext;
            var navigationDetails = activeContext?.PageSourceDetails;

            if (navigationDetails != null)
            {
                // For example, a title of "Fleet A" appends "&title=Fleet%20A".
                if (!string.IsNullOrWhiteSpace(navigationDetails.Title)) chatURL = chatURL + "&title=" + Uri.EscapeDataString(navigationDetails.Title);
                if (!string.IsNullOrWhiteSpace(navigationDetails.PageTags)) chatURL = chatURL + "&tags=" + Uri.EscapeDataString(navigationDetails.PageTags);
                if (!string.IsNullOrWhiteSpace(navigationDetails.PageSource)) chatURL = chatURL + "&SourceURL=" + Uri.EscapeDataString(navigationDetails.PageSource);
            }

            return chatURL;
        }

        #endregion Utilities

        #region Call Backs

        private void RaiseOnVChatRefreshComplete()
        {
            if (OnVChatRefreshComplete != null)
            {
                OnVChatRefreshComplete();
            }
        }

        #endregion Call Backs

        #endregion Functions

        #region Overrides

        /// <summary>
        /// Nulls the field rather than the property, so bindings see no change until
        /// InitialiseVChats assigns the replacement list.
        /// </summary>
        private void CleanupVChats()
        {
            if (_vChats != null)
            {
                _vChats.Cleanup();
                _vChats = null;
            }
        }

        /// <summary>
        /// Sets the property, so bound views see the details pane go away.
        /// </summary>
        private void CleanupVChatChannel()
        {
            if (_vChatChannel != null)
            {
                _vChatChannel.Cleanup();
                VChatChannel = null;
            }
        }

        public override void Cleanup()
        {
            // Unregistering first stops messenger updates from reaching a list that is being
            // disposed. Invoke blocks the caller until the teardown finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Messenger.Default.Unregister<VChatChannelItemResponse>(this, "LatestVChatMessageRecieved", OnVChatMessageRecieved);
                Messenger.Default.Unregister<VChatChannelItemResponse>(this, "VChatUnreadStatusMessageRecieved", OnVChatMessageRecieved);

                CleanupVChats();
                CleanupVChatChannel();

                OnVChatRefreshComplete = null;
                base.Cleanup();
            });
        }

        #endregion Overrides
    }
}
