/*
 * Requests a transaction summary export for one PayId, carrying the client name and pay period
 * name as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollTransactionSummaryExportRequest
    {
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayPeriodName { get; set; }
    }
}
