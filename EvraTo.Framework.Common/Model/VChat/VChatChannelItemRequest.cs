/*
 * Combines an Operator string with a list of VChatChannelTags. The lowercase tags member is
 * serialized under exactly that name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    [DataContract]
    public class VChatChannelItemRequest
    {
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public List<VChatChannelTags> tags { get; set; }
    }
}
