namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A node of a tree that a search box filters.
    /// </summary>
    public interface ISearchTreeNode
    {
    }
}
