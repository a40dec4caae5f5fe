/*
 * Holds one tag as key and value strings, plus exactMatch, which reads false when it is not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    [DataContract]
    public class VChatChannelTags
    {
        [DataMember]
        public bool exactMatch { get; set; }
        [DataMember]
        public string key { get; set; }
        [DataMember]
        public string value { get; set; }
    }
}
