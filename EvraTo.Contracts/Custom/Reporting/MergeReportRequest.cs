/*
 * Asks for a report merge, combining a ReportLight request with attribute type, document category,
 * sub-module, file creation date, logbook type and annexure id. The enum members and
 * FileCreationDate are non-nullable, so each holds a value even when not sent: the enum's zero
 * value and DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class MergeReportRequest
    {
        [DataMember]
        public VesselSpecificAttributeType AttributeType { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
        [DataMember]
        public DateTime FileCreationDate { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public ReportLight ReportRequest { get; set; }
        [DataMember]
        public SubModule SubModule { get; set; }
        [DataMember]
        public string AnnexureId { get; set; }
    }
}
