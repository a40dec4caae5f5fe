/*
 * Describes one generated electronic pay file: the company and pay run it was made for, when it
 * was made, its type, its server, and error and download flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ElectronicPayFileDetailsResponse
    {
        [DataMember]
        public DateTime GeneratedOn { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EpxId { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public bool IsError { get; set; }
        /// <summary>
        /// IsFileDownloaded is nullable, so it can be sent as null, while IsError falls back to
        /// false when it is not set.
        /// </summary>
        [DataMember]
        public bool? IsFileDownloaded { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public string ServerName { get; set; }
    }
}
