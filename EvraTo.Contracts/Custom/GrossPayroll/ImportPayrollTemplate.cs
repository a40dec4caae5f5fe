/*
 * Top of a three-level payroll import: CrewsDetail holds CrewPayrollDetail rows, each with its own
 * CrewTransactionDetail list. The request is scoped by payroll period, client and vessel ids, and
 * its IsOffSigner and MarkInitialBalancesImported flags default to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportPayrollTemplate
    {
        [DataMember]
        public List<CrewPayrollDetail> CrewsDetail { get; set; }
        [DataMember]
        public bool IsOffSigner { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
    }
}
