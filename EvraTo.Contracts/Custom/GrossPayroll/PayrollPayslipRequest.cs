/*
 * Requests payslip work for one PayId: CrewDetails lists the crew as Lookup entries, and
 * PayslipGenerationFlag picks a PayslipGenerationStage, taking the enum's zero value when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPayslipRequest
    {
        [DataMember]
        public List<Lookup> CrewDetails { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public PayslipGenerationStage PayslipGenerationFlag { get; set; }
    }
}
