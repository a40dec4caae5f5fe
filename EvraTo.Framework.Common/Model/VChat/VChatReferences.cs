using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    /// <summary>
    /// The relative addresses of the chat pages, appended to the "VChatListURL" setting.
    /// </summary>
    [DataContract]
    public class VChatReferences
    {
        /// <summary>
        /// Gets or sets the address of the page that lists every chat.
        /// </summary>
        [DataMember]
        public string ViewAllChats { get; set; }

        /// <summary>
        /// Gets or sets the address of the page that starts a new conversation.
        /// </summary>
        [DataMember]
        public string CreateNewConversation { get; set; }

        /// <summary>
        /// Gets or sets the address of the maximised chat list.
        /// </summary>
        [DataMember]
        public string MaximiseVChatList { get; set; }
    }
}
