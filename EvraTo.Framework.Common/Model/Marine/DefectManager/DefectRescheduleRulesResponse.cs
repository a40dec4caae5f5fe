/*
 * Data contract returning three flags, a day count, an optional reschedule count and a validation
 * message; only members marked DataMember cross the wire.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectRescheduleRulesResponse
    {
        [DataMember]
        public bool IsCOC { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsPlannedForDryDock { get; set; }
        [DataMember]
        public int NumberOfdays { get; set; }
        /// <summary>
        /// Nullable, unlike NumberOfdays, so a missing reschedule count stays distinct from zero.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string ValidationMessage { get; set; }
    }
}
