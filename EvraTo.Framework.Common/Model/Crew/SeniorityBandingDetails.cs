/*
 * Data contract for one seniority banding row, giving a year range, a seniority type and an amount
 * for a pay item and rank, linked to a banding header.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SeniorityBandingDetails
    {
        /// <summary>
        /// FromYear and ToYear are both nullable, and nothing here checks that FromYear is not
        /// above ToYear.
        /// </summary>
        [DataMember]
        public int? FromYear { get; set; }
        [DataMember]
        public int? ToYear { get; set; }
        [DataMember]
        public string SeniorityBandingsId { get; set; }
        [DataMember]
        public int? SeniorityType { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string PayItemId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string SeniorityBandingsHeaderId { get; set; }
    }
}
