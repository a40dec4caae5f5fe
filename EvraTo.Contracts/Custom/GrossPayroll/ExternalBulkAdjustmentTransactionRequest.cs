/*
 * Request pairing a PayId with a System.Data.DataTable that holds the incoming rows.
 */
using System.Runtime.Serialization;
using System.Data;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExternalBulkAdjustmentTransactionRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public DataTable DataTable { get; set; }
    }
}
