/*
 * A document attached to a schedule task, holding its title, file path, creation time, owning task
 * and other identifiers, a deleted flag and a TransferToOffice flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ScheduleTaskDocument
    {
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        /// <summary>
        /// UniqueIdentifier is a non-nullable Guid, unlike the string identifiers around it, so the
        /// serializer emits it in every message.
        /// </summary>
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string StdId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public bool TransferToOffice { get; set; }
    }
}
