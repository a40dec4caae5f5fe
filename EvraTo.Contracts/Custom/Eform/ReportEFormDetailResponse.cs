/*
 * Pairs an EtpId with a form name as one response row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Eform
{
    [DataContract]
    public class ReportEFormDetailResponse
    {
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string FormName { get; set; }
    }
}
