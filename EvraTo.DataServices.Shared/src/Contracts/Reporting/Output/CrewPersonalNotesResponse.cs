/*
 * Holds one personal note on a crew member: a description, details text, an office name and a
 * nullable date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewPersonalNotesResponse
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Details { get; set; }

        [DataMember]
        public string Office { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }
    }
}
