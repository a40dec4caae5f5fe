/*
 * Request with an IsApplySeniorityRates flag, a payroll period id and a list of
 * ImportPayrollSeniorityRateResponse rows; the flag defaults to false when omitted.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportPayrollSeniorityRateRequest
    {
        [DataMember]
        public bool IsApplySeniorityRates { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public List<ImportPayrollSeniorityRateResponse> CrewSeniorityRateList { get; set; }
    }
}
