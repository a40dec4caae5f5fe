/*
 * Serializable row pairing one requirement entry with its type, description, document, status
 * text, short code and colour, plus total and unread memo counts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCRMemoDetails
    {
        [DataMember]
        public string CrqId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrqTypeDesc { get; set; }
        [DataMember]
        public string RequirementDesc { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusColorCode { get; set; }
        /// <summary>
        /// Nullable counts. Nothing here keeps UnreadMemoCount at or below TotalMemoCount.
        /// </summary>
        [DataMember]
        public int? TotalMemoCount { get; set; }
        [DataMember]
        public int? UnreadMemoCount { get; set; }
    }
}
