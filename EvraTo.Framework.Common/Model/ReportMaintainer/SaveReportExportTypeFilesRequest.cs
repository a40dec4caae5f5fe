/*
 * Request data contract pairing one ReportId with a list of ReportExportTypeFiles entries, whose
 * type comes from the Reporting contracts namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Reporting;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class SaveReportExportTypeFilesRequest
    {
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public List<ReportExportTypeFiles> ExportTypeFiles { get; set; }
    }
}
