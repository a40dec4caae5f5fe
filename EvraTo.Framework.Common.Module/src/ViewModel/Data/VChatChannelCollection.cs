/*
 * Holds the chat channels loaded for one request and tracks which channel is selected. The owner
 * supplies three callbacks: one opens a chat by channel id, one starts a new chat, and one is told
 * of every selection change. GetShipsureChannels appends the loaded channels and selects the first
 * row. Every selection change removes any draft row (IsNewChat) and refreshes the Reply and
 * CreateNewChat commands, whose availability depends on that draft row and on the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using CefSharp;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class VChatChannelCollection : SpecialisedObservableCollection<VChatChannelItemResponseViewModel>
    {
        //action
        public Action<string> OnViewChatClick;
        /// <summary>
        /// Invoked by CreateNewChatCommand; the collection does not add a draft row itself.
        /// </summary>
        public Action OnCreateNewChatClick;
        /// <summary>
        /// Receives the new selection, including null when a load finds no channels.
        /// </summary>
        public Action<VChatChannelItemResponseViewModel> OnSelectedChannelChanged;
        
        //params
        protected VChatChannelItemRequest _request;

        //selected
        protected VChatChannelItemResponseViewModel _selectedChat;
        public VChatChannelItemResponseViewModel SelectedChat
        {
            get { return _selectedChat; }
            // Every set, even to the same value, removes the draft row and notifies the owner.
            // Setting it to the draft row itself therefore removes that row from the list while it
            // stays selected.
            set
            {
                _selectedChat = value;
                RaisePropertyChanged(() => SelectedChat);
                OnSelectedChatChanged();
            }
        }

        /// <summary>
        /// The channels the request names; they load with GetShipsureChannels.
        /// </summary>
        public VChatChannelCollection(VChatChannelItemRequest request, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context)
        {
            _request = request;
        }

        //command
        private RelayCommand _createNewChatCommand;
        private RelayCommand _replyCommand;

        public RelayCommand CreateNewChatCommand
        {
            get
            {
                return _createNewChatCommand ?? (_createNewChatCommand = new RelayCommand(
                           CreateNewChat, CanCreateNewChat));
            }
        }

        public RelayCommand ReplyCommand
        {
            get
            {
                return _replyCommand ?? (_replyCommand = new RelayCommand(
                      Reply, CanReply));
            }
        }

        //requests
        public virtual async Task GetShipsureChannels()
        {
            // Marks the collection busy and replaces the current cancellation token before the
            // call. RemoveIsBusy runs in finally, so the busy state is restored even when the call
            // throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<VChatChannelItemResponse> response = null;

            try
            {
                // With no request, no call is made and the load falls through to the empty branch.
                if (_request != null)
                {
                    response = await VMService.DataService.VChatServiceAPI.GetShipsureChannels(_request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            
            // A canceled load leaves response null and is handled like an empty one.
            if (response != null && response.Any())
            {
                // Rows are appended to any rows already present. Each row copies OnViewChatClick
                // as it is at this moment, so a callback set later does not reach rows that are
                // already loaded.
                AddRange(response.Select(x => new VChatChannelItemResponseViewModel(x, NavigationContext)
                {
                    OnViewChatClick = OnViewChatClick
                }).ToList());

                // Goes through the setter, so the first row becomes selected, the draft row is
                // dropped and the owner is told.
                SelectedChat = this.FirstOrDefault();
            } else
            {
                // The field is set directly so that the setter's draft-row removal is skipped; the
                // view and the owner still learn that nothing is selected.
                _selectedChat = null;
                RaisePropertyChanged(() => SelectedChat);
                RaiseOnSelectedChannelChanged();
            }

            RaiseCommandChanges();
        }

        //event
        private void RemoveNewChat()
        {
            // Only the first draft row is removed.
            if (this.Any(nc => nc.IsNewChat))
            {
                var newChat = this.FirstOrDefault(nc => nc.IsNewChat);
                this.Remove(newChat);
            }
        }

        public void RaiseCommandChanges()
        {
            // Checks the backing fields so that a command not yet created isn't created just to
            // raise its event.
            if (_replyCommand != null)
            {
                ReplyCommand.RaiseCanExecuteChanged();
            }
            if (_createNewChatCommand != null)
            {
                CreateNewChatCommand.RaiseCanExecuteChanged();
            }
        }

        //validation
        /// <summary>
        /// The owner adds the draft row and opens the create form.
        /// </summary>
        private void CreateNewChat()
        {
            // The command refresh afterwards lets CanCreateNewChat see the draft row that the
            // owner added.
            RaiseOnCreateNewChatClick();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A reply opens the selected chat.
        /// </summary>
        private void Reply()
        {
            if (_selectedChat != null && OnViewChatClick != null)
            {
                OnViewChatClick(_selectedChat.channelId);
            }
        }

        private bool CanReply()
        {
            return _selectedChat != null && !_selectedChat.IsNewChat;
        }

        private bool CanCreateNewChat()
        {
            // CreateNewChat is disabled while any draft row is in the list, so this command can
            // only lead to one draft at a time.
            return !this.Any(x => x.IsNewChat);
        }
        private void RaiseOnCreateNewChatClick()
        {
            if (OnCreateNewChatClick != null)
            {
                OnCreateNewChatClick();
            }
        }

        public void SelectVChat(string channelId)
        {
            // A blank id, or an id not in the list, leaves the selection unchanged; with duplicate
            // ids the first match is selected.
            if (!string.IsNullOrWhiteSpace(channelId) && this.Any(c => c.channelId == channelId))
            {
                SelectedChat = this.FirstOrDefault(c => c.channelId == channelId);
            }
        }

        private void OnSelectedChatChanged()
        {
            // The draft row is removed before the owner and the commands are notified, so both see
            // the list without it.
            RemoveNewChat();
           
            RaiseOnSelectedChannelChanged();
            RaiseCommandChanges();
        }

        protected void RaiseOnSelectedChannelChanged()
        {
            if (OnSelectedChannelChanged != null)
            {
                OnSelectedChannelChanged(_selectedChat);
            }
        }

        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            // Only the selected row gets its own Cleanup here. The callbacks are cleared so that
            // the collection no longer calls into its owner.
            if (_selectedChat != null)
            {
                _selectedChat.Cleanup();
                _selectedChat = null;
            }
            OnViewChatClick = null;
            OnCreateNewChatClick = null;
            _replyCommand = null;
            OnSelectedChannelChanged = null;

            base.Cleanup();
        }
    }
}
