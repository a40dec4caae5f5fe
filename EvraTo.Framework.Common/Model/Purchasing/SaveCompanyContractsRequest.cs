/*
 * Carries a company id and a list of Lookup entries for company contracts. An unassigned list
 * stays null, so readers should check it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveCompanyContractsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public List<Lookup> CompanyContracts { get; set; }
    }
}
