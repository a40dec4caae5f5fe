/*
 * Returns a VlkName and VlkSetting pair, both plain strings, for one lookup entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesAttributeLookupDetailResponse
    {
        [DataMember]
        public string VlkName { get; set; }
        [DataMember]
        public string VlkSetting { get; set; }
    }
}
