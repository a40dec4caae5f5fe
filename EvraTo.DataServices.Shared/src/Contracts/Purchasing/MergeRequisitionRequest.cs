/*
 * Merge request holding the destination order's identifier and free-text OrderNotes, both of which
 * may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class MergeRequisitionRequest
    {
        [DataMember]
        public PurchaseOrderIdentifier DestinationOrder { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
    }
}
