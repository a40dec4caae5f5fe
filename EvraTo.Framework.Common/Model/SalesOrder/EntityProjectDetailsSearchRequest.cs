/*
 * Request data contract wrapping an EntityProjectDetailsRequest together with a PagedRequest that
 * holds the paging values.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectDetailsSearchRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public EntityProjectDetailsRequest Request { get; set; }
    }
}
