/*
 * Wraps an AuxiliaryDetail together with its account code, customer and line number, plus
 * IsAuxMissing to mark a missing auxiliary.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AuxiliaryParameter
    {
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public bool IsAuxMissing { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
    }
}
