/*
 * Serializable response for one checklist question on a vessel, with separate nullable members for
 * boolean, text, numeric and date answers beside a string AnswerTypeId. Rows of this type fill the
 * Checklist list of InsuranceClaimDamageDetailsResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InsuranceClaim
{
    [DataContract]
    public class InsuranceClaimChecklistResponse
    {
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string QuesId { get; set; }
        [DataMember]
        public string QuesDescription { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string AnswerTypeId { get; set; }
        /// <summary>
        /// The answer members are nullable, so an unanswered slot stays null rather than false, 0
        /// or a default date.
        /// </summary>
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public string TextAnswer { get; set; }
        [DataMember]
        public decimal? NumericAnswer { get; set; }
        [DataMember]
        public DateTime? DateAnswer { get; set; }
        [DataMember]
        public string Question { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so it reads false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
