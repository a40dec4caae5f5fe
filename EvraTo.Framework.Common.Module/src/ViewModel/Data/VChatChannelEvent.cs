/*
 * Event payload that pairs a message type string with the chat box view model it concerns.
 */
using EvraTo.Framework.Common.Module.ViewModel.ChatV;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VChatChannelEvent
    {
        public string MessageType { get; set; }
        public ChatBoxViewModel Response { get; set; }
    }
}
