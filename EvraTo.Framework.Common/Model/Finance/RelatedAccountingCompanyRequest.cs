/*
 * Request naming an accounting company with an optional search id and search string, plus paging.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RelatedAccountingCompanyRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string SearchAccountingCompanyId { get; set; }
        [DataMember]
        public string SearchString { get; set; }
        /// <summary>
        /// Plain boolean, so it reads false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool ExcludeSelectedAccountingCompany { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
