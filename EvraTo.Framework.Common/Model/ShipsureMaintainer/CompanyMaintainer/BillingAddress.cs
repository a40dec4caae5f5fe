/*
 * Carries a billing company flag and the CmpPreferredCom value for a company.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class BillingAddress
    {
        [DataMember]
        public bool IsBillingCopany { get; set; }
        [DataMember]
        public string CmpPreferredCom { get; set; }
    }
}
