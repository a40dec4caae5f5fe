/*
 * Serializable record that links a report export file name to an export type, each carrying its
 * own string identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportExportTypeFiles
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string ExportTypeIdentifier { get; set; }
        [DataMember]
        public string ExportType { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
