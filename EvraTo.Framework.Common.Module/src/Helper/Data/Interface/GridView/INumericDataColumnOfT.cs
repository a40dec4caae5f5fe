namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// A numeric grid column built for a known entity.
    /// </summary>
    public interface INumericDataColumn<T> : IDataColumn<T>, INumericDataColumn
    {
    }
}
