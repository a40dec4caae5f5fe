/*
 * Wraps the voucher filter together with a PagedRequest, so the filter and the paging settings
 * travel as one object.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherPagedRequest
    {
        [DataMember]
        public ConsolidatedGLVoucherRequest GlVoucherRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
