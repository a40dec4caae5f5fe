using System;

namespace EvraTo.Framework.AppUpdater.Model
{
    /// <summary>
    /// Defines the update details
    /// </summary>
    public class UpdateDetails
    {
        /// <summary>
        /// Gets or sets the Updates versionId
        /// </summary>
        public string UpdateVersionId { get; set; }

        /// <summary>
        /// Gets or sets the updates version
        /// </summary>
        public string UpdateVersion { get; set; }

        /// <summary>
        /// Gets or sets the updates upgrade version
        /// </summary>
        public string UpgradeToVersion { get; set; }

        /// <summary>
        /// Gets or sets the updates path
        /// </summary>
        public string ClientUpdateFilePath { get; set; }

        /// <summary>
        /// Gets or sets the indication if the file exists on the server
        /// </summary>
        public bool IsFileExist { get; set; }

        /// <summary>
        /// Gets or sets the update release date
        /// </summary>
        public DateTime UpdateReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets the update discription
        /// </summary>
        public string UpdateDiscription { get; set; }

        /// <summary>
        /// Gets or sets the file count
        /// </summary>
        public int? FileCount { get; set; }
    }
}
