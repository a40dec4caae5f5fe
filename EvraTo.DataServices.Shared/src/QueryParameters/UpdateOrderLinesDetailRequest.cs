/*
 * Batches OrderLineDetail items, named by full namespace, with a RefetchAfterSave flag, matching
 * RemoveOrderLineItemsRequest in shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.QueryParameters
{
    [DataContract]
    public class UpdateOrderLinesDetailRequest
    {
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Purchasing.OrderLineDetail> Items { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
