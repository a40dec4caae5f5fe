/*
 * Gives one rank's pay scale at a seniority year, with its wage id, an active flag and a list of
 * EarningAndContribution entries, each pairing a pay scale number with its value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleItemDetails
    {
        [DataMember]
        public bool IsPayscaleActive { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public int SeniorityYear { get; set; }
        [DataMember]
        public string PayscaleWageId { get; set; }
        /// <summary>
        /// This list is null, not empty, when it is absent from input.
        /// </summary>
        [DataMember]
        public List<EarningAndContribution> EarningAndContributions { get; set; }
    }
}
