/*
 * Request carrying a list of crew ids and a user site id. The list is null until a caller assigns
 * it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class UnrestrictedCrewDetailsRequest
    {
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public string UserSiteId { get; set; }
    }
}
