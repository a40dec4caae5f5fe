/*
 * Carries a request naming crew identifiers, plus a flag that decides whether cancelled crew are
 * also returned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPersonalDetailsRequest
    {
        [DataMember]
        public List<string> CrewIDs { get; set; }
        [DataMember]
        public bool FetchCancelledCrew { get; set; }
    }
}
