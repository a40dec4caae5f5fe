// Stand-in for the DevExpress WPF dashboard's data service: the dashboard engine behind the viewer. No implementation is part of the stand-in.
using System.Collections.Generic;
using System.IO;
using DevExpress.Data;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Layout;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardExport;
using DevExpress.XtraPrinting;

namespace DevExpress.DashboardWpf.Internal
{
    public interface IXPFService
    {
        DashboardCommon.Dashboard Dashboard { get; }

        IDashboardLayoutNode GetLayout();

        DashboardItemModel GetItemModel(string itemName);

        void PerformExport(Stream stream, ExportInfo exportInfo, DashboardState state, ClientExportInfoOwner clientExportInfoOwner);

        IPrintable GetPrintableComponent(ExportInfo exportInfo, DashboardState state, ClientExportInfoOwner clientExportInfoOwner);

        void RefreshDataSource(string dataSourceComponentName, Dictionary<string, List<string>> schemaLists);

        void ReloadDataSource(string dataSourceComponentName, string[] dataSetNames, List<IParameter> parameters);
    }
}
