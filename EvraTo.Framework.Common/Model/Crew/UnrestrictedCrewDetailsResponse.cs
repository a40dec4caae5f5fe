/*
 * Reply holding a list of crew ids, which is null when the sender sets none.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class UnrestrictedCrewDetailsResponse
    {
        [DataMember]
        public List<string> CrewIds { get; set; }
    }
}
