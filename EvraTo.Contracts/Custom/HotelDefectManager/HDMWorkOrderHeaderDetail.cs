/*
 * Holds header values for a work order: cabin id and name, component name, PtrId, maker, model,
 * and department name and short code. All are plain strings, so any unset member serializes as
 * null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMWorkOrderHeaderDetail
    {
        [DataMember]
        public string CabinId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string CabinName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
    }
}
