namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// A cell value that knows the dynamic column it is stored under.
    /// </summary>
    public interface IColumnCell
    {
        string ParentColumnId { get; set; }
    }
}
