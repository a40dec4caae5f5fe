/*
 * Carries two free-text fields, Text1 and Text2, with identifiers, vessel and company names, and
 * update audit details, as a data contract. UpdatedOn is nullable, so a record never updated can
 * leave it empty.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class PurchaseOrderTextDetail
    {
        [DataMember]
        public string PotId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Text1 { get; set; }
        [DataMember]
        public string Text2 { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
    }
}
