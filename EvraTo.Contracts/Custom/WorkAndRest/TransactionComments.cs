/*
 * Carries one comment tied to a transaction date as a data contract. It also holds rank, user,
 * vessel and regime ids and an optional WorkAndRestStatus.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class TransactionComments
    {
        [DataMember]
        public string WktId { get; set; }
        /// <summary>
        /// TransactionDate and UpdatedOn are non-nullable and read DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public string TransactionComment { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string WrcId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string RgmId { get; set; }
        /// <summary>
        /// Status is nullable, so a comment can carry no status at all, which is distinct from any
        /// enum value.
        /// </summary>
        [DataMember]
        public WorkAndRestStatus? Status { get; set; }
    }
}
