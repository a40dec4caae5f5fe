/*
 * A plain pair of key and value strings, also used as the tag type in the help requests.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    [DataContract]
    public class KeyValueRequest
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Value { get; set; }
    }
}
