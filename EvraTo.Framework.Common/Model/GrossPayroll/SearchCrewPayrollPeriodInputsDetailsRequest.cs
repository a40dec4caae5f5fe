/*
 * Request data contract for the payroll period inputs of one PpcId, with a flag saying whether
 * cancelled records are required.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class SearchCrewPayrollPeriodInputsDetailsRequest
    {
        [DataMember]
        public bool IsCancelRecordRequired { get; set; }
        [DataMember]
        public string PpcId { get; set; }
    }
}
