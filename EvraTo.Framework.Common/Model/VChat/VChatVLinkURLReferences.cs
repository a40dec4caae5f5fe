using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    /// <summary>
    /// The page addresses of the chat, read from the "VChatVLinkURLReferences" setting (JSON).
    /// </summary>
    [DataContract]
    public class VChatVLinkURLReferences
    {
        /// <summary>
        /// Gets or sets the addresses of the chat pages.
        /// </summary>
        [DataMember]
        public VChatReferences VChatReferences { get; set; }
    }
}
