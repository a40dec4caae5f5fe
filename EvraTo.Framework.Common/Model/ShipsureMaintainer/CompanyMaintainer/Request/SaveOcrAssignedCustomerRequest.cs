using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SaveOcrAssignedCustomerRequest
    {
        [DataMember]
        public List<object> AssignedCustomerList { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}
