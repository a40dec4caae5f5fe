/*
 * Identifies the order, company and vessel for a goods receipt lookup, with a flag that says
 * whether the request is for saving.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsForSave { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
