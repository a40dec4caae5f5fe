/*
 * Identifies a company and an invoice header, plus a MemoRecipientType value that selects who a
 * memo goes to.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceMemoRecipientRequest
    {
        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }

        /// <summary>
        /// An enum field, so an omitted value deserializes as the enum's zero value.
        /// </summary>
        [DataMember]
        public MemoRecipientType Recipient { get; set; }
    }
}
