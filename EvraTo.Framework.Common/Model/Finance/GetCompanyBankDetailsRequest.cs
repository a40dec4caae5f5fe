/*
 * Requests a company's bank details; IsMaskDetails asks for them masked and reads false when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetCompanyBankDetailsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsMaskDetails { get; set; }
    }
}
