/*
 * Wraps one technical document for saving, with a flag asking for it to be read back after the
 * save.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveEntityTechnicalDocumentRequest
    {
        [DataMember]
        public EntityTechnicalDocument Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
