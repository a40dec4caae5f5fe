/*
 * Serializable value of one crew attribute. It has one typed member for each kind of value
 * (boolean, date, numeric, drop-down, text) next to an int AttributeDataType.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAttributeValueDetail
    {
        [DataMember]
        public string AttributeValueId { get; set; }
        /// <summary>
        /// The typed value members are nullable or strings, so the ones not used can stay null.
        /// </summary>
        [DataMember]
        public bool? AttributeBooleanValue { get; set; }
        /// <summary>
        /// Plain int, zero when unset. How its values map to the typed members is not defined in
        /// this contract.
        /// </summary>
        [DataMember]
        public int AttributeDataType { get; set; }
        [DataMember]
        public DateTime? AttributeDateTimeValue { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string AttributeDropDownValue { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public decimal? AttributeNumericValue { get; set; }
        [DataMember]
        public string AttributeTextValue { get; set; }
        [DataMember]
        public string AttributeType { get; set; }
        [DataMember]
        public string AttributeTypeId { get; set; }
        [DataMember]
        public string AttributeUpdatedBy { get; set; }
        /// <summary>
        /// Not nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime AttributeUpdatedOn { get; set; }
        [DataMember]
        public string CrewId { get; set; }
    }
}
