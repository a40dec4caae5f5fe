/*
 * Carries the values of an order preview as a data contract: company, account, several ids with
 * their descriptions, order type and priority, three nullable dates and two flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderPreview
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string EpoId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        /// <summary>
        /// The Eos fields, like the PsoId/PsoName, PatIdOrderType/OrderTypeDescription and
        /// PatIdOrderPriority/OrderPriorityDescription pairs, travel as id plus text. Nothing here
        /// looks up one from the other, so each pair has to be filled together.
        /// </summary>
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string EosDescription { get; set; }
        [DataMember]
        public string EosShortCode { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoName { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        [DataMember]
        public string OrderTypeDescription { get; set; }
        [DataMember]
        public string PatIdOrderPriority { get; set; }
        [DataMember]
        public string OrderPriorityDescription { get; set; }
        /// <summary>
        /// OrderDate, RequisitionDate and ReceivedDate are nullable, so each can stay null
        /// independently of the others.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        /// <summary>
        /// IsTracked and IsLongTermStorage default to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsTracked { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public bool IsLongTermStorage { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
    }
}
