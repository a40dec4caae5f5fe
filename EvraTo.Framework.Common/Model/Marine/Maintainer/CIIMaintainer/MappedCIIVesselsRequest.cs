/*
 * Paged request that adds a PageRequest object of type PagedRequest to whatever its base class,
 * BasePagedRequest, carries.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.BaseContracts;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class MappedCIIVesselsRequest : BasePagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}
