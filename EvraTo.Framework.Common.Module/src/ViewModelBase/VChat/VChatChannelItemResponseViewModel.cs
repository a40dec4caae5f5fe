/*
 * Wraps a chat channel list item for display. It turns the latest message's HTML into plain text,
 * exposes that message's author and creation time, and passes the channel id to a click handler
 * supplied by the owner. UpdateChannel copies the unread state and the latest message's fields
 * from a newer response for the same channel into the wrapped entity, then raises notifications
 * for the derived properties. Cleanup drops the command and the handler.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VChat
{
    public partial class VChatChannelItemResponseViewModel : BaseEntityWrapper<VChatChannelItemResponse>
    {
        /// <summary>
        /// Public field set by the owner; RaiseOnViewChatClick calls it with this channel's id
        /// whenever it is set.
        /// </summary>
        public Action<string> OnViewChatClick;

        public DateTime? createdDateTime
        {
            get => Entity?.createdDateTime;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.createdDateTime, value))
                {
                    Entity.createdDateTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => createdDateTime);
            }
        }

        public string LatestMessagePlainText => ConvertHtmlToPlainText(Entity?.latestMessage?.content);

        public string CreatedBy => Entity?.latestMessage?.createdByName;

        private bool _isNewChat;
        private RelayCommand _openChatChannelCommand;
        public RelayCommand OpenChatChannelCommand => _openChatChannelCommand ?? (_openChatChannelCommand = new RelayCommand(OpenChatChannel, CanOpenChatChannel));

        private void RaiseOnViewChatClick()
        {
            OnViewChatClick?.Invoke(channelId);
        }

        private DateTime? GetLocalCreateTime()
        {
            // ToLocalTime treats a value of unspecified kind as UTC, so a time received without a
            // kind is shifted to the machine's time zone.
            return Entity?.latestMessage?.createdDateTime?.ToLocalTime();
        }

        private string ConvertHtmlToPlainText(string html)
        {
            if (string.IsNullOrWhiteSpace(html))
            {
                // Missing or whitespace-only content gives null rather than an empty string.
                return null;
            }

            // Entities are decoded before tags are stripped, so encoded markup such as "&lt;b&gt;"
            // also ends up removed.
            var res = System.Net.WebUtility.HtmlDecode(html);
            // The lazy pattern removes each tag separately, so "<p>Hi &amp; bye</p>" becomes "Hi &
            // bye"; because '.' does not match a newline, a tag split across lines is left in
            // place.
            return System.Text.RegularExpressions.Regex.Replace(res, "<.*?>", string.Empty);
        }

        public void UpdateChannel(VChatChannelItemResponse updatedChannel)
        {
            // Updates for another channel, or with either side null, are ignored.
            if(updatedChannel == null || Entity == null || updatedChannel.channelId != channelId)
            {
                return;
            }

            Entity.hasUnreadMessages = updatedChannel.hasUnreadMessages;
            RaisePropertyChanged(() => hasUnreadMessages);

            if(Entity.latestMessage == null || updatedChannel.latestMessage == null ) { return; }

            // The fields are copied into the existing latest message instead of replacing it; when
            // either side has no latest message nothing is copied, although the unread flag has
            // already been updated.
            Entity.latestMessage.content = updatedChannel.latestMessage.content;
            Entity.latestMessage.createdBy = updatedChannel.latestMessage.createdBy;
            Entity.latestMessage.createdByName = updatedChannel.latestMessage.createdByName;
            Entity.latestMessage.createdDateTime = updatedChannel.latestMessage.createdDateTime;

            RaisePropertyChanged(() => LatestMessagePlainText);
            RaisePropertyChanged(() => LocalCreateTime);
            RaisePropertyChanged(() => CreatedBy);
        }

        public override void Cleanup()
        {
            if(_openChatChannelCommand != null)
            {
                _openChatChannelCommand = null;
            }
            OnViewChatClick = null;
            base.Cleanup();
        }
    }
}
