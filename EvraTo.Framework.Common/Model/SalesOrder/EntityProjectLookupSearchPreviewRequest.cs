/*
 * Request data contract nesting an EntityProjectLookupSearchRequest beside a separate
 * PagedRequest, even though that inner request has its own PageSize and PageNumber.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectLookupSearchPreviewRequest
    {
        [DataMember]
        public EntityProjectLookupSearchRequest EntityProjectLookupSearchRequest { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}
