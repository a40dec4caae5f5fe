/*
 * Serializable company record with two identifier strings, a company name and an APvalid flag that
 * reads false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AMICustomerDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool APvalid { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}
