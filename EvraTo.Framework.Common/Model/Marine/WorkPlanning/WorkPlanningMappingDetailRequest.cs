/*
 * Carries a work-planning mapping request as a data contract that pairs mapping flags with
 * requirement flags, with no logic of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningMappingDetailRequest
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The four Is…Mapped flags are nullable, so null stays distinct from false. The
        /// Is…Required flags below are plain bool and default to false when not set.
        /// </summary>
        [DataMember]
        public bool? IsJsaMapped { get; set; }
        [DataMember]
        public bool? IsPermitMapped { get; set; }
        [DataMember]
        public bool? IsHseMapped { get; set; }
        [DataMember]
        public bool? IsMocMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
    }
}
