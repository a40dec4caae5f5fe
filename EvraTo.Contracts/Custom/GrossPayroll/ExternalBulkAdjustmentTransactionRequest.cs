using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExternalBulkAdjustmentTransactionRequest
    {
        [DataMember]
        public string PayId { get; set; }
    }
}
