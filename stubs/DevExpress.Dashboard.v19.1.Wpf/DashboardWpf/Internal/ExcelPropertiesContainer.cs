// Stand-in for the DevExpress WPF dashboard's Excel export options editor: the options it shows.
using System.Collections.Generic;

namespace DevExpress.DashboardWpf.Internal
{
    public static class ExcelPropertiesContainer
    {
        public static IList<string> ExportToExcelDashboardOptions = new string[] {
            "ShowTitle", "Title", "ExportFilters", "ExportParameters", "DashboardStatePosition"
        };
    }
}
