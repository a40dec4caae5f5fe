/*
 * Vessel record keyed by VesId, with linked ids such as VssId, VtyId, MetId and OceId, int and
 * bool settings, and update fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountVesselDetail
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VssId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string VesFlag { get; set; }
        /// <summary>
        /// VesPostFix, VesInsur, VesFh, VesCountFit and VesConversion are plain ints, so any int
        /// passes and unset ones read as 0.
        /// </summary>
        [DataMember]
        public int VesPostFix { get; set; }
        [DataMember]
        public int VesInsur { get; set; }
        [DataMember]
        public int VesFh { get; set; }
        [DataMember]
        public int VesCountFit { get; set; }
        [DataMember]
        public string VesUpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime VesUpdatedOn { get; set; }
        [DataMember]
        public int VesConversion { get; set; }
        [DataMember]
        public bool VesHideCrew { get; set; }
        /// <summary>
        /// VesOnboard is a bool while VesOnboard2 is an int; they are separate members and nothing
        /// here keeps them in step.
        /// </summary>
        [DataMember]
        public bool VesOnboard { get; set; }
        [DataMember]
        public int VesOnboard2 { get; set; }
        [DataMember]
        public bool VesEvrato { get; set; }
        [DataMember]
        public string MetId { get; set; }
        [DataMember]
        public string OceId { get; set; }
        /// <summary>
        /// VesDgConsump and VesMeConsump are strings, not numbers, so no unit or range is enforced.
        /// </summary>
        [DataMember]
        public string VesDgConsump { get; set; }
        [DataMember]
        public string VesGroup { get; set; }
        [DataMember]
        public string VesMeConsump { get; set; }
        [DataMember]
        public string VesPortRegId { get; set; }
        [DataMember]
        public string VhtId { get; set; }
        [DataMember]
        public string VdgId { get; set; }
        [DataMember]
        public string VesSecondClassSociety { get; set; }
    }
}
