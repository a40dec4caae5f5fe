/*
 * Describes one inventory history reason code with its credit and debit account keys, description
 * and create and update audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InventoryHistoryReasonMain
    {
        /// <summary>
        /// Attribute and IhAttribute are separate non-nullable ints, and either one arrives as 0
        /// when it is not sent.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CrAccId { get; set; }
        [DataMember]
        public string DrAccId { get; set; }
        [DataMember]
        public int IhAttribute { get; set; }
        [DataMember]
        public string IhrCode { get; set; }
        [DataMember]
        public string IhrCreatedBy { get; set; }
        [DataMember]
        public DateTime? IhrCreatedOn { get; set; }
        [DataMember]
        public string IhrDescription { get; set; }
        [DataMember]
        public string IhrId { get; set; }
        [DataMember]
        public string IhrUpdatedBy { get; set; }
        [DataMember]
        public DateTime? IhrUpdatedOn { get; set; }
    }
}
