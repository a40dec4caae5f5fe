/*
 * Gives a client's vessel management details as plain strings: the accounting company, chart
 * header, company and its currency, plus flag and vessel type descriptions.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class VesselManagementDetailForClient
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string FlagDescription { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
    }
}
