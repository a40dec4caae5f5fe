// Stand-in for LLBLGen Pro's SD.LLBLGen.Pro.QuerySpec.Adapter namespace: the tree names it in usings only, so it holds no public type.
namespace SD.LLBLGen.Pro.QuerySpec.Adapter
{
    internal static class NamespaceMarker
    {
    }
}
