/*
 * Describes one allowance template detail row, linking a header identifier to a rank and a default
 * rank, with a nullable value and notes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayAllowanceTemplateDetail
    {
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string AllowanceHeaderId { get; set; }
        [DataMember]
        public string DefaultRankDecription { get; set; }
        [DataMember]
        public string AllowanceDetailId { get; set; }
        /// <summary>
        /// Value is decimal?, so a row can carry no value (null), which is distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string DefaultRankId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
