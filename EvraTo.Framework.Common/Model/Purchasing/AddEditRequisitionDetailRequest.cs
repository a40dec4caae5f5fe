/*
 * Wraps a CreateRequisitionRequest as Item together with a RefetchAfterSave flag, the same shape
 * as CloseEntityOrderRequest; the flag reads false unless set.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class AddEditRequisitionDetailRequest
    {
        [DataMember]
        public CreateRequisitionRequest Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
