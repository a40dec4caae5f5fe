/*
 * Wraps an EntityInventory item for saving, with a RefetchAfterSave flag that defaults to false.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveEntitySparePartDetailRequest
    {
        [DataMember]
        public EntityInventory Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
