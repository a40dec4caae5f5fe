/*
 * A key and value string pair; the lowercase property names are also the serialized member names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChargeBearerEnumResponse
    {
        [DataMember]
        public string key { get; set; }
        [DataMember]
        public string value { get; set; }
    }
}
