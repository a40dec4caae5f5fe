/*
 * One inspection on a vessel with optional DateFrom and DateTo. Nothing here checks that DateFrom
 * precedes DateTo.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class InspectionsSummary
    {
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
