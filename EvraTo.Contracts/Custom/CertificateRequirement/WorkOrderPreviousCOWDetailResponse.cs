using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CertificateRequirement
{
    [DataContract]
    public class WorkOrderPreviousCOWDetailResponse
    {
        [DataMember]
        public List<object> Checklist { get; set; }
        [DataMember]
        public List<object> TaskBreakdownList { get; set; }
    }
}
