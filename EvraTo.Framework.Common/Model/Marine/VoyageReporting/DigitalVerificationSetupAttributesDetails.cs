/*
 * A setup attribute value for a vessel. A bool, a nullable date and a nullable int value sit side
 * by side with VesID, VseID and VlkID, plus the activating user's name and id, the activation
 * time, and an IsDeleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationSetupAttributesDetails
    {
        [DataMember]
        public string VesID { get; set; }
        [DataMember]
        public string VseID { get; set; }
        /// <summary>
        /// Non-nullable, defaulting to false, so unlike ValueDate and ValueInt it cannot signal
        /// that no bool value was given.
        /// </summary>
        [DataMember]
        public bool ValueBit { get; set; }
        [DataMember]
        public DateTime? ValueDate { get; set; }
        [DataMember]
        public string VlkID { get; set; }
        [DataMember]
        public string ActivatedByUserName { get; set; }
        [DataMember]
        public string ActivatedByUserid { get; set; }
        [DataMember]
        public DateTime? ActivatedOn { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int? ValueInt { get; set; }
    }
}
