/*
 * Wraps a chat channel list entity so views can bind to it. Each string and bool property reads
 * straight from the entity and writes back only when the value differs, marking the item dirty. A
 * change notice goes out on every set while an entity exists. Constructors given an entity pass
 * false as the third base argument; those given only a context build a new empty entity and pass
 * true. Both kinds start dirty marking unless told otherwise. Opening a channel is forwarded as a
 * view-chat click through RaiseOnViewChatClick.
 */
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
    public partial class VChatChannelItemResponseViewModel : BaseEntityWrapper<VChatChannelItemResponse>
    {

        public string channelId
        {
            // With no entity this reads null, so a missing entity looks the same as an empty
            // field.
            get => (Entity != null) ? Entity.channelId : null;
            set
            {
                // With no entity the assignment is dropped and no change notice is raised.
                if (Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive, and null and empty
                    // differ, so clearing a null id to "" marks the item dirty.
                    if (!object.Equals(Entity.channelId, value))
                    {
                        Entity.channelId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound views refresh on every
                    // set.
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
            // Reads false without an entity, the same as an explicit false.
            get => (Entity != null) ? Entity.hasUnreadMessages : false;
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed and compared by value, so only a real flip writes the
                    // entity and marks it dirty.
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
            // GetLocalCreateTime is called on every read; no value is cached here.
            get => GetLocalCreateTime();
        }
        public bool IsNewChat
        {
            get => _isNewChat;
            // Held only in this wrapper. It is not written to the entity and never marks it dirty.
            set => Set(() => IsNewChat, ref _isNewChat, value);
        }

        public VChatChannelItemResponseViewModel(VChatChannelItemResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// False tells the base that the caller owns the supplied entity.
        /// </summary>
        public VChatChannelItemResponseViewModel(VChatChannelItemResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VChatChannelItemResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own empty entity, so the base receives true.
        /// </summary>
        public VChatChannelItemResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VChatChannelItemResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public VChatChannelItemResponseViewModel()
        {
        }
        /// <summary>
        /// Returns true unconditionally, so opening is never blocked.
        /// </summary>
        private bool CanOpenChatChannel()
        {
            return true;
        }
        /// <summary>
        /// Only forwards the click; no channel state changes here.
        /// </summary>
        private void OpenChatChannel()
        {
            RaiseOnViewChatClick();
        }
    }
}
