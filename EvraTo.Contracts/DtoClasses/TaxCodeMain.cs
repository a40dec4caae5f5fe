/*
 * Holds a tax code record: country id and description, code, description and id strings, plus an
 * Active flag that is bool?, so null stays distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class TaxCodeMain
    {
        [DataMember]
        public string CountryDesc { get; set; }
        [DataMember]
        public bool? Active { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public string TaxDesc { get; set; }
        [DataMember]
        public string TaxId { get; set; }
    }
}
