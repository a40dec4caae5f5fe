/*
 * Returns one logbook document: its file name and ids, the month it covers, last change and end
 * date, who verified it and whether it is completed.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogbookDocumentResponse
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Month { get; set; }
        [DataMember]
        public DateTime? LastModifiedDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VerifiedBy { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsCompleted { get; set; }
    }
}
