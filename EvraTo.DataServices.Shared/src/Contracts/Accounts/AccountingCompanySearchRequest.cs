/*
 * Search criteria for accounting companies: id, name and vessel text, flags for lookup, quick
 * search and fetching inactive companies, and a list of status filters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountingCompanySearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsCalledForLookup { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public bool FetchInactiveCoy { get; set; }
        /// <summary>
        /// The class sets no default, so StatusFilters is null unless the sender supplies a list.
        /// </summary>
        [DataMember]
        public List<AccountingCompanyStatus> StatusFilters { get; set; }
    }
}
