/*
 * Stores one crew attribute value for a crew member and service, with a separate slot for each
 * value kind: text, numeric, boolean and date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewAttributeValueMain
    {
        [DataMember]
        public string AttributeId { get; set; }
        /// <summary>
        /// Nothing in this class ties the filled slot to AttributeTypeId or stops several slots
        /// being set at once.
        /// </summary>
        [DataMember]
        public decimal? AtbValueNumeric { get; set; }
        [DataMember]
        public string AttributeTypeId { get; set; }
        [DataMember]
        public string AttributeValue { get; set; }
        [DataMember]
        public bool? AttributeValueBoolean { get; set; }
        [DataMember]
        public DateTime? AttributeValueDate { get; set; }
        [DataMember]
        public string AttributeValueId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public bool IsMultiple { get; set; }
    }
}
