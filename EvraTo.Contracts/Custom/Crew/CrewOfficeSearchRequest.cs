/*
 * Filter contract for a crew office lookup, made of company type lists and flags that switch parts
 * of the search on or off.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewOfficeSearchRequest
    {
        /// <summary>
        /// A list absent from the message deserializes as null rather than empty, so readers must
        /// check for null before iterating.
        /// </summary>
        [DataMember]
        public List<string> GlobalSiteCompanyTypes { get; set; }
        [DataMember]
        public bool IsGlobalSiteNotRequired { get; set; }
        [DataMember]
        public List<string> CompanyTypes { get; set; }
        [DataMember]
        public bool IsCMSBlockedNotRequired { get; set; }
        [DataMember]
        public bool IsCompanyRequiredInLookup { get; set; }
        [DataMember]
        public string RequiredCompanyId { get; set; }
    }
}
