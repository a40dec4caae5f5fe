/*
 * Data contract for one contact history entry, covering SMS fields, availability dates, remarks
 * and update stamps. Most members are nullable, while CrcCancelled, CrcDate, CrcOfficeInitiated
 * and CrcUpdatedOn are value types that fall back to false or DateTime.MinValue when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewContactHistoryDetails
    {
        [DataMember]
        public string AplId { get; set; }
        [DataMember]
        public string CcmId { get; set; }
        [DataMember]
        public string CcrId { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public DateTime? CrcAvailabledate { get; set; }
        [DataMember]
        public DateTime? CrcAvailEndDate { get; set; }
        [DataMember]
        public bool? CrcDocChecked { get; set; }
        [DataMember]
        public string CrcId { get; set; }
        [DataMember]
        public bool? CrcIsAltMobileNumber { get; set; }
        [DataMember]
        public bool? CrcIsUnicode { get; set; }
        [DataMember]
        public string CrcRemarks { get; set; }
        [DataMember]
        public string CrcSitIdVisited { get; set; }
        [DataMember]
        public string CrcSmsmessage { get; set; }
        [DataMember]
        public string CrcSmsmobileNumber { get; set; }
        [DataMember]
        public string CrcSmsresponseNumber { get; set; }
        [DataMember]
        public DateTime? CrcSmssentDateTime { get; set; }
        /// <summary>
        /// Nullable bool, so the sent status can be true, false or left null.
        /// </summary>
        [DataMember]
        public bool? CrcSmssentStatus { get; set; }
        [DataMember]
        public string CrcType { get; set; }
        [DataMember]
        public string CrcUpdatedBy { get; set; }
        [DataMember]
        public string CruId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string TskId { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public bool CrcCancelled { get; set; }
        /// <summary>
        /// Non-nullable DateTime: if a payload omits it, deserialization leaves DateTime.MinValue,
        /// which cannot be told apart from a real value equal to it.
        /// </summary>
        [DataMember]
        public DateTime CrcDate { get; set; }
        [DataMember]
        public bool CrcOfficeInitiated { get; set; }
        [DataMember]
        public DateTime CrcUpdatedOn { get; set; }
        /// <summary>
        /// UserId is a separate member from UsrId; both are serialized and nothing here keeps them
        /// equal.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }
    }
}
