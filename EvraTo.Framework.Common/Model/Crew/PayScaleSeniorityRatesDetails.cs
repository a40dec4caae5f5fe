/*
 * Data contract for one rank's seniority rates under a pay-scale header. It pairs a rank-based
 * year and rate with a company-based year, rate and maximum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleSeniorityRatesDetails
    {
        [DataMember]
        public string PssId { get; set; }
        [DataMember]
        public string PhaId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public int? RankSeniorityYear { get; set; }
        /// <summary>
        /// The rates and the maximum are nullable, so null means no value was supplied, which is
        /// not the same as zero.
        /// </summary>
        [DataMember]
        public decimal? RankSeniorityRate { get; set; }
        [DataMember]
        public int? CompanySeniorityYear { get; set; }
        [DataMember]
        public decimal? CompanySeniorityRate { get; set; }
        [DataMember]
        public decimal? CompanySeniorityMax { get; set; }
        /// <summary>
        /// This defaults to false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
