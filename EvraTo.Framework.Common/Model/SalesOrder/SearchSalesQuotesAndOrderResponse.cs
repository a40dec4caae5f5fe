/*
 * One row of the sales quote and order search results: amounts, dates, order identity, quotation
 * name, stage and status text, customer details, currency, project and requested delivery
 * location. It is a flat data contract with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SearchSalesQuotesAndOrderResponse
    {
        /// <summary>
        /// TotalAmount and BaseAmount are separate nullable decimals; no link between them is
        /// computed here.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        /// <summary>
        /// These four dates are non-nullable, so a row sent without one deserializes as
        /// DateTime.MinValue; OrderDate above, by contrast, can be null.
        /// </summary>
        [DataMember]
        public DateTime QuoteCreationDate { get; set; }
        [DataMember]
        public DateTime ReqDeliveryDate { get; set; }
        [DataMember]
        public DateTime ReqShipDate { get; set; }
        [DataMember]
        public DateTime ExpirationDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string QuotationName { get; set; }
        [DataMember]
        public string StageName { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerReference { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerOrderNo { get; set; }
        /// <summary>
        /// Currency is a plain string beside the amounts; neither amount carries a currency of its
        /// own.
        /// </summary>
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string ReqDeliveryLocation { get; set; }
    }
}
