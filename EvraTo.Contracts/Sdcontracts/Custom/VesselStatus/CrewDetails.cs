using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.VesselStatus
{
    /// <summary>
    /// A crew member on board the vessel, as the activities overview returns it.
    /// </summary>
    [DataContract]
    public class CrewDetails
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwSurname { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }

        /// <summary>
        /// Days from today to the end of the crew member's contract; worked out by the screen
        /// that shows the list.
        /// </summary>
        public int DaysLeft { get; set; }
    }
}
