/*
 * Holds invoice defaults for an accounting company by origin: tax account and tax id, department
 * and two display flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceAccCompanyApinhOriginMain
    {
        [DataMember]
        public string ItlId { get; set; }
        /// <summary>
        /// Attribute is int? here, so unlike the int Attribute members of the other invoice
        /// contracts it can be null. The two bools below default to false when omitted.
        /// </summary>
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public bool IsDefaultShowZeroTotalLines { get; set; }
        [DataMember]
        public string DefaultTaxAccount { get; set; }
        [DataMember]
        public bool IsDefaultHideReference { get; set; }
        [DataMember]
        public string TaxId { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
    }
}
