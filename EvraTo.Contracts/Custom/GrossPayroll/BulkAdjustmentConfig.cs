using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentConfig
    {
        [DataMember]
        public bool Validate { get; set; }
    }
}
