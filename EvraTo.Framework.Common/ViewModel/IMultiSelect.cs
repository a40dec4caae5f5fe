namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A collection whose items can be selected several at a time, all at once through
    /// IsSelectAll.
    /// </summary>
    public interface IMultiSelect<T>
    {
        /// <summary>
        /// Gets or sets whether every item is selected.
        /// </summary>
        bool IsSelectAll { get; set; }
    }
}
