/*
 * Holds one row of a third-party crew search result: identity number, crew name, position, company
 * name and notes. All five are strings, so any of them may come back null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ThirdPartyCrew
{
    [DataContract]
    public class ThirdPartyCrewSearchResponse
    {
        [DataMember]
        public string IdentityNumber { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
