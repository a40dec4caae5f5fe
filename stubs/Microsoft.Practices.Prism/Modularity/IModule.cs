// Stand-in for Prism's IModule: a unit that initialises itself when loaded.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// A loadable module.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Called once when the module is loaded.
        /// </summary>
        void Initialize();
    }
}
