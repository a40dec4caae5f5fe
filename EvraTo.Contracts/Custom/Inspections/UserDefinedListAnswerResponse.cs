using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    /// <summary>
    /// Answer option for a user-defined list, with an optional risk value and flags.
    /// </summary>
    [DataContract]
    public class UserDefinedListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
        /// <summary>
        /// RiskRatingValue is nullable, so an option can carry no rating at all.
        /// </summary>
        [DataMember]
        public decimal? RiskRatingValue { get; set; }
        [DataMember]
        public bool IsFindingRequired { get; set; }
        [DataMember]
        public string ListName { get; set; }
        /// <summary>
        /// IsDeleted is three-state here, while IsFindingRequired is a plain false-by-default flag.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
