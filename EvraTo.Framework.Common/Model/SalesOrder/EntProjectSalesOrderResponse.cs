/*
 * Response data contract for one sales order listed against a project. It holds company, order and
 * customer values, stage and status descriptions, two amounts each with a currency id, project
 * values and requested dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntProjectSalesOrderResponse
    {
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string CustCmpName { get; set; }
        [DataMember]
        public string ReqDeliveryLocation { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// CurId with BaseCurId and TotalAmount with BaseAmount come as separate members. The
        /// amounts are nullable, so either can be null on its own, and no conversion between them
        /// happens in this type.
        /// </summary>
        [DataMember]
        public string BaseCurId { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustReference { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string CustOrderNumber { get; set; }
        /// <summary>
        /// Every date in this response is nullable, so an unset requested, expiry or quote-created
        /// date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ReqDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReqShipDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public DateTime? QuoteCreatedOn { get; set; }
    }
}
