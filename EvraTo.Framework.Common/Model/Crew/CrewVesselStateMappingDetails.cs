/*
 * Links a vessel to a state through a mapping id, with an active flag and an optional effective
 * date range, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewVesselStateMappingDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselStateMappingId { get; set; }
        [DataMember]
        public string StateId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Both bounds of the range are nullable, so either one can be absent.
        /// </summary>
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }
        [DataMember]
        public DateTime? EffectiveTo { get; set; }
    }
}
