/*
 * Request contract that names a request by identifier and type for one vessel, where RequestType
 * is free text rather than an enum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSJobCheckListRequest
    {
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string RequestType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
