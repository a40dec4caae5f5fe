/*
 * Asks for a JobStatus to be applied to a list of work orders, with an optional reopen comment.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderStatusUpdateRequest
    {
        [DataMember]
        public JobStatus JobStatus { get; set; }
        /// <summary>
        /// This type doesn't check WorkOrderIds, which may arrive null, empty or with repeated ids.
        /// </summary>
        [DataMember]
        public List<string> WorkOrderIds { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
    }
}
