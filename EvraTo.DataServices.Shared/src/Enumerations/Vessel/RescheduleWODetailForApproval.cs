/*
 * Carries one reschedule record for approval as a flat set of properties that
 * DataContractSerializer can send across a service boundary; it holds no logic and validates
 * nothing, so every value arrives exactly as the sender set it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// DataContract makes serialization opt-in, so a new property is sent only if it also gets
    /// DataMember, and renaming a property changes its serialized name unless Name is set.
    /// </summary>
    [DataContract]
    public class RescheduleWODetailForApproval
    {
        [DataMember]
        public string RescheduleTypeId { get; set; }
        [DataMember]
        public string JobStatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Nullable dates let a missing date stay null instead of defaulting to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, so a count that was never set stays distinct from a count of zero.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string RescheduleRequestNumber { get; set; }
        /// <summary>
        /// A decimal rather than a string, so requests can be ordered numerically; null means no
        /// index was set.
        /// </summary>
        [DataMember]
        public decimal? RescheduleRequestSortIndex { get; set; }
        [DataMember]
        public int? FrequencyValue { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        /// <summary>
        /// Not nullable, so if the value is absent from the payload it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public DateTime? ToDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedFromDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedToDueDate { get; set; }
        [DataMember]
        public string IntervalShortName { get; set; }
        [DataMember]
        public string IntervalName { get; set; }
        [DataMember]
        public int? OriginalFromIntervalValue { get; set; }
        [DataMember]
        public int? OriginalToIntervalValue { get; set; }
        [DataMember]
        public string MlaIdIndicationType { get; set; }
    }
}
