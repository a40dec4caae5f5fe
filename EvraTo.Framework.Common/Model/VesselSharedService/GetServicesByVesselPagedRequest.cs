/*
 * Serializable paged search for services on one vessel, filtered by service name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetServicesByVesselPagedRequest
    {
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
