/*
 * Carries only a company id and a user id, both strings, as one request message.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes
{
    [DataContract]
    public class CheckProcurementB2BUserExistsRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
