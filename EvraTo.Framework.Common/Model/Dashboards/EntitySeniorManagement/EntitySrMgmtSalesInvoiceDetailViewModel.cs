/*
 * One row shape shared across several senior management invoice grids. Besides its own sales
 * invoice members, it repeats every member of the approved-invoice, unallocated-payment and
 * disputed-invoice row classes in this namespace, under the same names and types; the one
 * exception is IsCreditNote, which is a plain bool here. Because the names match, copying values
 * by member name carries each value across. Members that a row does not set stay null, or 0 and
 * false for the plain value types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntitySrMgmtSalesInvoiceDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string QuotationName { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        /// <summary>
        /// Curr, Currency, CurId and InvoiceCurId are four separate currency strings. Nothing here
        /// keeps them in agreement or ties each one to particular amounts.
        /// </summary>
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? TotalAmountUSD { get; set; }
        [DataMember]
        public string SalesInvoiceAuthLevel { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        /// <summary>
        /// This is a plain bool here, while EntityO2CSalesInvoiceApprovedDetailViewModel uses
        /// bool?. Copying that member therefore needs a rule for null; for example,
        /// GetValueOrDefault() turns null into false.
        /// </summary>
        [DataMember]
        public bool IsCreditNote { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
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
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public string SrcCmpId { get; set; }
        [DataMember]
        public string DstCmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// A non-nullable long, so it is serialized as 0 for rows that never set it.
        /// </summary>
        [DataMember]
        public long Attribute { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepName { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string PaymentTerm { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        /// <summary>
        /// The priority is held as both a number and a name, in two members that must be set
        /// together.
        /// </summary>
        [DataMember]
        public int? SupplierCompanyPriorityType { get; set; }
        [DataMember]
        public string SupplierCompanyPriorityTypeName { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public string InhStatus { get; set; }
        [DataMember]
        public DateTime? InvoiceSupplyDate { get; set; }
        [DataMember]
        public DateTime? InvoiceDueDate { get; set; }
        [DataMember]
        public string InvoiceCurId { get; set; }
        [DataMember]
        public decimal? InvoiceAmountUSD { get; set; }
        [DataMember]
        public string InvoiceSupplierRefNumber { get; set; }
        [DataMember]
        public string AstId { get; set; }
    }
}
