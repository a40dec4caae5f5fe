namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a collection that loads its items page by page as the view scrolls.
    /// </summary>
    public interface IScrollCollection
    {
    }
}
