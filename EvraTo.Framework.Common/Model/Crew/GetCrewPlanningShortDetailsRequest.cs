/*
 * Selects crew planning short details by SvlId, with two boolean flags named for minimum-dated
 * records and TBA slots. Both flags default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewPlanningShortDetailsRequest
    {
        [DataMember]
        public bool FetchMinimumDatedRecordsOnly { get; set; }
        [DataMember]
        public bool FetchTBASlots { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}
