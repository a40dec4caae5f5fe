/*
 * Returns one company from a company master search as a data contract. It holds contact details,
 * location, codes, port and company type lists, and vetting request information.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class SearchCompanyMasterResponseV2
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
        public string State { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CompanyEmail { get; set; }
        [DataMember]
        public string CompanyTelephone { get; set; }
        [DataMember]
        public string VettingStatus { get; set; }
        [DataMember]
        public string VettingRequestedBy { get; set; }
        [DataMember]
        public string VettingRequestType { get; set; }
        [DataMember]
        public string VettingRequestService { get; set; }
        [DataMember]
        public string VettingStatusShortCode { get; set; }
        [DataMember]
        public string VettingRequestCanClosRemarks { get; set; }
        [DataMember]
        public string AuxilaryCode { get; set; }
        [DataMember]
        public string AlternateCode { get; set; }
        /// <summary>
        /// PortNames and CompanyTypes are single strings, so any list they hold is packed into text
        /// by the producer.
        /// </summary>
        [DataMember]
        public string PortNames { get; set; }
        /// <summary>
        /// VettingRequestDate is a non-nullable DateTime, so a company with no vetting request
        /// still sends a value: DateTime.MinValue if it was never set.
        /// </summary>
        [DataMember]
        public DateTime VettingRequestDate { get; set; }
        [DataMember]
        public string CompanyTypes { get; set; }
    }
}
