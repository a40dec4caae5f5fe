using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// What a background download of several documents fetches, where it saves them and what it tells
    /// the user.
    /// </summary>
    public class DocumentDownloadParameters
    {
        /// <summary>
        /// Gets or sets the folder the documents are saved in.
        /// </summary>
        public string SelectedPath { get; set; }

        /// <summary>
        /// Gets or sets the documents (or the request) to download; its type depends on <see cref="ServiceMethod"/>.
        /// </summary>
        public object Parameters { get; set; }

        /// <summary>
        /// Gets or sets the service call that downloads the documents.
        /// </summary>
        public DocumentDownloadServiceMethod ServiceMethod { get; set; }

        /// <summary>
        /// Gets or sets the queue request each download is made with.
        /// </summary>
        public CustomQueueRequest QueueRequest { get; set; }

        /// <summary>
        /// Gets or sets the message shown when the download starts.
        /// </summary>
        public string DownloadStartMessage { get; set; }

        /// <summary>
        /// Gets or sets the message shown when every document was saved.
        /// </summary>
        public string DownloadFinishSuccessMessage { get; set; }

        /// <summary>
        /// Gets or sets the message shown when a document could not be saved.
        /// </summary>
        public string DownloadFinishFalureMessage { get; set; }

        /// <summary>
        /// Gets or sets the header of the count message.
        /// </summary>
        public string CountMessageHeader { get; set; }
    }
}
