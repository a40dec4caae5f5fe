using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VChat
{
    /// <summary>
    /// List item for a chat channel. It shows unread state and a plain-text preview of the latest
    /// message.
    /// </summary>
    public class VChatChannelItemResponseViewModel : BaseEntityWrapper<VChatChannelItemResponse>
    {
        private bool _isNewChat;
        private RelayCommand _openChatChannelCommand;

        /// <summary>
        /// Invoked with the channel id when the open command runs. Cleared in Cleanup.
        /// </summary>
        public Action<string> OnViewChatClick;

        public string channelId
        {
            get => (Entity != null) ? Entity.channelId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.channelId, value))
                    {
                        Entity.channelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => channelId);
                }
            }
        }

        public string channelName
        {
            get => (Entity != null) ? Entity.channelName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.channelName, value))
                    {
                        Entity.channelName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => channelName);
                }
            }
        }

        public string taskId
        {
            get => (Entity != null) ? Entity.taskId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.taskId, value))
                    {
                        Entity.taskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => taskId);
                }
            }
        }

        public DateTime? createdDateTime
        {
            get => Entity?.createdDateTime;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.createdDateTime, value))
                    {
                        Entity.createdDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdDateTime);
                }
            }
        }

        public string createdBy
        {
            get => (Entity != null) ? Entity.createdBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.createdBy, value))
                    {
                        Entity.createdBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdBy);
                }
            }
        }

        public bool hasUnreadMessages
        {
            get => (Entity != null) ? Entity.hasUnreadMessages : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.hasUnreadMessages, value))
                    {
                        Entity.hasUnreadMessages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => hasUnreadMessages);
                }
            }
        }
        /// <summary>
        /// Read-only and derived from the latest message. UpdateChannel raises its change
        /// notification.
        /// </summary>
        public DateTime? LocalCreateTime
        {
            get => GetLocalCreateTime();
        }
        /// <summary>
        /// Stripped preview of the latest message. It is null when there is no entity, no message
        /// or blank content.
        /// </summary>
        public string LatestMessagePlainText
        {
            get => ConvertHtmlToPlainText(Entity?.latestMessage?.content);
        }
        /// <summary>
        /// Name of the latest message's author. Differs only in case from createdBy, which is
        /// stored on the channel itself.
        /// </summary>
        public string CreatedBy
        {
            get => Entity?.latestMessage?.createdByName;
        }
        public bool IsNewChat
        {
            get => _isNewChat;
            // Held only in this wrapper. It is not written to the entity and never marks it dirty.
            set => Set(() => IsNewChat, ref _isNewChat, value);
        }
        public RelayCommand OpenChatChannelCommand
        {
            // Created on first access. Cleanup resets it to null, so a later access builds a new
            // command.
            get => _openChatChannelCommand ?? (_openChatChannelCommand = new RelayCommand(OpenChatChannel, CanOpenChatChannel));
        }

        public VChatChannelItemResponseViewModel(VChatChannelItemResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VChatChannelItemResponseViewModel(VChatChannelItemResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VChatChannelItemResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VChatChannelItemResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VChatChannelItemResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public VChatChannelItemResponseViewModel()
        {
        }

        private void RaiseOnViewChatClick()
        {
            if (OnViewChatClick != null)
            {
                OnViewChatClick(channelId);
            }
        }
        private DateTime? GetLocalCreateTime()
        {
            if (Entity != null && Entity.latestMessage != null && Entity.latestMessage.createdDateTime.HasValue)
            {
                // DateTime.ToLocalTime treats a value of Unspecified kind as UTC.
                return Entity.latestMessage.createdDateTime.Value.ToLocalTime();
            }
            return null;
        }
        private string ConvertHtmlToPlainText(string html)
        {
            if (string.IsNullOrWhiteSpace(html))
            {
                // Blank input gives null, not an empty string.
                return null;
            }

            // Decoding runs first, so encoded tags are stripped too: "&lt;p&gt;Hi &amp;
            // bye&lt;/p&gt;" becomes "<p>Hi & bye</p>", then "Hi & bye". The lazy pattern removes
            // each tag on its own. Because "." does not match a newline, a tag split across lines
            // is left in place.
            string decodedHtml = System.Net.WebUtility.HtmlDecode(html);
            return System.Text.RegularExpressions.Regex.Replace(decodedHtml, "<.*?>", string.Empty);
        }
        private bool CanOpenChatChannel()
        {
            return true;
        }
        private void OpenChatChannel()
        {
            RaiseOnViewChatClick();
        }
        public void UpdateChannel(VChatChannelItemResponse updatedChannel)
        {
            // Ignores a null update, a missing entity, or an update for a different channel,
            // compared by exact string equality.
            if (updatedChannel == null || Entity == null || updatedChannel.channelId != channelId)
            {
                return;
            }

            // Written straight to the entity, not through the setter, so it does not mark the
            // wrapper dirty.
            Entity.hasUnreadMessages = updatedChannel.hasUnreadMessages;
            RaisePropertyChanged(() => hasUnreadMessages);

            // Fields are copied one by one into the existing message. If this item has no latest
            // message yet, the update's message is not adopted.
            if (Entity.latestMessage != null && updatedChannel.latestMessage != null)
            {
                Entity.latestMessage.content = updatedChannel.latestMessage.content;
                Entity.latestMessage.createdBy = updatedChannel.latestMessage.createdBy;
                Entity.latestMessage.createdByName = updatedChannel.latestMessage.createdByName;
                Entity.latestMessage.createdDateTime = updatedChannel.latestMessage.createdDateTime;

                // These derived properties have no setters, so they are notified by hand after the
                // copy.
                RaisePropertyChanged(() => LatestMessagePlainText);
                RaisePropertyChanged(() => LocalCreateTime);
                RaisePropertyChanged(() => CreatedBy);
            }
        }
        public override void Cleanup()
        {
            if (_openChatChannelCommand != null)
            {
                _openChatChannelCommand = null;
            }

            // Drops the handler so this item no longer references its owner.
            OnViewChatClick = null;
            base.Cleanup();
        }
    }
}
