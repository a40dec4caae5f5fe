/*
 * Adds grid-to-Excel export to the pending certificate tabs. The export command is created on
 * first access and is enabled only when a grid is passed. Running it marks the tab busy, builds an
 * xlsx workbook from the grid's visible bound columns, and passes the in-memory file to the
 * document service for download. When the service returns a path, the user is told and the file is
 * opened. Derived tabs supply the file name prefix and sheet header through the two fields and
 * call RaiseCommandChanges so the command re-checks CanExport.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PendingCertificate
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Models;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.Utility;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Common.Module.Helper.Data;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using System.IO;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Controls;
    using System.Threading.Tasks;
    using System.Diagnostics;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using EvraTo.Framework.Common.Module.Helper;
    using EvraTo.Framework.Common.Services;

    public abstract partial class PendingCertificateTabViewModel : TabItemViewModel
    {
        protected PendingCertificateTabViewModel(INavigationContext context, string title, bool canChangeTabOnDirty, bool isSelected)
            : base(context, title, canChangeTabOnDirty, isSelected)
        {
        }

        /// <summary>
        /// Exporting needs a grid.
        /// </summary>
        protected virtual bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null;
        }

        #region Field

        /// <summary>
        /// Prefix of the downloaded file name; a null value formats as an empty string.
        /// </summary>
        protected string ExportFileName;

        /// <summary>
        /// Header text passed to ExportGridHelper.CreateWorkbook along with the grid and its
        /// columns.
        /// </summary>
        protected string ExportExcelHeader;

        #endregion

        #region Properties

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // Created once and cached, so RaiseCommandChanges can notify the same instance
                // that the view is bound to.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
            }
        }

        #endregion

        #region Methods

        protected virtual void RaiseCommandChanges()
        {
            // If nothing has read ExportCommand yet, there is nothing to notify.
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        private async void Export(VGridView dataGrid)
        {
            // Busy is removed in finally, so the indicator is cleared even when the export throws.
            AddIsBusy();
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = string.Empty;
            // The date's slashes become dashes so they cannot act as path separators; hour, minute
            // and second are not padded, so 9:05:07 appends "957".
            fileName = string.Format("{0} {1} {2}{3}{4}", ExportFileName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            Stream stream = new MemoryStream();
            var columns = GetExportColumn(dataGrid);
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, ExportExcelHeader, columns);
            // The workbook is written to memory, and the stream is rewound so the download reads
            // it from the start.
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider's first supported extension, not from a
            // literal.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path = null;
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
            }

            // A blank path means no file is available, so there is no message and nothing is
            // opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Exported successfully.");
                // Opens the saved file with the shell's default handler for its extension.
                Process.Start(path);
            }
        }

        protected virtual IList<GridViewBoundColumnBase> GetExportColumn(VGridView dataGrid)
        {
            // Only bound columns are kept; other grid column types are never exported.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                // The loop runs over a copy, so removing hidden columns from the list does not
                // change the sequence being iterated.
                columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                    {
                        columns.Remove(x);
                    }
                });
            }
            return columns;
        }

        #endregion
    }
}
