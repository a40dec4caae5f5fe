/*
 * Carries one latitude/longitude entry for the serializer: a nullable date range, each axis split
 * into a degree part, a minute part and a separate indicator string, and string identifiers for
 * the equipment, equipment type and stage it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIALatitudeLongitudeDetail
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? LatitudeDegree { get; set; }
        [DataMember]
        public decimal? LatitudeMinute { get; set; }
        [DataMember]
        public decimal? LongitudeDegree { get; set; }
        [DataMember]
        public decimal? LongitudeMinute { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string EquipmentDetailId { get; set; }
        /// <summary>
        /// The indicator is a free string, kept apart from the numeric parts and checked by nothing
        /// here.
        /// </summary>
        [DataMember]
        public string LatitudeIndicator { get; set; }
        [DataMember]
        public string LatitudeLongitudeId { get; set; }
        [DataMember]
        public string LongitudeIndicator { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string EquipmentTypeId { get; set; }
    }
}
