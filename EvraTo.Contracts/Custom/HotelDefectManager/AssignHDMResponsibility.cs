/*
 * Assigns responsibility for an Hdw record to a department and to a crew member given by CrwId,
 * CrwIdTemp and rank id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class AssignHDMResponsibility
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTemp { get; set; }
        [DataMember]
        public string RnkId { get; set; }
    }
}
