namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The kind of a node of a tree filter.
    /// </summary>
    public enum TreeFilterNodeType
    {
        Node,
        Root,
        ParentNode,
        ChildNode,
        Leaf,
        Value,
        IdentifierNode,
        NonIdentifierNode,
        Rank,
        SafetyMajorDisplay,
        SafetyTypeDisplay
    }
}
