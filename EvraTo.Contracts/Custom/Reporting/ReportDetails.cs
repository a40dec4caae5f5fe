/*
 * Report definition: identifiers, name, type and group, export type, current and old file names,
 * SpName, a deleted flag and the last update time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportDetails
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ReportTypeIdentifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ExportType { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string OldFileName { get; set; }
        [DataMember]
        public string ReportGroup { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public string SpName { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted value reads as DateTime.MinValue; IsDeleted likewise reads
        /// false when not sent.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
