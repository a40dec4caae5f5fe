// Stand-in for Prism's composition namespace: this tree imports it but uses none of its types.
namespace Microsoft.Practices.Prism.Composition
{
    /// <summary>
    /// Keeps the namespace that some files import; none of them use a type from it.
    /// </summary>
    public static class CompositionNamespace
    {
    }
}
