/*
 * Returns one payee with id, name, invoice currency and a payee type from CompanyTypePriorityEnum,
 * each serialized as a data member.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoicePayeeResponse
    {
         [DataMember]
        public string PayeeId { get; set; }
        [DataMember]
        public string PayeeName { get; set; }
        [DataMember]
        public string InvoiceCurrency  { get; set; }
        [DataMember]
        public CompanyTypePriorityEnum  PayeeType { get; set; }
    }
}
