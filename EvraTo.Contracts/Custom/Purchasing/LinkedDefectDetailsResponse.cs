/*
 * Holds the details of one defect linked to a purchasing record, serialized by
 * DataContractSerializer under the property names. Every field is a string except CurrentDueDate,
 * whose nullable type lets a defect have no due date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LinkedDefectDetailsResponse
    {
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        [DataMember]
        public string DefectWorkNumber { get; set; }
        [DataMember]
        public string DefectWorkOrderId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        [DataMember]
        public string DamageFormNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
