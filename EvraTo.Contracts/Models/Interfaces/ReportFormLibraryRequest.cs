/*
 * Filters report form library lookups by top system area, system area and form name. Each member
 * is a string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Models.Interfaces
{
    [DataContract]
    public class ReportFormLibraryRequest
    {
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
