/*
 * Wraps one requisition detail in Item with a RefetchAfterSave flag that is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Imo
{
    [DataContract]
    public class CreateEntityRequisitionRequest
    {
        [DataMember]
        public CreateEntityRequisitionDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
