/*
 * Request data contract saving a list of payroll period transaction details as crew adjustments,
 * with flags for bulk adjustment and for off-signers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class SaveCrewAdjustmentsRequest
    {
        [DataMember]
        public List<PayrollPeriodTransactionDetail> AdjustmentList { get; set; }
        [DataMember]
        public bool IsForBulkAdjustment { get; set; }
        [DataMember]
        public bool IsForOffSigners { get; set; }
    }
}
