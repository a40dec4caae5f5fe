/*
 * Full library component record: identity strings, descriptive fields, state and counter flags,
 * and the component's schedule tasks as a nested list. Each GenericScheduleTask is serialized
 * inline under its own contract, so the whole tree travels in one message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericComponentDetail
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string EdtId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string PtrManufacturerId { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string PptId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        /// <summary>
        /// Deleted and IsActive are independent bools, and nothing here keeps them consistent with
        /// each other.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsEventCounter { get; set; }
        [DataMember]
        public bool IsRevolutionCounter { get; set; }
        [DataMember]
        public bool IsRunningHoursCounter { get; set; }
        /// <summary>
        /// Null when omitted, not empty. Each task in turn carries its own nested spare, rank,
        /// parameter and interval lists.
        /// </summary>
        [DataMember]
        public List<GenericScheduleTask> ScheduleTask { get; set; }
    }
}
