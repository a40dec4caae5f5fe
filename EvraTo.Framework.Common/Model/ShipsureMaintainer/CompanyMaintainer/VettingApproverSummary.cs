/*
 * Sends three strings together as one serialized summary: a company's CmpId, the selected sub-tab,
 * and a vetting status short code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VettingApproverSummary
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string SubTabSelected { get; set; }
        [DataMember]
        public string VettingStatusShortCode { get; set; }
    }
}
