/*
 * Add or edit request wrapping one subscription together with a flag to re-fetch it after saving.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DocumentManager
{
    [DataContract]
    public class AddEditDocManSubscriptionRequest
    {
        [DataMember]
        public DocManSubscription DocManSubscription { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
