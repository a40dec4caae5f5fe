/*
 * Carries an event type id, a source id, a vessel id and a log source type id as four string
 * members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningAuditLogRequest
    {
        [DataMember]
        public string EventTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Spelled with a capital ID and sent under that exact name.
        /// </summary>
        [DataMember]
        public string WorkPlanningLogSourceTypeID { get; set; }
    }
}
