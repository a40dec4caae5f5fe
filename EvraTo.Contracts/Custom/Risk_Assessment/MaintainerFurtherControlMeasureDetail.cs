/*
 * One further control measure of a maintainer hazard, tied to it by MrhId. It holds a number, the
 * further risk, optional action and review dates, the updater, and deleted and updated flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class MaintainerFurtherControlMeasureDetail
    {
        [DataMember]
        public string MfcId { get; set; }
        [DataMember]
        public string FurtherRisk { get; set; }
        [DataMember]
        public int MfcNumber { get; set; }
        /// <summary>
        /// These dates are nullable, unlike those in AdditionalControlMeasure, so an absent date
        /// stays null.
        /// </summary>
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string MrhId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsFCMUpdated { get; set; }
    }
}
