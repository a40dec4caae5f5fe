/*
 * Carries what is needed to run or send one report: ids, names and file names, Spname, output
 * format and parameter list, and the email settings used for scheduled or emailed runs. It also
 * carries context fields naming a vessel, crew member, port, rank, company or entity. All members
 * are serialized. The bool flags deserialize as false and DisplayProfile as 0 when absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ReportLight
    {
        /// <summary>
        /// ReportParameters may be null or empty, and the serializer keeps the parameters in list
        /// order.
        /// </summary>
        [DataMember]
        public List<ReportParameter> ReportParameters { get; set; }
        /// <summary>
        /// ReportFormat is a ReportExportTypes enum, while ExportType below is a free string. They
        /// are separate members, and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public ReportExportTypes ReportFormat { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string FriendlyFileName { get; set; }
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public string RptId { get; set; }
        [DataMember]
        public bool Contextual { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int DisplayProfile { get; set; }
        [DataMember]
        public string FriendlyId { get; set; }
        [DataMember]
        public string ReportGroupId { get; set; }
        [DataMember]
        public string RetId { get; set; }
        [DataMember]
        public string Spname { get; set; }
        [DataMember]
        public string ExportType { get; set; }
        /// <summary>
        /// IsScheduledReport and ScheduledReportId are independent; nothing here requires an id
        /// when the flag is true.
        /// </summary>
        [DataMember]
        public bool IsScheduledReport { get; set; }
        [DataMember]
        public string ScheduledReportId { get; set; }
        /// <summary>
        /// ForEmailOnly and SendIndividualEmails are plain bools defaulting to false. The email
        /// subject, body, sender and Bcc below are strings that may be null.
        /// </summary>
        [DataMember]
        public bool ForEmailOnly { get; set; }
        [DataMember]
        public bool SendIndividualEmails { get; set; }
        [DataMember]
        public string EmailSubject { get; set; }
        [DataMember]
        public string EmailBody { get; set; }
        [DataMember]
        public string Sender { get; set; }
        [DataMember]
        public string Bcc { get; set; }
        [DataMember]
        public string Delimiter { get; set; }
        [DataMember]
        public string SeparatorText { get; set; }
        [DataMember]
        public string Tags { get; set; }
        [DataMember]
        public string RrtId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Entity { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// RptDependentParameters is a single string rather than a list, so any structure inside it
        /// is left to the code that reads it.
        /// </summary>
        [DataMember]
        public string RptDependentParameters { get; set; }
    }
}
