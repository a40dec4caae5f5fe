/*
 * Data contract of one history entry: VisId and VstId, inspection type, start date, inspector name
 * and rank, ports, and a version number.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingHistoryDetail
    {
        [DataMember]
        public string VisId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        /// <summary>
        /// Nullable, so a missing start date arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? InspectionStartDate { get; set; }
        [DataMember]
        public string InspectedBy { get; set; }
        [DataMember]
        public string InspectorRank { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        /// <summary>
        /// Nullable int, so a missing version arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public int? VstVersionNo { get; set; }
    }
}
