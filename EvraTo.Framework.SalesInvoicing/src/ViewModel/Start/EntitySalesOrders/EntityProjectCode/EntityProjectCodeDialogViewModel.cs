/*
 * Drives a dialog that lists a company's active project codes and exports the grid to an Excel
 * file. Refresh reads the company id from the navigation data, builds a fresh collection filtered
 * on the active status and starts loading it. Export runs only while that collection is not
 * fetching. It writes the grid into an xlsx workbook held in memory, passes it to the document
 * service for download and opens the saved file. The company id stored by Refresh is reused in the
 * export header and file name.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Helper.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.EntityProjectCode
{
    public class EntityProjectCodeDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _coyId;
        private EntityProjectCodeCollection _projectCodeCollection;
        private RelayCommand<VGridView> _exportCommand;

        #endregion Fields

        #region Properties

        public EntityProjectCodeCollection ProjectCodeCollection
        {
            get { return _projectCodeCollection; }
            set { Set(() => ProjectCodeCollection, ref _projectCodeCollection, value); }
        }

        #endregion Properties

        #region CommandProperties

        /// <summary>
        /// Created on first use and cleared in Cleanup, so a property read after Cleanup builds a
        /// new command.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));

        #endregion CommandProperties

        public EntityProjectCodeDialogViewModel() : base("Entity Project Code", "Entity Project Code")
        {
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> navigationData = parameter as Dictionary<string, object>;
            // Cleared first so a refresh without a CoyId entry does not reuse the previous
            // company; the collection then has a blank company id and loads nothing.
            _coyId = null;
            var activeStatusId = EnumsHelper.GetKeyValue(EntityProjectStatus.Active);
            List<string> statusIds = new List<string> { activeStatusId };
            if (navigationData != null)
            {
                if (navigationData.ContainsKey("CoyId"))
                {
                    _coyId = Convert.ToString(navigationData["CoyId"]);
                    // With CoyId "A" on the first refresh, the title becomes "Entity Project Code
                    // - A".
                    Title = Title + " - " + _coyId;
                }
            }
            ProjectCodeCollection = new EntityProjectCodeCollection(NavigationContext, new EntityProjectDetailsRequest { CoyId = _coyId, StatusIds = statusIds });
            ProjectCodeCollection.Refresh();
        }

        private async void Export(VGridView gridView)
        {
            // A null collection, or one still fetching a page, leads to the warning instead of an
            // export.
            if (ProjectCodeCollection != null && !ProjectCodeCollection.IsBusy)
            {
                await ExportAsync(gridView);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            string entityProjectDetails = "Entity Project Details - {0}";
            string header = string.Format(entityProjectDetails, _coyId);
            // The file name is the header plus today's short date, for example "Entity Project
            // Details - X 01-02-2024"; the extension is added below.
            string fileName = $"{header} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The workbook is written into memory; the stream is rewound afterwards so the
            // download service reads it from the first byte.
            Stream stream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider's first supported extension and is
            // appended to the dated file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path = null;
            AddIsBusy();
            try
            {
                // The path stays null when the download throws; the warning is shown instead and
                // the success branch below is skipped.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,
                    new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Data could not be exported.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the saved file with the application the system associates with its
                // extension.
                Process.Start(path);
            }
        }

        /// <summary>
        /// The collection is cleaned up before the base cleanup runs, and both references are
        /// dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectCodeCollection != null)
            {
                _projectCodeCollection.Cleanup();
                _projectCodeCollection = null;
            }
            _exportCommand = null;
            base.Cleanup();
        }
    }
}
