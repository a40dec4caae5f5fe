/*
 * Serializable request that pairs a list of HmiIds with one period description and an IsDeleted
 * flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AutoMasterInvPeriodDescRequest
    {
        [DataMember]
        public List<string> HmiIds { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PeriodDesc { get; set; }
    }
}
