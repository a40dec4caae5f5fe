/*
 * One vessel attribute value held in typed slots, a nullable bool, date and int, with a nested
 * detail object, a lookup code and description, and update audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class VesselSpecificAttribute
    {
        [DataMember]
        public string VlkIdLookupCode { get; set; }
        [DataMember]
        public VesselSpecificAttributeDetail AttributeDetail { get; set; }
        /// <summary>
        /// ValueBit, ValueDate and ValueInt are all nullable, and nothing here enforces which one
        /// is set, so consumers must know the attribute's type.
        /// </summary>
        [DataMember]
        public bool? ValueBit { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public DateTime? ValueDate { get; set; }
        [DataMember]
        public int? ValueInt { get; set; }
        [DataMember]
        public string VlkIdDescription { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
