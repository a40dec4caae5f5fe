/*
 * Task search criteria: a set id, a flag for fetching all due tasks, a list of user task status
 * ids and a parent task id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TaskSearchRequest
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public bool FetchAllTaskDue { get; set; }
        [DataMember]
        public List<int> UserTaskStatusList { get; set; }
        [DataMember]
        public string TaskParentId { get; set; }
    }
}
