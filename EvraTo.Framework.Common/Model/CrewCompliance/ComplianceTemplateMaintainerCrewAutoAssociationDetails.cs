/*
 * Carries crew auto-association choices as owner and rank pairs, each an all-flag plus an id list;
 * a list stays null when the payload omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerCrewAutoAssociationDetails
    {
        [DataMember]
        public bool IsOwnerAll { get; set; }
        [DataMember]
        public bool IsRankAll { get; set; }
        [DataMember]
        public List<string> OwnerIds { get; set; }
        [DataMember]
        public List<string> RankIds { get; set; }
    }
}
