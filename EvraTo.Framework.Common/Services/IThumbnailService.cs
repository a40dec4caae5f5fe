namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Makes thumbnails of files.
    /// </summary>
    public partial interface IThumbnailService
    {
    }
}
