/*
 * Wraps an on-board crew list request together with an ObjectiveReviewedByRanks value, so a single
 * message carries both.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.CrewOnBoard;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewObjectiveReviewerListRequest
    {
        [DataMember]
        public OBCrewListRequest OBCrewListRequest { get; set; }
        [DataMember]
        public ObjectiveReviewedByRanks ObjectiveReviewedByRank { get; set; }
    }
}
