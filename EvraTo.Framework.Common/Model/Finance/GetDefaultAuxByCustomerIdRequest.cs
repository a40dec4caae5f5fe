/*
 * Requests default aux values for a list of account ids and a list of customer ids, scoped to one
 * supplier accounting company.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetDefaultAuxByCustomerIdRequest
    {
        [DataMember]
        public List<string> AccountId { get; set; }
        [DataMember]
        public List<string> CustomerId { get; set; }
        [DataMember]
        public string SupplierAccountingCompanyId { get; set; }
    }
}
