namespace EvraTo.Framework.Common.Model.Icons
{
    /// <summary>
    /// An icon named by a resource key (placeholder until the icon types land).
    /// </summary>
    public class ResourceIcon : BaseIconViewModel
    {
        /// <summary>
        /// Creates an icon for the resource <paramref name="resourcePath"/>.
        /// </summary>
        public ResourceIcon(string resourcePath)
            : base(resourcePath)
        {
        }
    }
}
