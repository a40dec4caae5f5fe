/*
 * Dated duration for a catalogue, with currency, status and a deleted flag. The dates are
 * nullable, and nothing checks that StartDate precedes ExpiryDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CatalogueDurationDetail
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string CduId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
