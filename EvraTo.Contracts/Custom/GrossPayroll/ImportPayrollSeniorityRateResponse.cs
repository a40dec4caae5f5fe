/*
 * One seniority row keyed by PPCId, with a list of PSN id strings and separate non-nullable
 * company and rank seniority amounts that read 0 when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportPayrollSeniorityRateResponse
    {
        [DataMember]
        public decimal CompanySeniorityAmount { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public List<string> PSNIdListToCancel { get; set; }
        [DataMember]
        public decimal RankSeniorityAmount { get; set; }
    }
}
