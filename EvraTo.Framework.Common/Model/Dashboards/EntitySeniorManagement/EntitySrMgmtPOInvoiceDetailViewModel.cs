/*
 * One PO invoice row for a dashboard grid, with every property a DataMember. It carries the goods,
 * freight, tax and total amounts side by side as nullable decimals, along with the order, supplier
 * and authorisation level.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntitySrMgmtPOInvoiceDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string PONumber { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string Cur { get; set; }
        [DataMember]
        public decimal? Freight { get; set; }
        [DataMember]
        public decimal? Tax { get; set; }
        /// <summary>
        /// Amount is a stored value and is not summed from Goods, Freight and Tax here. Any code
        /// that adds those three must handle null, because 50m + null + 5m yields null.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string AuthLevel { get; set; }
        [DataMember]
        public decimal? Goods { get; set; }
        [DataMember]
        public string EicId { get; set; }
    }
}
