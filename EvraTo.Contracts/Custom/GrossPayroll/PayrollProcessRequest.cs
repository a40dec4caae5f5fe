/*
 * Asks for payroll processing of the listed pay periods and crew, with IsOffSigners and
 * MarkInitialBalancesImported flags; both lists are null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollProcessRequest
    {
        [DataMember]
        public List<string> PayperiodList { get; set; }
        [DataMember]
        public List<string> CrewList { get; set; }
        [DataMember]
        public bool IsOffSigners { get; set; }
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
    }
}
