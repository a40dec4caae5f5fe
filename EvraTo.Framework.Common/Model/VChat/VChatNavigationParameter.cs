using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    /// <summary>
    /// The chat page to open in a chat box, and which buttons the box shows.
    /// </summary>
    [DataContract]
    public class VChatNavigationParameter
    {
        /// <summary>
        /// Gets or sets the key value of the box's button type (VChatButtonType).
        /// </summary>
        [DataMember]
        public string VChatButtonTypeValue { get; set; }

        /// <summary>
        /// Gets or sets the address of the chat page.
        /// </summary>
        [DataMember]
        public string VChatURL { get; set; }
    }
}
