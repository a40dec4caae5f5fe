/*
 * Crew search by ForeName, LastName and PCN; LastName here pairs with SurName in
 * ReportCrewControlResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportCrewControlSearchRequest
    {
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string PCN { get; set; }
    }
}
