/*
 * Returns a single coyId, serialized under that lowercase name.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class VesFleetDetailResponseV2
    {
        [DataMember]
        public string coyId { get; set; }
    }
}
