/*
 * Saves a company's account payable group rows in one call: a company id plus the list of
 * AccountPayableGroupDetails for it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SaveCompanyAccountPayableRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public List<AccountPayableGroupDetails> AccountPayableGroupDetailsList { get; set; }
    }
}
