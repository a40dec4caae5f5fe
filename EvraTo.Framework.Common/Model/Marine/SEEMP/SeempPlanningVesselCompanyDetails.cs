/*
 * Holds a company's contact and address record for SEEMP planning. It has the name and ids, the
 * contact person and position, IMO number, telephone, fax and email. The postal address is split
 * into address, city, state, zip code and country. SeempPlanningVesselDetails uses this one type
 * for both the vessel company and the owner, so a field added here appears in both.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.SEEMP
{
    [DataContract]
    public class SeempPlanningVesselCompanyDetails
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string ContactPerson { get; set; }
        [DataMember]
        public string ContactPersonPosition { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string IMONumber { get; set; }
        [DataMember]
        public string FaxNumber { get; set; }
        [DataMember]
        public string TelephoneNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string ZipCode { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string ContactId { get; set; }
    }
}
