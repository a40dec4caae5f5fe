using EvraTo.Framework.AppUpdater.Model;

namespace EvraTo.Framework.AppUpdater.Helpers
{
    /// <summary>
    /// Logic for the resource icon
    /// </summary>
    public class ResourceIcon : BaseIconViewModel
    {
        /// <summary>
        /// Creates an instance of <see cref="ResourceIcon"/>
        /// </summary>
        public ResourceIcon(string resourcePath) : base(resourcePath)
        {
        }
    }
}
