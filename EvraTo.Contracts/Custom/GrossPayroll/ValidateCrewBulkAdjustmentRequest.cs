/*
 * Asks for a bulk adjustment to be validated for one pay item and payroll period. PpcIds is held
 * as one single string, not as a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ValidateCrewBulkAdjustmentRequest
    {
        [DataMember]
        public string PayItemId { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public string PpcIds { get; set; }
    }
}
