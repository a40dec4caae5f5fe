/*
 * Response contract linking a vessel to a VlkId and a SourceId with a deletion flag; it is the
 * element type of PMSJobCheckListResponse.VesselMappingList.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSJobVesselMappingResponse
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
    }
}
