/*
 * Holds the header text for a recruitment memo: an integer recruitment status plus string rank,
 * nationality, vessel, client, recruiter cell and recruiter.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class RecruitmentMemoHeaderDetails
    {
        /// <summary>
        /// This is the only numeric field; the rest carry display strings.
        /// </summary>
        [DataMember]
        public int RecruitmentStatus { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string RecruiterCell { get; set; }
        [DataMember]
        public string Recruiter { get; set; }
    }
}
