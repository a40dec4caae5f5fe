/*
 * Names a PayId and CoyId together with a PPC_IdList list, which is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> PPC_IdList { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
