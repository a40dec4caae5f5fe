// Stand-in for LLBLGen Pro's SD.LLBLGen.Pro.LinqSupportClasses namespace: the tree names it in usings only, so it holds no public type.
namespace SD.LLBLGen.Pro.LinqSupportClasses
{
    internal static class NamespaceMarker
    {
    }
}
