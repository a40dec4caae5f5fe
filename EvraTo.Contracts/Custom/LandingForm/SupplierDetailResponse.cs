/*
 * Contact details for one company, keyed by CompanyId: name, address, telephone, fax, mobile,
 * email, postal code, country and notes. Each is a plain string with no format check, so consumers
 * must handle null or empty values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class SupplierDetailResponse
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Mobile { get; set; }
    }
}
