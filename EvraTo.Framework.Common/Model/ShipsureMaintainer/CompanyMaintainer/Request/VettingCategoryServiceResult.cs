/*
 * Carries a CmtId and VcId pair with a nullable IsCreditControl flag, in which null means unset
 * rather than false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class VettingCategoryServiceResult
    {
        [DataMember]
        public bool? IsCreditControl { get; set; }
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string VcId { get; set; }
    }
}
