// Stand-in for the DevExpress WPF dashboard's base view model of what can be exported.
using System.Collections.Generic;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.Mvvm;

namespace DevExpress.DashboardWpf.Internal
{
    public abstract class BaseViewModelXpf : ViewModelBase
    {
        public abstract string ExportTitle { get; }

        /// <summary>
        /// The data service registered with this view model, or null.
        /// </summary>
        protected IXPFService XpfDataService
        {
            get
            {
                DashboardService service = GetService<DashboardService>();
                return service == null ? null : service.DataService;
            }
        }

        public abstract IList<string> GetPdfProperties();

        public abstract IList<string> GetExcelProperties();

        internal abstract void PerformExport(string filePath, string title, DashboardExportFormat format, IDashboardExportOptions options);

        /// <summary>
        /// Opens the print preview through the dialog service. The preview window is not part of the
        /// stand-in, so nothing is shown.
        /// </summary>
        protected void ShowPrintPreviewDialog(IDialogService dialogService, DashboardState state, DashboardExportMode mode, string itemName, ViewerState viewerState)
        {
        }
    }
}
