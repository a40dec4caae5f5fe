/*
 * Request data contract syncing transactions into payroll for one PayId. ServiceIds is a single
 * string, not a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class SyncTransactionsToPayrollRequest
    {
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ServiceIds { get; set; }
    }
}
