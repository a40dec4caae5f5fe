namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// Placeholder for the filter item interface (written with the models): an item of a filter tree or list that
    /// a filter change event carries.
    /// </summary>
    public interface IFilterItem
    {
    }
}
