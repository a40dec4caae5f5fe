/*
 * Describes one document with its EttId, DatId and logbook id, a file name, the completer's and
 * approver's names, a nullable log date, and a month name carried as its own string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class EngineLogbookDocumentResponse
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string EngineLogbookId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string MonthName { get; set; }
    }
}
