/*
 * Batches OrderLineDetail items with a RefetchAfterSave flag, the same shape as
 * UpdateOrderLinesDetailRequest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.DataServices.Shared.QueryParameters
{
    [DataContract]
    public class RemoveOrderLineItemsRequest
    {
        [DataMember]
        public List<OrderLineDetail> Items { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
