// Stand-in for the DevExpress dashboard's schema helper: which data members the items read from each data set.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DashboardCommon.Native
{
    public static class ExternalSchemaConsumerHelper
    {
        /// <summary>
        /// For each data set of the data source, the distinct data members that the given items
        /// bound to that source use.
        /// </summary>
        public static Dictionary<string, List<string>> GetSchemaLists(IEnumerable<DataDashboardItem> items, IDashboardControl control, IDashboardDataSource dataSource)
        {
            List<string> members = items
                .Where(i => i.DataSource == dataSource)
                .SelectMany(i => i.DataItemRepository.DataItems)
                .Select(d => d.DataMember)
                .Where(m => !string.IsNullOrEmpty(m))
                .Distinct()
                .ToList();
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (string dataSet in dataSource.GetDataSourceInternal().GetDataSets())
                result[dataSet] = new List<string>(members);
            return result;
        }
    }
}
