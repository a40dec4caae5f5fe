/*
 * Asks for a status change on one company service, named by CMS_ID and CSS_ID, with an IsCancelled
 * flag and remarks. The upper-case names are the wire names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class CompanyServiceStatusChangeRequest
    {
        [DataMember]
        public string CMS_ID { get; set; }
        [DataMember]
        public string CSS_ID { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string CloseCancelRemarks { get; set; }
    }
}
