/*
 * Lists the upload batches for one FnlTypeId within a date range and exports them to an Excel
 * file. RefreshAsync sets the range to run from the first of the current month through today,
 * reads FnlTypeId from a dictionary parameter and loads the batches. Search reloads with the
 * user's filters once both date rules pass. BindBatchList sends a request whose end date is moved
 * forward one day, and it returns an empty list when nothing comes back. Export writes the bound
 * grid into an in-memory xlsx workbook, hands it to the document service and opens the resulting
 * file.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Word;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Threading;
using EvraTo.Framework.Common.Module.Helper.Data;
using System.IO;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.BotTemplateUploadStatus
{
    /// <summary>
    /// Manamge Bot template upload status.
    /// </summary>
    public partial class BotTemplateUploadStatusDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The fnl type identifier
        /// </summary>
        private string _fnlTypeId;

        /// <summary>
        /// The _ from date
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// The _ to date
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// The _file name
        /// </summary>
        private string _fileName;

        /// <summary>
        /// The _batch list
        /// </summary>
        private List<WebworkerBatchDetailResponseViewModel> _batchList;

        /// <summary>
        /// The _search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// The _export command
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public RelayCommand SearchCommand
        {
            // Search has no can-execute predicate, so this command is always enabled; invalid
            // dates are caught inside Search instead.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        /// <summary>
        /// Gets the export command.
        /// </summary>
        /// <value>
        /// The export command.
        /// </value>
        public RelayCommand<VGridView> ExportCommand
        {
            // The grid to export arrives as the command parameter.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BotTemplateUploadStatusDialogViewModel" /> class.
        /// </summary>
        public BotTemplateUploadStatusDialogViewModel() : base("Bot Template Upload Status", "Bot Template Upload Status", null)
        {
            // The rules are registered once here; Validate in Search evaluates them.
            CreateValidationRules();
        }

        #region Overriden Method

        /// <summary>
        /// Refresh method.
        /// </summary>
        /// <param name="parameter">object parameters</param>
        /// <returns>
        /// Task
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Every refresh resets the range. FromDate becomes midnight on the first of the
            // current month and ToDate midnight today, both with Unspecified kind.
            FromDate = DateTime.SpecifyKind(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), DateTimeKind.Unspecified);
            ToDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            if (parameter != null)
            {
                // Only a Dictionary<string, object> holding a "FnlTypeId" key is read; otherwise
                // _fnlTypeId keeps its earlier value. A value that is not a string becomes null
                // through the as-cast.
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter.ContainsKey("FnlTypeId"))
                {
                    _fnlTypeId = inputParameter["FnlTypeId"] as string;
                }
            }
            // Loads with the reset range and whatever FileName is currently set.
            BatchList = await BindBatchList();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clean up the object.
        /// </summary>
        public override void Cleanup()
        {
            // Clears and drops the batch list. The command fields are nulled, so their getters
            // would build new commands if read again.
            if (_batchList != null)
            {
                _batchList.Clear();
                _batchList = null;
            }

            // Release object for command
            _searchCommand = null;
            _exportCommand = null;

            base.Cleanup();
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Binds the batchlist.
        /// </summary>
        /// <returns>WebworkerBatchDetailResponse</returns>
        private async Task<List<WebworkerBatchDetailResponseViewModel>> BindBatchList()
        {
            List<WebworkerBatchDetailResponseViewModel> webWorkerBatchDetails = new List<WebworkerBatchDetailResponseViewModel>();

            ReleaseCurrentCancelationToken();
            // Each call releases the previous token and creates a new one. The request below sends
            // FromDate at midnight and moves ToDate to the following midnight. For example, a
            // range from the 1st to the 15th is sent as the 1st 00:00 to the 16th 00:00.
            CancellationToken token = CreateCurrentCancelationToken();

            // Prepare service request.
            WebworkerBatchDetailRequest batchSearchRequest = new WebworkerBatchDetailRequest()
            {
                FileName = FileName,
                FromDate = _fromDate.HasValue ? DateTime.SpecifyKind(_fromDate.Value.Date, DateTimeKind.Unspecified) : null,
                ToDate = _toDate.HasValue ? DateTime.SpecifyKind(_toDate.Value.Date.AddDays(1), DateTimeKind.Unspecified) : null,
                FnlTypeId = _fnlTypeId
            };

            // Starts empty so a cancelled call falls through to an empty result.
            List<WebworkerBatchDetailResponse> result = new List<WebworkerBatchDetailResponse>();
            AddIsBusy();
            try
            {
                // A cancellation is swallowed. Other exceptions reach the caller after busy has
                // been cleared.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetWebWorkerBatchDetails(batchSearchRequest, token);
            }
            catch (OperationCanceledException)
            {
                // log loading stopped if required
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response leaves the list empty, so a completed load returns a list
            // and never null.
            if (result != null && result.Any())
            {
                webWorkerBatchDetails = result.Select(x => new WebworkerBatchDetailResponseViewModel(x, NavigationContext)).ToList();
            }

            return webWorkerBatchDetails;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Searches this instance.
        /// </summary>
        private async void Search()
        {
            // Both date rules must pass; otherwise the list keeps its current rows.
            if (this.Validate())
            {
                BatchList = await BindBatchList();
            }
        }

        /// <summary>
        /// Method to create validation rule.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue)
                {
                    return "From date should not be empty.";
                }

                return string.Empty;
            });

            // Compares dates only, so From and To on the same day is valid. For example, From on
            // the 10th with To on the 9th fails.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue)
                {
                    return "To date should not be empty.";
                }
                else if (FromDate.HasValue && ToDate.HasValue && (ToDate.Value.Date < FromDate.Value.Date))
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Exports the specified grid view.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        private async void Export(VGridView gridView)
        {
            // Nothing is exported when the list is null or empty.
            if (BatchList != null && BatchList.Any())
            {
                await ExportAsync(gridView);
            }
        }

        /// <summary>
        /// Exports the asynchronous.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <returns></returns>
        private async Task ExportAsync(VGridView dataGrid)
        {
            string fileName = "Bot Template Upload Status";
            // The header says Ledger only when _fnlTypeId equals the Ledger key value; any other
            // value, including null, gets the NonPo header.
            string header = _fnlTypeId == EnumsHelper.GetKeyValue(WebWorkerRunningBatchRequestTypeEnum.Ledger) ? "Bot Template Upload Status - Ledger" : "Bot Template Upload Status - NonPo";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream exportStream = new MemoryStream();

            // The workbook is built from the grid passed in, together with the header text.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header);

            formatProvider.Export(workbook, exportStream);

            // Rewinds after writing so the document service reads the workbook from its start.
            exportStream.Seek(0, System.IO.SeekOrigin.Begin);

            // This will create temp document dto
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = exportStream;
            // The provider's first supported extension is appended to the fixed file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();

            string outputPath = null;
            try
            {
                // The returned path is where the saved document was written; a failure leaves
                // outputPath null.
                outputPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // The download did not complete; outputPath stays empty and nothing is opened.
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a non-blank path counts as success. The user is told, and then Process.Start
            // opens the file.
            if (!string.IsNullOrWhiteSpace(outputPath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data Exported Successfully.");
                System.Diagnostics.Process.Start(outputPath);
            }
        }
        #endregion

        /// <summary>
        /// Shares _fnlTypeId with RefreshAsync, which sets the field directly without raising this
        /// notification.
        /// </summary>
        public string FnlTypeId
        {
            get { return _fnlTypeId; }
            set
            {
                _fnlTypeId = value;
                RaisePropertyChanged(() => FnlTypeId);
            }
        }

        /// <summary>
        /// Checked by the rules in CreateValidationRules; BindBatchList reads the backing field.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Must be on or after FromDate by date. BindBatchList sends it one day later so that the
        /// last day is included.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        /// <summary>
        /// A plain List, so bindings refresh only when a whole new list is assigned, as each load
        /// does.
        /// </summary>
        public List<WebworkerBatchDetailResponseViewModel> BatchList
        {
            get { return _batchList; }
            set
            {
                _batchList = value;
                RaisePropertyChanged(() => BatchList);
            }
        }
    }
}
