/*
 * Holds one key and value string pair. The lowercase member names are also the serialized names.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.FormManagement
{
    [DataContract]
    public class DMLabelTag
    {
        [DataMember]
        public string key { get; set; }
        [DataMember]
        public string value { get; set; }
    }
}
