/*
 * Paged master template list request; the filter's wire name is the lower-case searchRequest.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MasterTemplateListRequest
    {
        [DataMember]
        public MasterTemplateListSearchRequest searchRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
