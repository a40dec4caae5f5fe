/*
 * Detention record for an inspection on a vessel. DaysDetained is nullable, so null and zero days
 * are distinct values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionDetentionDetail
    {
        [DataMember]
        public int? DaysDetained { get; set; }
        [DataMember]
        public string IalIdDetentionStatus { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
