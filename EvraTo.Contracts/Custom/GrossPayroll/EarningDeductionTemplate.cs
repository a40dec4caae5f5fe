using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class EarningDeductionTemplate
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PeriodId { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string ColumnHeader { get; set; }
    }
}
