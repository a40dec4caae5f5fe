/*
 * Posts a pay period to accounts: invoice header currency, text and total, a list of
 * InvoiceDetailLineRequest lines, CmpId and CoyId, the period end date and signed-stamp details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PostToAccountRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<InvoiceDetailLineRequest> InvoiceDetailLines { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InhCurrency { get; set; }
        [DataMember]
        public string InhText { get; set; }
        [DataMember]
        public decimal? InhTotal { get; set; }
        /// <summary>
        /// IsSignedStampRequired and PortageSignedOn are independent members; this type does not
        /// require a date when the flag is true.
        /// </summary>
        [DataMember]
        public bool IsSignedStampRequired { get; set; }
        [DataMember]
        public DateTime PayPeriodEndDate { get; set; }
        [DataMember]
        public DateTime? PortageSignedOn { get; set; }
    }
}
