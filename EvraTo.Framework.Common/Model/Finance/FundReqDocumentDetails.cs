/*
 * Describes one document attached to a fund request: its file name and report type, the EttId and
 * EtxId keys, and who created and last updated it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqDocumentDetails
    {
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string FRReportType { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Null when the record carries no update time.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
