/*
 * Reports whether payslips go to the seafarer and to the vessel master, each false by default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PreviewPayslipHeaderResponse
    {
        [DataMember]
        public bool SendPayslipToSeafarer { get; set; }
        [DataMember]
        public bool SendPayslipToVesselMaster { get; set; }
    }
}
