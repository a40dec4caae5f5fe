/*
 * Requests rank details for the listed rank identifiers; IncludeInactive stays false when the
 * sender leaves it out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewRanksDetailsRequest
    {
        [DataMember]
        public List<string> RankIDs { get; set; }
        [DataMember]
        public bool IncludeInactive { get; set; }
    }
}
