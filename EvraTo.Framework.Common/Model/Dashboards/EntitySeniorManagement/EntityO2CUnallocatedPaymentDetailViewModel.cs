/*
 * One unallocated payment row for a dashboard grid, with every property a DataMember and the
 * amounts and supply date nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntityO2CUnallocatedPaymentDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public DateTime? DateSupInv { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string Customer { get; set; }
        [DataMember]
        public string CustCoy { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// The three amounts are independent nullable decimals. A null is not treated as 0 when
        /// they are combined: in C#, 100m + null gives null, so any sum needs GetValueOrDefault()
        /// on each term.
        /// </summary>
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public decimal? OutstandingAmount { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public string ApType { get; set; }
        [DataMember]
        public string InvoiceStatus { get; set; }
    }
}
