/*
 * Supplier contact details for a component in serializable form: company identity, postal address,
 * country, phone, fax, email, web address and an optional rating. All text fields are plain
 * strings, and this class applies no format checks to them.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class ComponentSupplierDetails
    {
        [DataMember]
        public string MlaIdAttribute { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string State { get; set; }
        /// <summary>
        /// Nullable enum, so a supplier with no rating arrives as null instead of the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string CadId { get; set; }
    }
}
