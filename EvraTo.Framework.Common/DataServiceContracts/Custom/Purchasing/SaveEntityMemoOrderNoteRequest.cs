/*
 * Wraps one EntityOrderNoteRequest for saving, together with a RefetchAfterSave flag that defaults
 * to false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class SaveEntityMemoOrderNoteRequest
    {
        [DataMember]
        public EntityOrderNoteRequest Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
