/*
 * One approved sales invoice row for a dashboard detail grid, with every property a DataMember.
 * The amounts, the invoice date and the credit-note flag are nullable and may arrive as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntityO2CSalesInvoiceApprovedDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public string SrcCmpId { get; set; }
        [DataMember]
        public string DstCmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// A bool? has three states, so a test such as IsCreditNote == true passes over rows where
        /// the flag is null as well as rows where it is false.
        /// </summary>
        [DataMember]
        public bool? IsCreditNote { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// A non-nullable long, so a row that never sets it carries 0.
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
    }
}
