/*
 * Serializable contact record for one company: name, postal address parts, country id, and phone,
 * mobile, fax and email. All are strings with no format checks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAgentDetail
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        /// <summary>
        /// Phone numbers are strings, so leading zeros and plus signs are kept as sent.
        /// </summary>
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
