/*
 * Describes one imported or exported document for a vessel. It carries the id, primary key value,
 * status and main status, data and document package numbers, received date, file name, size,
 * module, package size in KB, connectivity, and whether the document may be ignored.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ImportExportDocumentDetail
    {
        [DataMember]
        public long DocumentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselShortName { get; set; }
        [DataMember]
        public string PrimaryKeyValue { get; set; }
        [DataMember]
        public string DocumentStatus { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public int? DataPackageNo { get; set; }
        [DataMember]
        public int? DocumentPackageNo { get; set; }
        [DataMember]
        public DateTime? DocPackageRecDate { get; set; }
        [DataMember]
        public string DocFileName { get; set; }
        /// <summary>
        /// DocumentSize carries no unit in its name, unlike PackageSizeInKB, so confirm its unit
        /// before comparing the two.
        /// </summary>
        [DataMember]
        public int? DocumentSize { get; set; }
        [DataMember]
        public string DocumentModule { get; set; }
        [DataMember]
        public string DocumentMainStatus { get; set; }
        [DataMember]
        public bool IsValidForIgnore { get; set; }
        [DataMember]
        public int? PackageSizeInKB { get; set; }
        [DataMember]
        public string Connectivity { get; set; }
    }
}
