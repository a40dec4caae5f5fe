/*
 * Describes an action on a user task recipient: the task, user and crew ids, a CplID and a PotID,
 * remarks, and flags for unassigning and for changing the owner.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UTRecipientDetails
    {
        [DataMember]
        public string TaskID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string CplID { get; set; }
        [DataMember]
        public string PotID { get; set; }
        [DataMember]
        public string CrewID { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Both flags are plain bools and default to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsForUnassign { get; set; }
        [DataMember]
        public bool IsChangeOwner { get; set; }
    }
}
