/*
 * One comment on a port planning activity, linked through PpaId, recording who last updated it and
 * when, and whether it is deleted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningComment
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// CanEditComment and CanDeleteComment are plain data set by whoever fills the object; this
        /// type enforces neither of them.
        /// </summary>
        [DataMember]
        public bool CanEditComment { get; set; }
        [DataMember]
        public bool CanDeleteComment { get; set; }
    }
}
