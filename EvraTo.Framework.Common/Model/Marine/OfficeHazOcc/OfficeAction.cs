/*
 * Describes one action tied to an ImrId record on a vessel: who performed it and who it is
 * assigned to, what was done and what is to be done, its deadline, status and closure. ActionDate
 * is a non-nullable DateTime, so an unset value becomes DateTime.MinValue, unlike the other dates,
 * which stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeAction
    {
        [DataMember]
        public DateTime ActionDate { get; set; }
        [DataMember]
        public string ActionPerfBy { get; set; }
        [DataMember]
        public string ActionPerfByName { get; set; }
        [DataMember]
        public string ActionTaken { get; set; }
        [DataMember]
        public string ActionTakenSpecify { get; set; }
        [DataMember]
        public string ActionToBeTaken { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public string AssignToName { get; set; }
        [DataMember]
        public string AssignedTo { get; set; }
        /// <summary>
        /// Closure, Preventative and Deleted are nullable bools, so null is distinct from false.
        /// ClosureLocked is a plain bool and reads false when absent.
        /// </summary>
        [DataMember]
        public bool? Closure { get; set; }
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public bool ClosureLocked { get; set; }
        [DataMember]
        public string CorrActionDesc { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? Deadline { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// IadId and IaeId are separate keys. IadId has the same name as the key of
        /// OfficeHazOccCausation.
        /// </summary>
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string IaeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public bool? Preventative { get; set; }
        [DataMember]
        public string RecommendationId { get; set; }
        [DataMember]
        public string Specify { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
