/*
 * A currency assigned to a company: code, nested currency name, company currency id, and nullable
 * default and deleted flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyCurrency
    {
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public CompanyCurrencyTypes.Currency Currency { get; set; }
        /// <summary>
        /// Nullable bool, so unset differs from false, as with Deleted.
        /// </summary>
        [DataMember]
        public bool? Default { get; set; }
        [DataMember]
        public string CompanyCurrencyId { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
    }
}
