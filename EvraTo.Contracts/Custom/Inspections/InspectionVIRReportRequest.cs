/*
 * Request to export a report for one inspection and vessel, with the output format chosen by an
 * enum.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionVIRReportRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        /// <summary>
        /// Without its own contract attributes, the enum travels by member name, so renaming a
        /// member of ReportExportTypes changes the wire value.
        /// </summary>
        [DataMember]
        public ReportExportTypes ReportExportType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// This is a plain string path, and nothing here checks that it exists.
        /// </summary>
        [DataMember]
        public string ImageDownloadForRptTempPath { get; set; }
    }
}
