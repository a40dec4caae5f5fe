/*
 * Options for producing a customer statement report: whether to export it as PDF and in base
 * currency, and which columns and fields to show.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CustomerStatementReportParameter
    {
        /// <summary>
        /// Every option here is a non-nullable bool, so any option the sender leaves unset is
        /// false.
        /// </summary>
        [DataMember]
        public bool IsExportAsPdf { get; set; }
        [DataMember]
        public bool IsExportInBaseCur { get; set; }
        [DataMember]
        public bool IsCustomerColumnVisible { get; set; }
        [DataMember]
        public bool IsDaysAgedColumnVisible { get; set; }
        [DataMember]
        public bool IsTravelDateColumnVisible { get; set; }
        [DataMember]
        public bool IsInvoiceTextColumnVisible { get; set; }
        [DataMember]
        public bool IsCommentsColumnVisible { get; set; }
        [DataMember]
        public bool IsBankDetailsVisible { get; set; }
        [DataMember]
        public bool IsApInvoiceStatusVisible { get; set; }
        [DataMember]
        public bool IsClientReferenceFieldVisible { get; set; }
        [DataMember]
        public bool IsBeneficiaryFieldVisible { get; set; }
        [DataMember]
        public bool IsDisplayBaseColumns { get; set; }
    }
}
