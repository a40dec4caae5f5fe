/*
 * Describes one document folder as a data contract: its id, name, parent id, site and vessel,
 * update audit fields, and download and subscription flags. Parentid refers to another folder only
 * by id string. FullFolderName is a separate string, so nothing here builds or checks the path.
 * IsAutoSubscribed is nullable while the other flags default to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DocManDirectory
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string Foldername { get; set; }
        [DataMember]
        public string Parentid { get; set; }
        [DataMember]
        public string Siteid { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string FullFolderName { get; set; }
        [DataMember]
        public bool IsAutoDownload { get; set; }
        [DataMember]
        public bool? IsAutoSubscribed { get; set; }
        [DataMember]
        public bool IsOfficeOnly { get; set; }
        [DataMember]
        public bool IsVesselSensitive { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool IsSubscribed { get; set; }
        /// <summary>
        /// SubscribedUnreadCount is a non-nullable int, so it arrives as 0 when not sent.
        /// </summary>
        [DataMember]
        public int SubscribedUnreadCount { get; set; }
    }
}
