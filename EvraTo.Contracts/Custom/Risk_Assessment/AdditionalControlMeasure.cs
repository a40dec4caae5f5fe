/*
 * One further control measure recorded against a hazard on a vessel. It holds the further risk,
 * the RAR number, the action and review dates, who updated it and where, and whether it can be
 * edited.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class AdditionalControlMeasure
    {
        [DataMember]
        public string FurtherRisk { get; set; }
        [DataMember]
        public string AdditionalControlRARNumber { get; set; }
        [DataMember]
        public string AdditionalControlMeasureId { get; set; }
        /// <summary>
        /// ActionDate and ReviewDate are non-nullable, so an unset date becomes DateTime.MinValue
        /// rather than null, while MaintainerFurtherControlMeasureDetail uses nullable dates.
        /// </summary>
        [DataMember]
        public DateTime ActionDate { get; set; }
        [DataMember]
        public DateTime ReviewDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public bool IsFCMEditable { get; set; }
        [DataMember]
        public string HazardId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
