/*
 * Records one action logged against an insurance claim, linked by InsuranceClaimId, with created
 * and updated audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InsuranceClaimActions
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Action { get; set; }
        /// <summary>
        /// Date is non-nullable, so an omitted value becomes DateTime.MinValue, unlike the nullable
        /// CreatedOn and UpdatedOn.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string InsuranceClaimId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
