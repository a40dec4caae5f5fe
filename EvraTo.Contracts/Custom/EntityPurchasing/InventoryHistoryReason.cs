/*
 * Describes one inventory history reason code for a company. It holds the code and description,
 * the credit and debit account ids with their descriptions, audit stamps and two integer
 * attributes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class InventoryHistoryReason
    {
        [DataMember]
        public string IhrId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string IhrCode { get; set; }
        [DataMember]
        public string IhrDescription { get; set; }
        [DataMember]
        public string CrAccId { get; set; }
        [DataMember]
        public string CrAccDesc { get; set; }
        [DataMember]
        public string DrAccId { get; set; }
        [DataMember]
        public string DrAccDesc { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// IhAttribute and Attribute are separate ints that are not nullable and read as 0 when
        /// omitted. This type gives their values no meaning.
        /// </summary>
        [DataMember]
        public int IhAttribute { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        /// <summary>
        /// Not nullable, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool ReasonCodeActive { get; set; }
    }
}
