/*
 * Carries account, company, currency and vessel ids with a nested CompanyInfoDetail and a
 * RefetchAfterSave flag. CmpId and Company are set independently of each other.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesselProductAccountDetails
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public CompanyInfoDetail Company { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
