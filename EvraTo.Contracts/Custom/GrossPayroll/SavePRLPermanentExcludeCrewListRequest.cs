/*
 * Saves permanent include and exclude choices for one PayId as a list of
 * PayrollCrewIncludeExcludeDetail entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SavePRLPermanentExcludeCrewListRequest
    {
        [DataMember]
        public List<PayrollCrewIncludeExcludeDetail> IncludeExcludeCrewList { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}
