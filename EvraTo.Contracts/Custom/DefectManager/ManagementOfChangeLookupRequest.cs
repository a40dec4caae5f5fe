/*
 * Serializable search input holding free SearchText, a list of StatusIds, and vessel, category,
 * name-of-change and object-of-change filters. NameOfChange and ObjectOfChange share their names
 * with fields of ManagementOfChangeLookup.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class ManagementOfChangeLookupRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
    }
}
