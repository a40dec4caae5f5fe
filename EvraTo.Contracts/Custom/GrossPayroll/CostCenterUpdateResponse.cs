/*
 * Reports whether a cost centre update succeeded, along with a result string; OperationSuccess
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CostCenterUpdateResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
        [DataMember]
        public string Result { get; set; }
    }
}
