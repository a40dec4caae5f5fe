using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollExcelRequest
    {
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
    }
}
