/*
 * Scopes the nested types used by CompanyPaymentTerms. Only the inner Company class is a data
 * contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// The types that a <see cref="CompanyPaymentTerms"/> record nests.
    /// </summary>
    public static class CompanyPaymentTermsTypes
    {
        /// <summary>
        /// Because it is nested, DataContractSerializer builds its contract name from the outer and
        /// inner class names. Moving it out of CompanyPaymentTermsTypes changes the serialized type
        /// name.
        /// </summary>
        [DataContract]
        public class Company
        {
            [DataMember]
            public string CmpAlternateCode { get; set; }
            [DataMember]
            public string CmpAuxiliaryCode { get; set; }
            [DataMember]
            public string CmpCoyId { get; set; }
            [DataMember]
            public string CmpHoldingCoy { get; set; }
            [DataMember]
            public string CmpHoldingAccId { get; set; }
            [DataMember]
            public string DefaultHfmc1 { get; set; }
            [DataMember]
            public string DefaultHfmc3 { get; set; }
            [DataMember]
            public string VesselName { get; set; }
        }
    }
}
