/*
 * Requests a page of recharge recovery summary rows, filtered by three company identifiers. The
 * class name is spelled Summery, and that spelling is also its default data contract name.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntRechargeRecoverySummeryPagedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceCmpId { get; set; }
        [DataMember]
        public string InvoiceCoyId { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
