/*
 * Data contract describing one existing service when checking a training period against it. It
 * holds overlap and training flags, the lineup and planning status, service dates and status, and
 * the vessel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TrainingOverlapServiceDetail
    {
        /// <summary>
        /// Both flags default to false when the sender omits them.
        /// </summary>
        [DataMember]
        public bool AllowOverlap { get; set; }
        [DataMember]
        public bool IsAllowTraining { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        /// <summary>
        /// Unlike the string PlanningStatusId, the service active status is a nullable int.
        /// </summary>
        [DataMember]
        public int? ServiceActiveStatusId { get; set; }
        /// <summary>
        /// The service dates are nullable, so null means that date was not supplied.
        /// </summary>
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string ServiceStatusDescription { get; set; }
        [DataMember]
        public string ServiceStatusShortCode { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
