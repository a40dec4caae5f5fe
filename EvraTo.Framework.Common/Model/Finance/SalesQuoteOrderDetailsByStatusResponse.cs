/*
 * Row for a sales quote or order: order number, company, currency, customer, project code and
 * description, quotation name, two dates and a total.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesQuoteOrderDetailsByStatusResponse
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Cur { get; set; }
        [DataMember]
        public string CustName { get; set; }
        /// <summary>
        /// ExpectedDate and OrderDate are non-nullable, so an unset date arrives as
        /// DateTime.MinValue, and TotalAmount likewise reads 0.
        /// </summary>
        [DataMember]
        public DateTime ExpectedDate { get; set; }
        [DataMember]
        public DateTime OrderDate { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string QuotationName { get; set; }
        [DataMember]
        public decimal TotalAmount { get; set; }
    }
}
