/*
 * Response data for accrual processing: a print identifier paired with its AccrualPrintType value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccrualProcessResponse
    {
        [DataMember]
        public string AccrualPrintIdentifier { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.AccrualPrintType PrintType { get; set; }
    }
}
