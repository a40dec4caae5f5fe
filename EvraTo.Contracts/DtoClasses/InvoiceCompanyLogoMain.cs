/*
 * Pairs an IlgId with a TlpId; TlpId is a byte, so it holds only values from 0 to 255.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceCompanyLogoMain
    {
        [DataMember]
        public string IlgId { get; set; }
        [DataMember]
        public byte TlpId { get; set; }
    }
}
