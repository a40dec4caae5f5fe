/*
 * Pairs one LookupCode with an Identifier, both strings, as one entry of a lookup result.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccAttributeLookupResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
    }
}
