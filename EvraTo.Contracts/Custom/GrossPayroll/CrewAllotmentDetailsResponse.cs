/*
 * Header data for a crew allotment run: pay identifiers and period, payroll status, company and
 * accounting company names, frequency, client and accounting company currencies, chart header,
 * vessel accounting office and four flags. String members arrive null if not sent, and PayPeriod
 * is a string rather than a date.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAllotmentDetailsResponse
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ClientCurr { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string PayPeriod { get; set; }
        [DataMember]
        public string PayrollStatus { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string FrequencyIdentifier { get; set; }
        [DataMember]
        public string FrequencyDescription { get; set; }
        [DataMember]
        public string VesselAccountingOffice { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string AccCompanyCurr { get; set; }
        /// <summary>
        /// The four flags are plain bools that default to false when the sender omits them.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsInvoiceApprovalRequired { get; set; }
        [DataMember]
        public bool IsVesselRegisteredWithAPS { get; set; }
        [DataMember]
        public bool IsImportAllowedOnAPSVessel { get; set; }
    }
}
