/*
 * Describes one crew document for a summary: its description, its country, an optional expiry date
 * and its nested document type, all serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewSummaryDocDetails
    {
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string DocCountry { get; set; }
        [DataMember]
        public DateTime? DocExpiry { get; set; }
        [DataMember]
        public CrewDocumentTypeDetails CrewDocumentType { get; set; }
    }
}
