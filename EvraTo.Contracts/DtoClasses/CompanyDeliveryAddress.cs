/*
 * Data contract for one delivery address of a company, by CmpId. It holds address text, contact
 * numbers, a CntId with a country description, default and deleted flags, and a position split
 * into degree, minute and second parts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyDeliveryAddress
    {
        /// <summary>
        /// DeaDeleted and DeaDefault are nullable bools, so null is a third state next to true and
        /// false.
        /// </summary>
        [DataMember]
        public bool? DeaDeleted { get; set; }
        [DataMember]
        public string DeaAddr { get; set; }
        [DataMember]
        public string DeaState { get; set; }
        [DataMember]
        public string DeaTown { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryDesc { get; set; }
        [DataMember]
        public bool? DeaDefault { get; set; }
        [DataMember]
        public string DeaEmail { get; set; }
        [DataMember]
        public string DeaFax { get; set; }
        [DataMember]
        public string DeaId { get; set; }
        /// <summary>
        /// Latitude and longitude are each stored as three nullable decimals plus an indicator
        /// string. Any part can be missing on its own, and nothing here checks ranges or combines
        /// the parts into one value.
        /// </summary>
        [DataMember]
        public decimal? DeaLatDegree { get; set; }
        [DataMember]
        public string DeaLatIndicator { get; set; }
        [DataMember]
        public decimal? DeaLatMin { get; set; }
        [DataMember]
        public decimal? DeaLatSec { get; set; }
        [DataMember]
        public decimal? DeaLongDegree { get; set; }
        [DataMember]
        public string DeaLongIndicator { get; set; }
        [DataMember]
        public decimal? DeaLongMin { get; set; }
        [DataMember]
        public decimal? DeaLongSec { get; set; }
        [DataMember]
        public string DeaPostCode { get; set; }
        [DataMember]
        public string DeaTelephone { get; set; }
        [DataMember]
        public string DeaTelex { get; set; }
    }
}
