/*
 * Describes one attribute on an e-form template: its lookup name, description, sort order and data
 * type. Its value is held in separate text, bit, numeric and date slots.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer
{
    [DataContract]
    public class EFormMaintainerAttributeDetailResponse
    {
        [DataMember]
        public string EtaId { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string VlkIdAttributeType { get; set; }
        [DataMember]
        public string EtaAttributeValueText { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string VlkAttributeName { get; set; }
        [DataMember]
        public string VlkAttributeDescription { get; set; }
        [DataMember]
        public int VlkAttributeDataType { get; set; }
        [DataMember]
        public bool EtaDeleted { get; set; }
        /// <summary>
        /// The bit and numeric slots are non-nullable, so an unused slot reads as false or 0 and
        /// can't be told apart from a real false or zero. Only the date slot can be null.
        /// </summary>
        [DataMember]
        public bool EtaAttributeValueBit { get; set; }
        [DataMember]
        public decimal EtaAttributeValueNumeric { get; set; }
        [DataMember]
        public int VlkSortOrder { get; set; }
        [DataMember]
        public DateTime? EtaAttributeValueDate { get; set; }
    }
}
