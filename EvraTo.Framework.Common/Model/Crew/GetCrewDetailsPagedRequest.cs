/*
 * Carries search text, an optional active-only filter and two boolean flags for a crew details
 * query.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewDetailsPagedRequest
    {
        [DataMember]
        public bool CanCheckClientCrewSearchRestrict { get; set; }
        /// <summary>
        /// This filter is nullable, so null is a third state that is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IncludeOnlyActiveCrew { get; set; }
        [DataMember]
        public bool IsUserTpa { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
