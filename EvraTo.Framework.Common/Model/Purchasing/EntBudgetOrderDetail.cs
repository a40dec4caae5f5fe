/*
 * One order row keyed by accounting company and order number, with its title, date and the
 * nullable InvoicedAmt and LocalCost. CurrencyId travels as a separate string, and the type itself
 * does no conversion between amounts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntBudgetOrderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? InvoicedAmt { get; set; }
        [DataMember]
        public decimal? LocalCost { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
    }
}
