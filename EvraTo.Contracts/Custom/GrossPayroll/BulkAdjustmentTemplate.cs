using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentTemplate
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
