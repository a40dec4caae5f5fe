/*
 * Pairs a UserMenuItem with an AccountingCompanySearchRequest in one serializable request; neither
 * is initialized here, so an absent member deserializes as null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetActiveAccCompanyByRolePagedRequest
    {
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public AccountingCompanySearchRequest SearchRequest { get; set; }
    }
}
