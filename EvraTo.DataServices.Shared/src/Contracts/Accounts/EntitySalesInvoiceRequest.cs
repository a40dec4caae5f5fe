/*
 * Carries a sales invoice for submission as a data contract. It holds the supplying and customer
 * company identifiers and names, voucher and header references, currency totals, and the invoice,
 * transaction, payment and service dates. It also carries notes and the list of
 * EntitySalesInvoiceDetailLine lines, with two flags, isCreateAP and isCreditNote, travelling
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceRequest
    {
        [DataMember]
        public string CmpId { get; set; }

        [DataMember]
        public string CustCmpId { get; set; }

        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public string CoyName { get; set; }

        [DataMember]
        public string CustCoyId { get; set; }

        [DataMember]
        public string CustCoyName { get; set; }

        [DataMember]
        public string InhVoucher { get; set; }

        [DataMember]
        public string InhId { get; set; }

        [DataMember]
        public string ChhId { get; set; }

        [DataMember]
        public string CurrId { get; set; }

        /// <summary>
        /// The five totals are separate nullable fields, and nothing here checks that they match
        /// the sum of the matching amounts on the detail lines.
        /// </summary>
        [DataMember]
        public decimal? TotalCur { get; set; }

        [DataMember]
        public decimal? TotalBaseCur { get; set; }

        [DataMember]
        public decimal? TotalLocalCur { get; set; }

        [DataMember]
        public decimal? TotalUsd { get; set; }

        [DataMember]
        public decimal? TotalEuro { get; set; }

        [DataMember]
        public string InvoiceNo { get; set; }

        [DataMember]
        public string VesselCoyID { get; set; }

        [DataMember]
        public string VesselOrderNo { get; set; }

        [DataMember]
        public DateTime? TransDate { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public DateTime? PaymentDate { get; set; }

        [DataMember]
        public string Project { get; set; }

        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// A plain int, so an omitted value deserializes as 0.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }

        /// <summary>
        /// May arrive null or empty, and each entry is one invoice line.
        /// </summary>
        [DataMember]
        public List<EntitySalesInvoiceDetailLine> SalesInvoiceDetail { get; set; }

        /// <summary>
        /// Both flags are non-nullable bools, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool isCreateAP { get; set; }

        [DataMember]
        public bool isCreditNote { get; set; }

        [DataMember]
        public string DepId { get; set; }

        /// <summary>
        /// The bounds of the service period are nullable independently, and no order between from
        /// and to is enforced here.
        /// </summary>
        [DataMember]
        public DateTime? ServiceFromDate { get; set; }

        [DataMember]
        public DateTime? ServiceToDate { get; set; }

        [DataMember]
        public string DocumentDescription { get; set; }

    }


}
