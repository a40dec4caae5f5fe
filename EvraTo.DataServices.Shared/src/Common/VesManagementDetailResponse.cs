/*
 * Returns a single coyId, serialized under that lowercase name.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class VesManagementDetailResponse
    {
        [DataMember]
        public string coyId { get; set; }
    }
}
