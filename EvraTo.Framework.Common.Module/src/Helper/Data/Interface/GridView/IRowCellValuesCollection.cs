using System.Collections;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// The cell values of one grid row, keyed by dynamic column; the column helper looks for it by
    /// name on row properties.
    /// </summary>
    public interface IRowCellValuesCollection : IEnumerable, ICleanup
    {
        bool ContainsKey(string key);
    }
}
