/*
 * Describes a user task type: identifier, type id, optional response data type and completion
 * period, description, title, outcome type, whether users can mark it complete, and an optional
 * group id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserTaskTypeDetail
    {
        [DataMember]
        public string UTTIdentifier { get; set; }
        [DataMember]
        public int TypeId { get; set; }
        /// <summary>
        /// These nullable ints let a task type have no response data type, no completion period or
        /// no group.
        /// </summary>
        [DataMember]
        public int? ResponseDataTypeId { get; set; }
        [DataMember]
        public int? ToBeCompletedIn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public int OutcomeType { get; set; }
        [DataMember]
        public bool CanTaskBeMarkedCompletedByUser { get; set; }
        [DataMember]
        public int? TaskTypeGroupId { get; set; }
    }
}
