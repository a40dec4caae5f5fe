/*
 * Serializable request for fleets mapped for management, keyed by VesId and WelnerenId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetMappedFleetsForManagementRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
    }
}
