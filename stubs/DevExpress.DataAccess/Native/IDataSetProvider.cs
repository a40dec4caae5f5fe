// Stand-in for the DevExpress data access internals: a data component that lists the data sets it holds.
using System.Collections.Generic;

namespace DevExpress.DataAccess.Native
{
    public interface IDataSetProvider
    {
        IEnumerable<string> GetDataSets();
    }
}
