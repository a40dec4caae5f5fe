/*
 * Serializable row of validation errors for one company within a settlement request; Errors is a
 * single string rather than a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InterCompanySettlementValidationErrorsResponse
    {
        [DataMember]
        public string SettlementRequestId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Errors { get; set; }
    }
}
