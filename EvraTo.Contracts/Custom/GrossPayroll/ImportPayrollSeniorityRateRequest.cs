using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportPayrollSeniorityRateRequest
    {
        [DataMember]
        public bool IsApplySeniorityRates { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
    }
}
