/*
 * Describes one available update: its version, version id and target version, release date,
 * description, client file path, and whether files exist and how many.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ShipsureUpdater
{
    [DataContract]
    public class UpdateDetails
    {
        [DataMember]
        public string ClientUpdateFilePath { get; set; }
        /// <summary>
        /// Nullable, so an unknown file count arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public int? FileCount { get; set; }
        [DataMember]
        public bool IsFileExist { get; set; }
        [DataMember]
        public string UpdateDiscription { get; set; }
        [DataMember]
        public DateTime UpdateReleaseDate { get; set; }
        [DataMember]
        public string UpdateVersion { get; set; }
        [DataMember]
        public string UpdateVersionId { get; set; }
        [DataMember]
        public string UpgradeToVersion { get; set; }
    }
}
