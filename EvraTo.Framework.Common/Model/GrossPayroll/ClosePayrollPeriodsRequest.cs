/*
 * Request data contract batching several payroll period close requests. It also has flags for
 * fetching additional details and for off-signers, and both default to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class ClosePayrollPeriodsRequest
    {
        [DataMember]
        public List<PayrollPeriodRequest> CloseRequest { get; set; }
        [DataMember]
        public bool FetchAdditionalDetails { get; set; }
        [DataMember]
        public bool IsForOffsigners { get; set; }
    }
}
