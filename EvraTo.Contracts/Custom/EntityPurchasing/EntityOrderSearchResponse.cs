/*
 * Describes one order row returned by a search, as a data contract made of strings and two
 * nullable dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderSearchResponse
    {
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// CoyId/CoyName and CompanyId/CompanyName are two separate id-and-name pairs. StageId,
        /// StatusId and TypeId each come with their own description string, sent alongside the id.
        /// </summary>
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string OrderPriorityId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// OrderDate and RequisitionDate are nullable and stay null when not supplied.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
    }
}
