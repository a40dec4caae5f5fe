/*
 * Request for one payroll period whose rows are ImportBulkAdjustmentMultiTypeResponse objects, so
 * each row carries that type's fields, ErrorMessage included.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportBulkAdjustmentMultiTypeRequest
    {
        [DataMember]
        public List<ImportBulkAdjustmentMultiTypeResponse> CrewAdjustmentDetailList { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
    }
}
