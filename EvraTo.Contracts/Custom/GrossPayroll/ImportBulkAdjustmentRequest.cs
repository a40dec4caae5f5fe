/*
 * Request for one payroll period and one PayItemId with a list of BulkAdjustmentTransactionDetails
 * rows; the item id is given once at request level rather than per row.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportBulkAdjustmentRequest
    {
        [DataMember]
        public List<BulkAdjustmentTransactionDetails> CrewAdjustmentDetailList { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public string PayItemId { get; set; }
    }
}
