using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Model.DocumentManager.Interface
{
    /// <summary>
    /// A list of the records of one module linked to a managed document, loaded when first shown.
    /// </summary>
    public interface IDocManLinkedModuleDetailList
    {
        /// <summary>
        /// Gets whether the list has been loaded.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Loads the list.
        /// </summary>
        Task LoadListing();

        /// <summary>
        /// Releases the items and subscriptions of the list.
        /// </summary>
        void Cleanup();
    }
}
