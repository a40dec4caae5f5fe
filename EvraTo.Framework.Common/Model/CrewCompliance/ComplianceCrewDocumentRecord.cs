/*
 * Data contract for one crew document in compliance data: its id, description, reference, country,
 * number, and nullable issue and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceCrewDocumentRecord
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string Number { get; set; }
        /// <summary>
        /// Null dates mean the date was not supplied, and nothing here compares Issued with
        /// Expired.
        /// </summary>
        [DataMember]
        public DateTime? Issued { get; set; }
        [DataMember]
        public DateTime? Expired { get; set; }
    }
}
