/*
 * Same shape as RNRAndHOBDetailsPagedRequest, except that the customer company member is spelled
 * CustomerCmpId. That spelling is also its serialized name, so the two requests do not
 * interchange.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RNRAndHOBSummaryRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
