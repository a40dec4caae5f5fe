/*
 * Filters a crew pool search by description, a list of CrewPoolType values, a StatusFilter, a site
 * id and the FetchHOBGroups flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class SearchCrewPoolRequest
    {
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public List<CrewPoolType> PoolType { get; set; }
        /// <summary>
        /// This type is written with a global:: qualified name. It resolves into the same
        /// enumeration namespace that the using directive above imports.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Crew.StatusFilter FetchActive { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public bool FetchHOBGroups { get; set; }
    }
}
