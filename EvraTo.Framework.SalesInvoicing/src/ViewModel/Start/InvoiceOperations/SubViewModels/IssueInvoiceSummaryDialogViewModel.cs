/*
 * Splits a response map of invoice identifiers to error lists into successful invoice numbers and
 * failed invoices with joined error text, and exposes counts, titles and two view-switching
 * commands for a summary dialog. Refresh expects a dictionary holding "ResponseList" and
 * "ActionToPerform". It fills the two lists, appends action-specific wording to the titles, raises
 * change notifications for the computed counts, picks which view to show and re-evaluates the
 * commands. Export turns a grid into an xlsx stream, hands it to the document service for download
 * and opens the saved file. Cleanup messages the invoice list to reload when anything succeeded,
 * then drops all state.
 */
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Contracts.Custom.Document;
using System.Diagnostics;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using System.Linq;
using EvraTo.Framework.Common.Model;
using System.Threading.Tasks;
using System.IO;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    ///     This class shows the summary of the issued sales invoices,
    ///     listing the successful ones and the failed ones with their errors
    /// </summary>
    public class IssueInvoiceSummaryDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Raw response keyed by invoice identifier. An entry whose list is null or empty counts as
        /// a success and any other entry counts as a failure. The number of keys is the total
        /// requested.
        /// </summary>
        private Dictionary<string, List<string>> _statusChangeResponse;
        private List<string> _successfullyGeneratedInvoiceNumbers;
        private List<SalesInvoiceErrorsDetails> _failedInvoiceErrors;
        /// <summary>
        /// Backs CanShowSuccessfullInvoicesDetails. ShowSuccessfullInvoices sets it to true and
        /// ShowValidationErrors sets it to false.
        /// </summary>
        private bool _canShowSuccessfullInvoices;
        private bool _isInvoicesCountReadonly;
        /// <summary>
        /// These hold only a prefix until Refresh appends the action-specific suffix.
        /// </summary>
        private string _failedTitle;
        private string _successfullTitle;

        #region Commands
        private RelayCommand _showInvoiceNumbersGeneratedCommand;
        private RelayCommand _showValidationErrorsCommand;
        private RelayCommand<VGridView> _exportCommand;
        #endregion

        #endregion

        #region Constructors and Destructor

        /// <summary>
        ///     The standard default constructor
        /// </summary>
        public IssueInvoiceSummaryDialogViewModel() : base(" Summary", "Displays a list of successfull and failed sales invoices post issue", new ResourceIcon("SalesInvoicingGeometry"))
        {
            // Sample data exists only in design mode. At run time both lists stay null until
            // Refresh, so every count reads 0.
            if (IsInDesignMode)
            {
                FailedInvoiceErrors = new List<SalesInvoiceErrorsDetails>
                {
                    new SalesInvoiceErrorsDetails
                    {
                        Identifier="GLAS00000007",
                        ErrorsList= new List<string>
                        {
                            "Invoice more than 7 days old. It has to be 7 days or within 7 days from today to issue"
                        },
                        ErrorMessagesCsv = "Invoice more than 7 days old. It has to be 7 days or within 7 days from today to issue"
                    },
                    new SalesInvoiceErrorsDetails()
                    {
                        Identifier="BRAZ00000004",
                        ErrorsList= new List<string>
                        {
                            "Invoice bank is missing",
                            "Invoice detail lines are missing",
                        },
                        ErrorMessagesCsv = "Invoice bank is missing, Invoice detail lines are missing"
                    }
                };
                SuccessfullyGeneratedInvoiceNumbers = new List<string>
                {
                    "GLAS00000008","GLAS00000008"
                };
            }
            // Refresh builds on these prefixes, so "Failed " becomes, for example, "Failed
            // Approvals".
            _failedTitle = "Failed ";
            _successfullTitle= "Successfully ";
        }

        #endregion

        #region Properties

        public List<string> SuccessfullyGeneratedInvoiceNumbers
        {
            get { return _successfullyGeneratedInvoiceNumbers; }
            private set { Set(() => SuccessfullyGeneratedInvoiceNumbers, ref _successfullyGeneratedInvoiceNumbers, value); }
        }

        public List<SalesInvoiceErrorsDetails> FailedInvoiceErrors
        {
            get { return _failedInvoiceErrors; }
            private set { Set(() => FailedInvoiceErrors, ref _failedInvoiceErrors, value); }
        }

        /// <summary>
        /// This count is computed from the backing field rather than stored, so Refresh has to
        /// raise PropertyChanged for it after the lists are replaced.
        /// </summary>
        public int SuccessfulIssuedInvoicesCount
        {
            get { return _successfullyGeneratedInvoiceNumbers != null ? _successfullyGeneratedInvoiceNumbers.Count : 0; }
        }
        public int FailedValidationIssuedInvoicesCount
        {
            get { return _failedInvoiceErrors != null ? _failedInvoiceErrors.Count : 0; }
        }
        /// <summary>
        /// Counts every key in the response map, successful and failed together. For example, 3
        /// successes and 2 failures give 5.
        /// </summary>
        public int TotalInvoicesRequested
        {
            get { return _statusChangeResponse != null ? _statusChangeResponse.Count : 0; }
        }

        public bool CanShowSuccessfullInvoicesDetails
        {
            get { return _canShowSuccessfullInvoices; }
            private set { Set(() => CanShowSuccessfullInvoicesDetails, ref _canShowSuccessfullInvoices, value); }
        }
        public bool IsInvoicesCountReadonly
        {
            get { return _isInvoicesCountReadonly; }
            private set { Set(() => IsInvoicesCountReadonly, ref _isInvoicesCountReadonly, value); }
        }
        public string FailedTitle
        {
            get { return _failedTitle; }
            private set { Set(() => FailedTitle, ref _failedTitle, value); }
        }
        public string SuccessfullTitle
        {
            get { return _successfullTitle; }
            private set { Set(() => SuccessfullTitle, ref _successfullTitle, value); }
        }
        /// <summary>
        /// The command is created on first read and cached. Cleanup nulls the field, so a later
        /// read would build a new one.
        /// </summary>
        public RelayCommand ShowInvoiceNumbersGeneratedCommand
        {
            get { return _showInvoiceNumbersGeneratedCommand ?? (_showInvoiceNumbersGeneratedCommand = new RelayCommand(ShowSuccessfullInvoices, CanShowSuccessfullInvoices)); }
        }
        public RelayCommand ShowValidationErrorsCommand
        {
            get { return _showValidationErrorsCommand ?? (_showValidationErrorsCommand = new RelayCommand(ShowValidationErrors, CanShowValidationErrors)); }
        }
        public RelayCommand<VGridView> ExportCommand
        {
            // No CanExecute predicate is given, so export is never disabled by the command itself.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); }
        }
        #endregion

        #region Public and Override Methods

        #region Miscellanous

        protected override void Refresh(object parameter)
        {
            // The parameter must be a dictionary holding both keys with values of the cast types,
            // otherwise the indexer or a cast throws.
            var inputParameters = parameter as Dictionary<string, object>;
            _statusChangeResponse = (Dictionary<string, List<string>>) inputParameters["ResponseList"];
            var actionToPerform = (TemporaryInvoiceHeaderAttribute) inputParameters["ActionToPerform"];
            if (_statusChangeResponse != null)
            {
                // For example, {"A": null, "B": [], "C": ["x", "y"]} gives successes A and B and
                // one failure C whose ErrorMessagesCsv is "x, y".
                SuccessfullyGeneratedInvoiceNumbers = _statusChangeResponse.Where(x => x.Value == null || !x.Value.Any()).Select(x => x.Key).ToList();
                FailedInvoiceErrors = _statusChangeResponse.Where(x => x.Value != null && x.Value.Any()).Select(x => new SalesInvoiceErrorsDetails
                {
                    Identifier = x.Key,
                    ErrorsList = x.Value,
                    ErrorMessagesCsv = string.Join(", ", x.Value)
                }).ToList();
            }
            // Every action other than ProvideApproval is worded as an approval. With the base
            // title " Summary", the title becomes "Approved Summary".
            if (actionToPerform == TemporaryInvoiceHeaderAttribute.ProvideApproval)
            {
                Title = "Submitted For Approval" + Title;
                FailedTitle = FailedTitle + "Submissions";
                SuccessfullTitle = SuccessfullTitle + "Submitted For Approval";
            }
            else
            {
                Title = "Approved" + Title;
                FailedTitle = FailedTitle + "Approvals";
                SuccessfullTitle = SuccessfullTitle + "Approved";
            }
            // These properties have no setters, so the bindings learn of the new lists only
            // through these explicit notifications.
            RaisePropertyChanged(() => SuccessfulIssuedInvoicesCount);
            RaisePropertyChanged(() => FailedValidationIssuedInvoicesCount);
            RaisePropertyChanged(() => TotalInvoicesRequested);
            // Failures take priority. The error view is selected whenever any invoice failed, and
            // otherwise the success view is selected, even when there are no successes either.
            if (FailedValidationIssuedInvoicesCount > 0)
            {
                ShowValidationErrors();
            }
            else
            {
                ShowSuccessfullInvoices();
            }
            // Both CanExecute predicates read counts that have just changed, so the bound controls
            // must re-query them.
            ShowInvoiceNumbersGeneratedCommand.RaiseCanExecuteChanged();
            ShowValidationErrorsCommand.RaiseCanExecuteChanged();
            base.Refresh(parameter);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both flags always move together. In this method they are both true, and in
        /// ShowValidationErrors they are both false.
        /// </summary>
        private void ShowSuccessfullInvoices()
        {
            CanShowSuccessfullInvoicesDetails = true;
            IsInvoicesCountReadonly = true;
        }
        /// <summary>
        /// With zero successes the command is disabled, so the success view can then be reached
        /// only by Refresh's fallback.
        /// </summary>
        private bool CanShowSuccessfullInvoices()
        {
            return SuccessfulIssuedInvoicesCount > 0;
        }
        private void ShowValidationErrors()
        {
            CanShowSuccessfullInvoicesDetails = false;
            IsInvoicesCountReadonly = false;
        }
        private bool CanShowValidationErrors()
        {
            return FailedValidationIssuedInvoicesCount > 0;
        }
        /// <summary>
        /// Wraps the awaitable export so that the command, which needs a void action, can start it.
        /// </summary>
        private async void Export(VGridView gridView)
        {
            await ExportAsync(gridView);
        }
        #endregion
        #endregion

        #region Helper methods
        private async Task ExportAsync(VGridView dataGrid)
        {
            // The name starts with a space and the title. Together with the provider's first
            // supported extension this gives, for example, " Approved Summary Export" followed by
            // that extension.
            var fileName = $" {Title} Export";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // The workbook is built from the grid's current contents, and the dialog title is
            // passed along with it.
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, Title, false, false);
            formatProvider.Export(workbook, stream);
            // The stream must be rewound after writing, or the download would read from its end
            // and get no bytes.
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // The busy indicator covers only the download. If ProcessDocumentDownload throws, an
            // error is shown and the busy state is cleared.
            AddIsBusy();
            // The path stays null if the download throws, so the success alert and the file
            // opening below are skipped.
            string outputPath = null;
            try
            {
                outputPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Data could not be exported.");
            }
            finally
            {
                RemoveIsBusy();
            }
            // This check also skips the success alert and the file opening when the service
            // returns a null or blank path.
            if (!string.IsNullOrWhiteSpace(outputPath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, ("Data Exported successfully."));
                // Opens the downloaded file through the shell's default handler for its type.
                Process.Start(outputPath);
            }
        }
        #endregion

        #region cleanup

        /// <summary>
        ///     This methods is used to clean-up the memory at the view model closing.
        /// </summary>
        public override void Cleanup()
        {
            // This check must run before the list is cleared, because the count reads the same
            // field. The invoice list is told to reload only when at least one invoice succeeded.
            if (SuccessfulIssuedInvoicesCount > 0)
            {
                Messenger.Default.Send((SalesInvoiceHeaderWrapperViewModel)null, "Refresh invoice list without changing search parameter");
            }
            // The list is cleared before the field is nulled, so any other holder of the same list
            // instance also sees it empty.
            if (_successfullyGeneratedInvoiceNumbers != null)
            {
                _successfullyGeneratedInvoiceNumbers.Clear();
                _successfullyGeneratedInvoiceNumbers = null;
            }

            if (_failedInvoiceErrors != null)
            {
                _failedInvoiceErrors.Clear();
                _failedInvoiceErrors = null;
            }
            // After this, TotalInvoicesRequested reads 0.
            _statusChangeResponse = null;

            // Dropping the cached commands lets the getters rebuild them if the view model is read
            // again.
            _showInvoiceNumbersGeneratedCommand = null;
            _showValidationErrorsCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
