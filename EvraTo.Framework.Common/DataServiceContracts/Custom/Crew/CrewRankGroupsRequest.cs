/*
 * Two flags for a rank group query; both are plain bools, so a request that leaves them unset
 * sends false for each.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewRankGroupsRequest
    {
        [DataMember]
        public bool FetchInActiveGroups { get; set; }
        [DataMember]
        public bool FetchIsRequiredForOmv { get; set; }
    }
}
