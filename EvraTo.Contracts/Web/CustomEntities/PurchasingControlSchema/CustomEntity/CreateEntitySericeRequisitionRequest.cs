/*
 * Wraps one CreateEntityServiceRequisitionDetail with a RefetchAfterSave flag. The class name,
 * spelled as it is, is also its contract name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Web.CustomEntities.PurchasingControlSchema.CustomEntity
{
    [DataContract]
    public class CreateEntitySericeRequisitionRequest
    {
        [DataMember]
        public CreateEntityServiceRequisitionDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
