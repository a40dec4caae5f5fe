/*
 * Asks for one page of generated bank file details for a company; PagedRequest supplies the
 * paging.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GeneratedBankFileDetailPagedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}
