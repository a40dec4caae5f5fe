/*
 * One entry of a vessel's management office history. Each change pairs a previous and a new value
 * for the validity period, the service value and the name. Alongside these it carries the
 * uploader, their role, the action, the service and the event type, each as an id with a display
 * name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class VesselManagementOfficeHistoryResponse
    {
        /// <summary>
        /// All four validity dates are nullable, so either side of a change can be absent and is
        /// serialized as nil rather than as a default date.
        /// </summary>
        [DataMember]
        public DateTime? PreviousValidFrom { get; set; }
        [DataMember]
        public string VlkIdServiceType { get; set; }
        [DataMember]
        public DateTime? PreviousValidTo { get; set; }
        [DataMember]
        public DateTime? NewValidFrom { get; set; }
        [DataMember]
        public DateTime? NewValidTo { get; set; }
        [DataMember]
        public DateTime? UploadDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// VroActionId/VroActionName and VroServiceId/VroServiceName come as id and name pairs, as
        /// do UploadedById/UploadedByName and RoleId/RoleName. Only the ids are suited for
        /// matching.
        /// </summary>
        [DataMember]
        public string VroId { get; set; }
        [DataMember]
        public string VroActionId { get; set; }
        [DataMember]
        public string VroActionName { get; set; }
        [DataMember]
        public string PreviousServiceValue { get; set; }
        [DataMember]
        public string NewServiceValue { get; set; }
        [DataMember]
        public string PreviousName { get; set; }
        [DataMember]
        public string NewName { get; set; }
        [DataMember]
        public string UploadedById { get; set; }
        [DataMember]
        public string UploadedByName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string VroServiceId { get; set; }
        [DataMember]
        public string VroServiceName { get; set; }
        /// <summary>
        /// The event type comes as id (VlkIdEventType) plus name (EventType), in the same way the
        /// service type appears as VlkIdServiceType.
        /// </summary>
        [DataMember]
        public string VlkIdEventType { get; set; }
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public string VotId { get; set; }
    }
}
