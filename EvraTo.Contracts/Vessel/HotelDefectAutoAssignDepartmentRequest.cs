/*
 * Inputs for auto-assigning a hotel defect's department: the area, defect type, group and vessel
 * ids, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Vessel
{
    [DataContract]
    public class HotelDefectAutoAssignDepartmentRequest
    {
        [DataMember]
        public string AreaId { get; set; }
        [DataMember]
        public string DefectTypeId { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
