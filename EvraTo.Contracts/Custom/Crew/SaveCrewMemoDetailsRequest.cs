/*
 * Saves a memo for a crew member on a vessel: the memo type as an int, free-text notes and an
 * FkMatchId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class SaveCrewMemoDetailsRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FkMatchId { get; set; }
        /// <summary>
        /// An int code that is 0 if the sender omits it.
        /// </summary>
        [DataMember]
        public int MemoType { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
