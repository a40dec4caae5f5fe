/*
 * Carries only a PagedRequest, so no other criteria travel with this request.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class AttachedSupplierSearchRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
