namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// An item of a filter tree or list; filter change events carry it.
    /// </summary>
    public interface IFilterItem
    {
        /// <summary>
        /// Gets the name of the item, as the filter shows it.
        /// </summary>
        string Name { get; }
    }
}
