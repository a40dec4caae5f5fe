using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselConsInprogressBatchSalesInvResponse
    {
        [DataMember]
        public string InvCount { get; set; }
        [DataMember]
        public string SuccessInvCount { get; set; }
    }
}
