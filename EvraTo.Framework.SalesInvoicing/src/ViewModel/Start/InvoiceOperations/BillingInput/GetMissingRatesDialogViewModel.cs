/*
 * Lists the rates missing for one accounting company and exports that list to an Excel file.
 * Refresh takes a dictionary holding the company id, puts it in the title and loads the missing
 * rates from the finance API into MissingRatesList. Export writes the grid to an xlsx stream in
 * memory and hands it to the document service. It then opens the path the service returns. Export
 * does nothing until a list has been loaded and while the view model is busy.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.Model;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class GetMissingRatesDialogViewModel : BaseNavigationViewModel
    {
        #region private variables 
        /// <summary>
        /// Set only by Refresh from the "AccountingCompanyId" entry; the property setter is
        /// private.
        /// </summary>
        private string _coyId;
        private SpecialisedObservableCollection<MissingRateResponse> _missingRatesList;
        private RelayCommand<VGridView> _exportCommand;
        #endregion private variables 

        #region public properties
        public string CoyId
        {
            get { return this._coyId; }
            private set { this.Set(() => this.CoyId, ref this._coyId, value); }
        }

        public SpecialisedObservableCollection<MissingRateResponse> MissingRatesList
        {
            get { return _missingRatesList; }
            set { this.Set(() => this.MissingRatesList, ref this._missingRatesList, value); }
        }
        #endregion public properties

        #region Command

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return this._exportCommand ?? (this._exportCommand = new RelayCommand<VGridView>(this.Export));
            }
        }
        #endregion

        public GetMissingRatesDialogViewModel()
            : base("Rates Missing", "Rates Missing", null)
        {
        }

        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a Dictionary<string, object> with a string under
                // "AccountingCompanyId"; otherwise the cast or the lookup throws.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                // Writing the backing field raises no change notification for CoyId; the title
                // line reads the new value through the property.
                this._coyId = (string)param["AccountingCompanyId"];
                this.Title = "Rates Missing - " + CoyId;
                await this.GetMissingRatesByCoyId(this._coyId);
            }

            // The base refresh runs even when the parameter is null.
            base.Refresh(parameter);
        }

        private async Task GetMissingRatesByCoyId(string coyId)
        {
            var token = this.CreateCurrentCancelationToken();
            List<MissingRateResponse> result = null;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.SSFinanceAPI.GetMissingRateDetails(coyId, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The list is replaced only when rows came back; a null, empty or canceled result
            // keeps the previous list, which stays null after a first empty load and keeps Export
            // inactive.
            if (result != null && result.Any())
            {
                // A new collection is assigned, so the property setter notifies bindings before
                // the rows are added.
                MissingRatesList = new SpecialisedObservableCollection<MissingRateResponse>();
                MissingRatesList.AddRange(result);
            }
        }
        private async void Export(VGridView gridView)
        {
            // Any other case returns silently, with no message.
            if (MissingRatesList != null && !this.IsBusy)
            {
                await this.ExportAsync(gridView);
            }
        }
        private async Task ExportAsync(VGridView dataGrid)
        {
            // The name starts with a space. For a title "Rates Missing - ABC" it becomes " Rates
            // Missing - ABC Export", and the provider's extension is appended below.
            string fileName = $" {this.Title} Export";
            string header = string.Format(this.Title);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream exportStream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, exportStream);
            // The stream is rewound after writing so the download reads the workbook from its
            // first byte.
            exportStream.Seek(0, SeekOrigin.Begin);
            var response = new Contracts.Custom.Document.ShipSureDocumentDownloadResponse();
            response.ByteStream = exportStream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // If ProcessDocumentDownload throws, the busy mark is still removed and the exception
            // propagates before this variable is read.
            string exportResponse;
            this.AddIsBusy();
            try
            {
                exportResponse = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A blank response means nothing is shown or opened; otherwise the returned string is
            // passed to Process.Start, which opens it.
            if (!string.IsNullOrWhiteSpace(exportResponse))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                System.Diagnostics.Process.Start(exportResponse);
            }
        }
        #region Cleanup

        public override void Cleanup()
        {
            if (_missingRatesList != null)
            {
                // The collection is emptied before the reference is dropped, so any control still
                // bound to it shows no rows.
                _missingRatesList.Clear();
                _missingRatesList = null;
            }

            this._exportCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
