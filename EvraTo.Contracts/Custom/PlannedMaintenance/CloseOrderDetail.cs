/*
 * Groups free-text notes with two identifier strings into one data contract, each field serialized
 * under its property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CloseOrderDetail
    {
        [DataMember]
        public string CloseOrderNotes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
