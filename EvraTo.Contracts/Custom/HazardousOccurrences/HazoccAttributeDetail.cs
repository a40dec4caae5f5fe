/*
 * One attribute value together with its ids, lookup code, remarks and descriptive texts. The value
 * can sit in a bool, text, decimal or DateTime slot.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccAttributeDetail
    {
        /// <summary>
        /// The value slots are nullable, so an unused slot stays null rather than false, zero or
        /// DateTime.MinValue. Nothing here enforces that only one slot is filled.
        /// </summary>
        [DataMember]
        public bool? AttributeBitValue { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string IhaId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string AttributeTextValue { get; set; }
        [DataMember]
        public decimal? AttributeNumericValue { get; set; }
        [DataMember]
        public DateTime? AttributeDateTimeValue { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Hint { get; set; }
    }
}
