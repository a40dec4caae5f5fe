/*
 * Reports one in-progress sales invoice batch by its number, with total and successful invoice
 * counts, both nullable.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselConsInprogressBatchSalesInvResponse
    {
        [DataMember]
        public int? InvCount { get; set; }
        [DataMember]
        public int? SuccessInvCount { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
    }
}
