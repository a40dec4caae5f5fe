/*
 * Requests transaction headers for one PayId, filtered by a PayrollStatuses list that is null
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodTranHeaderRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> PayrollStatuses { get; set; }
    }
}
