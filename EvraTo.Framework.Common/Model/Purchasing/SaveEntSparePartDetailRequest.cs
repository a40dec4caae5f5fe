/*
 * Wraps an ENTInventorySparepartDetails instance, exposed as EntityInventory, with a
 * RefetchAfterSave flag in one data contract.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveEntSparePartDetailRequest
    {
        [DataMember]
        public ENTInventorySparepartDetails EntityInventory { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
