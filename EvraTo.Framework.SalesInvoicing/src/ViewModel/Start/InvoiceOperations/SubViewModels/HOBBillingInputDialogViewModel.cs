/*
 * Backs a dialog that lists HOB billing inputs for one accounting company in two grids: a summary
 * grid, and a detail grid filtered by the selected summary row. Refresh reads the company preview
 * and the supplier id from a navigation dictionary and builds both collection view models, but
 * only the summary loads at once. Choosing a summary row passes its customer and vessel ids to the
 * detail collection and reloads it. After each load or selection change, RaiseCommandChanges
 * re-checks the generate-invoice command and sets the sort/filter icon flags. Export writes a grid
 * to an xlsx download and opens it, and GenerateInvoice hands the selected summary and the detail
 * lines to the sales invoice wizard, then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Documents;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Threading.Tasks;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using System.Data;
using Telerik.Windows.Controls;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Export;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Framework.Common.Module.Helper.Data;
using System;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.Document;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// Refresh, RaiseCommandChanges and Cleanup override the base navigation lifecycle, and the
    /// base constructor gets the dialog title twice and a null third argument.
    /// </summary>
    public class HOBBillingInputDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set only from the navigation dictionary in Refresh; the collection view models, export
        /// names and headers, and the invoice wizard all read it, so it must be set before any of
        /// them run.
        /// </summary>
        private AccountingCompanyPreview _accountingCompanyDetails;
        /// <summary>
        /// These four fetch flags mirror the checkboxes in AdditionalColumnsWrapper but change only
        /// when SetFetchAdditionalColumnData runs, not when a checkbox is ticked.
        /// </summary>
        private bool _fetchHOBRank;
        private bool _fetchHOBCategory;
        private bool _fetchHOBNationality;
        private bool _fetchServiceType;
        /// <summary>
        /// Holds one wrapper per EntityHOBBillingInputLineAdditionalColumnEnum value, all created
        /// unselected in the constructor.
        /// </summary>
        private SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private HOBBillingInputSummaryResponseCollectionViewModel _hOBSummaryDetails;
        private HOBBillingInputDetailsResponseCollectionViewModel _hOBLineDetails;
        /// <summary>
        /// Recomputed in RaiseCommandChanges: true only while the matching collection has at least
        /// one item.
        /// </summary>
        private bool _showSortFilterIconSummary;
        private bool _showSortFilterIconDetails;
        /// <summary>
        /// Read from the "SupplierCompanyId" entry in Refresh and used only as a wizard argument in
        /// GenerateInvoice.
        /// </summary>
        private string _supplierId;
        /// <summary>
        /// Replaced as a whole by GetDocuments, so it never holds more than one entry.
        /// </summary>
        private SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper> _docList;

        /// <summary>
        /// Each command is built on the first read of its property and then reused.
        /// </summary>
        private RelayCommand _selectedColumnCommand;
        private RelayCommand _generateInvoiceCommand;
        private RelayCommand<VGridView> _exportDetailCommand;
        private RelayCommand<VGridView> _exportLinesCommand;
        private RelayCommand<SalesInvoicingSupportingDocumentWrapper> _viewFileCommand;
        private RelayCommand<HOBBillingInputDetailsResponseViewModel> _getDocumentsCommand;

        #endregion

        #region Properties

        public AccountingCompanyPreview AccountingCompanyDetails
        {
            get
            {
                return _accountingCompanyDetails;
            }
            set
            {
                Set(() => AccountingCompanyDetails, ref _accountingCompanyDetails, value);
            }
        }

        public bool FetchHOBRank
        {
            get
            {
                return _fetchHOBRank;
            }
            set
            {
                Set(() => FetchHOBRank, ref _fetchHOBRank, value);
            }
        }

        public bool FetchHOBCategory
        {
            get
            {
                return _fetchHOBCategory;
            }
            set
            {
                Set(() => FetchHOBCategory, ref _fetchHOBCategory, value);
            }
        }

        public bool FetchHOBNationality
        {
            get
            {
                return _fetchHOBNationality;
            }
            set
            {
                Set(() => FetchHOBNationality, ref _fetchHOBNationality, value);
            }
        }

        public bool FetchServiceType
        {
            get
            {
                return _fetchServiceType;
            }
            set
            {
                Set(() => FetchServiceType, ref _fetchServiceType, value);
            }
        }

        public SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        public HOBBillingInputSummaryResponseCollectionViewModel HOBSummaryDetails
        {
            get
            {
                return _hOBSummaryDetails;
            }
            set
            {
                Set(() => HOBSummaryDetails, ref _hOBSummaryDetails, value);
            }
        }

        public HOBBillingInputDetailsResponseCollectionViewModel HOBLineDetails
        {
            get
            {
                return _hOBLineDetails;
            }
            set
            {
                Set(() => HOBLineDetails, ref _hOBLineDetails, value);
            }
        }

        public bool ShowSortFilterIconSummary
        {
            get
            {
                return _showSortFilterIconSummary;
            }
            set
            {
                Set(() => ShowSortFilterIconSummary, ref _showSortFilterIconSummary, value);
            }
        }

        public bool ShowSortFilterIconDetails
        {
            get
            {
                return _showSortFilterIconDetails;
            }
            set
            {
                Set(() => ShowSortFilterIconDetails, ref _showSortFilterIconDetails, value);
            }
        }

        public SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper> DocList
        {
            get
            {
                return _docList;
            }
            set
            {
                Set(() => DocList, ref _docList, value);
            }
        }

        /// <summary>
        /// Copies the checkbox state into the fetch flags through SetFetchAdditionalColumnData.
        /// </summary>
        public RelayCommand SelectedColumnCommand
        {
            get
            {
                return _selectedColumnCommand ?? (_selectedColumnCommand = new RelayCommand(SetFetchAdditionalColumnData));
            }
        }

        /// <summary>
        /// CanGenerateInvoice is re-queried whenever RaiseCommandChanges calls
        /// RaiseCanExecuteChanged, which keeps the button disabled until a summary row is selected.
        /// </summary>
        public RelayCommand GenerateInvoiceCommand
        {
            get
            {
                return _generateInvoiceCommand ?? (_generateInvoiceCommand = new RelayCommand(GenerateInvoice, CanGenerateInvoice));
            }
        }

        /// <summary>
        /// Both export commands share Export and differ only in the type string, which ExportAsync
        /// matches exactly; any other string leaves the file name and header null.
        /// </summary>
        public RelayCommand<VGridView> ExportDetailCommand
        {
            get
            {
                return _exportDetailCommand ?? (_exportDetailCommand = new RelayCommand<VGridView>((view) => Export(view, "DetailExport")));
            }
        }

        public RelayCommand<VGridView> ExportLinesCommand
        {
            get
            {
                return _exportLinesCommand ?? (_exportLinesCommand = new RelayCommand<VGridView>((view) => Export(view, "LinesExport")));
            }
        }

        public RelayCommand<SalesInvoicingSupportingDocumentWrapper> ViewFileCommand
        {
            get
            {
                // Runs ViewAttachedFile with the document wrapper taken from the bound command
                // parameter.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand<SalesInvoicingSupportingDocumentWrapper>(ViewAttachedFile));
            }
        }

        public RelayCommand<HOBBillingInputDetailsResponseViewModel> GetDocumentsCommand
        {
            get
            {
                return _getDocumentsCommand ?? (_getDocumentsCommand = new RelayCommand<HOBBillingInputDetailsResponseViewModel>(GetDocuments));
            }
        }

        #endregion
        /// <summary>
        /// Because every wrapper starts with IsSelected false, the initial all-false fetch flags
        /// agree with the checkboxes without calling SetFetchAdditionalColumnData.
        /// </summary>
        public HOBBillingInputDialogViewModel() : base("HOB Billing Inputs", "HOB Billing Inputs", null)
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntityHOBBillingInputLineAdditionalColumnEnum>().Select(x => new EntityHOBBillingInputLinesAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
        }

        /// <summary>
        /// Replaces DocList with one placeholder entry for the given detail row, with its HVS_ID
        /// carried as MatchedId; a null row leaves DocList unchanged.
        /// </summary>
        private void GetDocuments(HOBBillingInputDetailsResponseViewModel billingInput)
        {
            var selected = HOBLineDetails.SelectedItem;
            if (billingInput != null)
            {
                DocList = new SpecialisedObservableCollection<SalesInvoicingSupportingDocumentWrapper>
                {
                    new SalesInvoicingSupportingDocumentWrapper
                    {
                        // This literal is the key ViewAttachedFile compares against; if the two
                        // strings differ, viewing reports "Document does not exist."
                        DocumentFilename = "HOB Report Document",
                        DocumentDescription = "HOB Report Document",
                        UploadDate = DateTime.Now.Date,
                        MatchedId = billingInput.HVS_ID
                    }
                };
            }
        }

        /// <summary>
        /// Asks the finance API for the crew details report of the single HVS id in MatchedId, in
        /// Excel form; the returned string is used only to decide whether to show the success
        /// alert.
        /// </summary>
        private async void ViewAttachedFile(SalesInvoicingSupportingDocumentWrapper document)
        {
            if (document.DocumentFilename == "HOB Report Document")
            {
                string res = null;
                // The busy marker is removed in finally, so it clears even when the request is
                // cancelled.
                DocList.AddIsBusy();
                try
                {
                    res = await VMService.DataService.SSFinanceAPI.GetHobCrewDetailsReport(new HobCrewDetailsReportRequest()
                    {
                        HvsId = new List<string>() { document.MatchedId },
                        IsExcel = true
                    }, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    DocList.RemoveIsBusy();
                }

                // A cancelled request leaves res null, so no alert is shown at all.
                if (res != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "HOB Report exported successfully.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
            }
        }

        /// <summary>
        /// Sets each fetch flag from the wrapper with the matching enum value, or sets all four
        /// false when there are no wrappers. Example: ticking HOBRank and ServiceType gives
        /// FetchHOBRank and FetchServiceType true, the other two false, and SelectedItemCount 2.
        /// </summary>
        public void SetFetchAdditionalColumnData()
        {
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any())
            {
                foreach (var item in AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBRank)
                    {
                        FetchHOBRank = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBCategory)
                    {
                        FetchHOBCategory = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBNationality)
                    {
                        FetchHOBNationality = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.ServiceType)
                    {
                        FetchServiceType = item.IsSelected;
                    }
                }
            }
            else
            {
                FetchHOBRank = false;
                FetchHOBCategory = false;
                FetchHOBNationality = false;
                FetchServiceType = false;
            }

            AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();
            // Calling base.Refresh skips this class's override, so the summary and detail
            // collections are not rebuilt; only the base refresh runs with the current context.
            base.Refresh(NavigationContext);
        }

        /// <summary>
        /// Does nothing while AccountingCompanyDetails is null; otherwise each call replaces both
        /// collection view models with new ones for the current company.
        /// </summary>
        private void RefreshSummaryAndDetails()
        {
            if (AccountingCompanyDetails != null)
            {
                HOBSummaryDetails = new HOBBillingInputSummaryResponseCollectionViewModel(AccountingCompanyDetails.AccountingCompanyId, OnSummarySelectedItemChanged);
                HOBSummaryDetails.Refresh();//Need the refresh to trigger automatically since there's no drop down list that triggers this.
                // Each completed load calls RaiseCommandChanges so the command state and icon
                // flags follow the loaded rows.
                HOBSummaryDetails.OnRefreshComplete += RaiseCommandChanges;

                HOBLineDetails = new HOBBillingInputDetailsResponseCollectionViewModel(AccountingCompanyDetails.AccountingCompanyId, OnDetailsSelectedItemChanged);
                // The detail collection is not refreshed here; it first loads when
                // OnSummarySelectedItemChanged gives it a summary row's parameters.
                HOBLineDetails.OnRefreshComplete += RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Reloads the details for the selected summary row's customer company, customer coy and
        /// vessel ids; with no selection the details stay as they were, but command state is still
        /// re-checked.
        /// </summary>
        private void OnSummarySelectedItemChanged()
        {
            if (HOBSummaryDetails != null && HOBSummaryDetails.SelectedItem != null && HOBLineDetails != null)
            {
                HOBLineDetails.SetParameter(HOBSummaryDetails.SelectedItem.CustomerCmpId, 
                    HOBSummaryDetails.SelectedItem.CustomerCoyId,
                    HOBSummaryDetails.SelectedItem.VesselId);
                HOBLineDetails.Refresh();
            }

            RaiseCommandChanges();
        }

        private void OnDetailsSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Async void wrapper so the relay command lambdas can start ExportAsync without awaiting
        /// it themselves.
        /// </summary>
        private async void Export(VGridView gridView, string exportType)
        {
            await ExportAsync(gridView, exportType);
        }

        /// <summary>
        /// The export type picks the file name and sheet header. "LinesExport" also reads
        /// InvoicedCompany from the selected summary row, so it needs a summary selection.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid, string exportType)
        {
            string fileName = null;
            string header = null;
            if (exportType == "DetailExport")
            {
                // Example file name: "..._{company}_{short date}_14 5-9" for 14:05:09. The time
                // parts are not zero-padded, and the short date follows the current culture, with
                // '/' and '\' turned into '-'.
                fileName = string.Format("HOB Billing Detail report(s)_{0}_{1}_{2} {3}-{4}", AccountingCompanyDetails.AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                // Unlike the file name, the header also includes the company name.
                header = string.Format("HOB Billing Detail report_{0} - {1}", AccountingCompanyDetails.AccountingCompanyId, AccountingCompanyDetails.AccountingCompanyName);
            }
            else if (exportType == "LinesExport")
            {
                fileName = string.Format("HOB Billing Lines report(s)_{0}_{1}_{2} {3}-{4}", AccountingCompanyDetails.AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                header = string.Format("HOB Billing Line report_{0} - {1}\nCustomer: {2}", AccountingCompanyDetails.AccountingCompanyId, AccountingCompanyDetails.AccountingCompanyName, HOBSummaryDetails.SelectedItem.InvoicedCompany);
            }

            // Builds a workbook from the grid's columns and rows under the header, writes it as
            // xlsx into memory, and rewinds the stream so the download service reads it from the
            // start.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file extension comes from the first entry the xlsx provider lists in
            // SupportedExtensions.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy marker covers only the download call, not the workbook build.
            AddIsBusy();

            string path = null;
            try
            {
                // Any exception during the download shows the error alert and leaves path null, so
                // nothing is opened.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Data could not be exported.");
            }
            finally
            {
                RemoveIsBusy();
            }

            // On success, Process.Start opens the saved file with the program the system
            // associates with its extension.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "HOB Report exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with "AccountingCompanyPreview" and
        /// "SupplierCompanyId" entries; a missing key throws from the indexer, and a null or
        /// non-dictionary parameter skips the reload while base.Refresh still runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameterDictionary = parameter as Dictionary<string, object>;
                if (parameterDictionary != null)
                {
                    AccountingCompanyDetails = (AccountingCompanyPreview)parameterDictionary["AccountingCompanyPreview"];
                   _supplierId = (string)parameterDictionary["SupplierCompanyId"];
                    RefreshSummaryAndDetails();
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Called after every collection load and selection change, so the invoice command and both
        /// icon flags stay in step with the grids.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The null check skips this until GenerateInvoiceCommand has been read once.
            if (_generateInvoiceCommand != null)
            {
                _generateInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (HOBSummaryDetails != null && HOBSummaryDetails.Any())
            {
                ShowSortFilterIconSummary = true;
            }
            else
            {
                ShowSortFilterIconSummary = false;
            }
            if (HOBLineDetails != null && HOBLineDetails.Any())
            {
                ShowSortFilterIconDetails = true;
            }
            else
            {
                ShowSortFilterIconDetails = false;
            }

            base.RaiseCommandChanges();
        }

        private bool CanGenerateInvoice()
        {
            // Only a summary selection is required here; GenerateInvoice also checks the company
            // and the detail collection before it does anything.
            return HOBSummaryDetails != null && HOBSummaryDetails.SelectedItem != null;
        }

        /// <summary>
        /// The wizard gets the company's id, chart header, name and base currency, the supplier id,
        /// the selected summary row and the detail collection's items as a list; the dialog closes
        /// only after the wizard call returns.
        /// </summary>
        private void GenerateInvoice()
        {
            if (HOBSummaryDetails != null && HOBSummaryDetails.SelectedItem != null && AccountingCompanyDetails != null && HOBLineDetails != null)
            {
                RaiseCommandChanges();
                VMService.ModuleNavigationService.SalesInvoicing.CreateSalesInvoiceWizard(NavigationContext,
                    "Sales Invoice",
                    AccountingCompanyDetails.AccountingCompanyId,
                    AccountingCompanyDetails.ChartHeaderId,
                    AccountingCompanyDetails.AccountingCompanyName,
                    _supplierId,
                    AccountingCompanyDetails.BaseCurrency,
                    HOBSummaryDetails.SelectedItem,
                    HOBLineDetails.ToList(),
                    true);
                Close();
            }
        }

        /// <summary>
        /// Cleans up each owned collection and clears the backing fields directly, so no property
        /// change notifications are raised while tearing down; DocList is also emptied before its
        /// own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_hOBSummaryDetails != null)
            {
                _hOBSummaryDetails.Cleanup();
                _hOBSummaryDetails = null;
            }

            if (_hOBLineDetails != null)
            {
                _hOBLineDetails.Cleanup();
                _hOBLineDetails = null;
            }

            if (_docList != null)
            {
                _docList.Clear();
                _docList.Cleanup();
                _docList = null;
            }

            _accountingCompanyDetails = null;

            // Nulling these makes the next property read build a fresh command.
            _generateInvoiceCommand = null;
            _selectedColumnCommand = null;
            _viewFileCommand = null;
            _getDocumentsCommand = null;

            base.Cleanup();
        }

    }
}
