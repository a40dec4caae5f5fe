/*
 * Returns the outcome of saving a planned crew service: the service id, an assignment notification
 * id, whether auto-approval succeeded, and the ids of deleted sets.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class SaveCrewServicePlannedResponse
    {
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        [DataMember]
        public bool IsAutoApproveSucceed { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// This list has no initializer, so it may be null rather than empty.
        /// </summary>
        [DataMember]
        public List<string> DeletedSetIds { get; set; }
    }
}
