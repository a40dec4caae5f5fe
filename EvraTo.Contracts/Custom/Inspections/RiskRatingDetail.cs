/*
 * Risk rating band with an id, type, numeric start and end, description, action and adjustment
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class RiskRatingDetail
    {
        [DataMember]
        public string RitId { get; set; }
        [DataMember]
        public string RiskRatingType { get; set; }
        /// <summary>
        /// The bounds are plain ints that default to 0, and this class imposes no ordering between
        /// StartRange and EndRange.
        /// </summary>
        [DataMember]
        public int EndRange { get; set; }
        [DataMember]
        public int StartRange { get; set; }
        [DataMember]
        public string RiskRatingDescription { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Adjustment { get; set; }
    }
}
