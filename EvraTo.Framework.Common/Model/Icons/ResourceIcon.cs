namespace EvraTo.Framework.Common.Model.Icons
{
    /// <summary>
    /// An icon taken from the application resources by its key
    /// </summary>
    public class ResourceIcon : BaseIconViewModel
    {
        /// <summary>
        /// Creates an instance of <see cref="ResourceIcon"/> without a resource
        /// </summary>
        public ResourceIcon() : base(null)
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="ResourceIcon"/>
        /// </summary>
        /// <param name="resourceKey">The key of the icon resource</param>
        public ResourceIcon(string resourceKey) : base(resourceKey)
        {
        }

        /// <summary>
        /// Gets the key of the icon resource
        /// </summary>
        public string ResourceKey
        {
            get { return Value as string; }
        }
    }
}
