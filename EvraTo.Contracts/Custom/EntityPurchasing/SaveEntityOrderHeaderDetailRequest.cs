/*
 * Wraps one order header for saving, with a flag asking for the saved item to be read back.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveEntityOrderHeaderDetailRequest
    {
        [DataMember]
        public EntityOrderHeaderDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
