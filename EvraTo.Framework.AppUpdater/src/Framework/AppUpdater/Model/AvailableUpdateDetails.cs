using System.Collections.Generic;

namespace EvraTo.Framework.AppUpdater.Model
{
    /// <summary>
    /// Update details model for the available update
    /// </summary>
    public class AvailableUpdateDetails
    {
        /// <summary>
        /// Gets or sets the update details
        /// </summary>
        public List<UpdateDetails> UpdateDetails { get; set; }

        /// <summary>
        /// Gets or sets the no of update available
        /// </summary>
        public int NoOfUpdatesAvailable { get; set; }
    }
    public class AvailableUpdateFileDetail
    {
        /// <summary>
        /// Gets or sets the no of FileId
        /// </summary>
        public string FileId { get; set; }
        /// <summary>
        /// Gets or sets the no of IsSuccess
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Gets or sets the FileName
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Gets or sets the IsFileExist
        /// </summary>
        public bool IsFileExist { get; set; }
        /// <summary>
        /// Gets or sets the CheckSumValue
        /// </summary>
        public string CheckSumValue { get; set; }
        /// <summary>
        /// Gets or sets the IsDownloaded
        /// </summary>
        public bool IsDownloaded { get; set; }
    }
}
