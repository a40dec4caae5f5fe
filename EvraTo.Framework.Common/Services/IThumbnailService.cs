using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Makes thumbnails of files.
    /// </summary>
    public interface IThumbnailService
    {
        /// <summary>
        /// Gets a small image of the file, or null when the file is not an image.
        /// </summary>
        Task<object> GetThumbnailFromFile(string fileName);
    }
}
