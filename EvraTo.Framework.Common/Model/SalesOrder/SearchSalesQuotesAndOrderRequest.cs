/*
 * Search filters for sales quotes and orders: customer, CoyId, order number, project, quotation
 * name, stage, status and two date ranges. Every filter is a string or a nullable date, so any may
 * be null, and the receiver decides what null means.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SearchSalesQuotesAndOrderRequest
    {
        [DataMember]
        public string CmpIdCustomer { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// FromDate with ToDate and OrderFromDate with OrderToDate form two separate ranges;
        /// nothing here checks that a start comes before its end.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? OrderFromDate { get; set; }
        [DataMember]
        public DateTime? OrderToDate { get; set; }
        [DataMember]
        public string ProjectCodeId { get; set; }
        [DataMember]
        public string QuotationName { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
