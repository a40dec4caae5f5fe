/*
 * Carries one symptom of a reported work order, with its description, comment and identifiers.
 * IsDeleted is a plain bool, so an unset value serializes as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMReportWorkOrderSymptom
    {
        [DataMember]
        public string PwsId { get; set; }
        [DataMember]
        public string SymptomDescription { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string HwsId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
