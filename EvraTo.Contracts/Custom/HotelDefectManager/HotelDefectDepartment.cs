/*
 * Pairs a vessel's department name and short code with a Count, a plain int that defaults to 0
 * when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectDepartment
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
