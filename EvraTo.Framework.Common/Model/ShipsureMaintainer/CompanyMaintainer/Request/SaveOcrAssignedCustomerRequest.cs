/*
 * Pairs one CompanyId with the AssignedCustomersDetails list to save, as one data contract. The
 * list may arrive null, so code reading it must allow for that.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SaveOcrAssignedCustomerRequest
    {
        [DataMember]
        public List<AssignedCustomersDetails> AssignedCustomerList { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}
