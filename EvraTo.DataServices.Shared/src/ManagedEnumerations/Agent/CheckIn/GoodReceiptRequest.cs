/*
 * Wraps one GoodReceipt item with a RefetchAfterSave flag, much like the Items-plus-flag save
 * requests elsewhere here.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.DataServices.Shared.ManagedEnumerations.Agent.CheckIn
{
    [DataContract]
    public class GoodReceiptRequest
    {
        [DataMember]
        public GoodReceipt Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
