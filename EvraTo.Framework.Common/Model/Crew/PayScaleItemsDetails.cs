/*
 * Data contract for one pay-scale row, holding its seniority year and rank fields, its rank and
 * display fields, and a cancelled flag, plus a cloning helper.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleItemsDetails
    {
        [DataMember]
        public string PswId { get; set; }
        [DataMember]
        public int? SeniorityYear { get; set; }
        [DataMember]
        public string SeniorityRankId { get; set; }
        [DataMember]
        public string SeniorityRank { get; set; }
        [DataMember]
        public string SeniorityEquivalentRank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string SortOrder { get; set; }
        [DataMember]
        public string ShortCode { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every field here is a string, a nullable int or a
        /// bool, so the clone shares no changeable state with its source.
        /// </summary>
        public PayScaleItemsDetails GetClone()
        {
            return (PayScaleItemsDetails)MemberwiseClone();
        }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
