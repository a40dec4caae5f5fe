/*
 * Sends one IncidentId with a list of IncManVRulesResponse entries; the list stays null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class SaveEditedVRulesRequest
    {
        [DataMember]
        public string IncidentId { get; set; }
        [DataMember]
        public List<IncManVRulesResponse> RuleList { get; set; }
    }
}
