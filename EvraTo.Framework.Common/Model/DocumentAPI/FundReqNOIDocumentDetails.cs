/*
 * Describes one document record: company and entity identifiers, file name, vessel name, and who
 * created and last updated it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class FundReqNOIDocumentDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// The created and updated timestamps are nullable, so an unset time stays null.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
