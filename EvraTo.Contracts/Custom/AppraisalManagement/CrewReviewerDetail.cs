/*
 * A reviewer's crew identity and rank alongside a UserId and display name, with the person's names
 * in separate parts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewReviewerDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string UserId { get; set; }
        /// <summary>
        /// Stored as given, not built from FirstName, MiddleName and LastName.
        /// </summary>
        [DataMember]
        public string UserDisplayName { get; set; }
    }
}
