/*
 * One attribute's answer in work planning, as a data contract with one slot per value kind (bool,
 * date, number and text), each optional.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningAttributeValueResponse
    {
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
        [DataMember]
        public bool? BoolValue { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        /// <summary>
        /// This is a nullable bool, so unlike most IsDeleted flags here it can be null, which is
        /// neither true nor false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PwvId { get; set; }
        [DataMember]
        public DateTime? DateValue { get; set; }
        [DataMember]
        public decimal? NumericValue { get; set; }
        [DataMember]
        public string TextValue { get; set; }
    }
}
