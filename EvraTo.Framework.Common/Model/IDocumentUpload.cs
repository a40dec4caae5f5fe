using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// A document (attachment) that is uploaded by saving it.
    /// </summary>
    public interface IDocumentUpload
    {
        /// <summary>
        /// Gets the name of the document's file.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets the state of the document's upload.
        /// </summary>
        UploadStates UploadState { get; }

        /// <summary>
        /// Uploads (saves) the document.
        /// </summary>
        Task Save();

        /// <summary>
        /// Gets the document's thumbnail image.
        /// </summary>
        BaseImageViewModel Thumbnail { get; }
    }
}
