using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// The cell values of one grid row, keyed by dynamic column.
    /// </summary>
    public interface IRowCellValuesCollection<T> : IRowCellValuesCollection, IEnumerable<T>
    {
        T this[string key] { get; set; }

        void BeginBulkInsert();

        void EndBulkInsert();
    }
}
