using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewEarningDeductionColumnDetails
    {
        [DataMember]
        public string PpcId { get; set; }
    }
}
