/*
 * Wraps a count and a list of CrewCellDocActionDetailResponse entries; ResultCount is set on its
 * own and is not computed from DetailsList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCellDocActionResponse
    {
        [DataMember]
        public int ResultCount { get; set; }
        /// <summary>
        /// Deserialization does not run a constructor, so an omitted list arrives as null rather
        /// than empty.
        /// </summary>
        [DataMember]
        public List<CrewCellDocActionDetailResponse> DetailsList { get; set; }
    }
}
