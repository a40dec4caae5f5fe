/*
 * Wraps an accounting company search with paging settings, so both reach the service as one
 * request.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntAccComRequest
    {
        [DataMember]
        public AccCompanySearchRequest AccCompanySearchRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
