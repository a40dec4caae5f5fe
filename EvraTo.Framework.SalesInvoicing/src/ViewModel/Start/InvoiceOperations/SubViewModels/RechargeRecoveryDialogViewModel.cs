/*
 * Runs a dialog that lists recharge/recovery summary rows for one accounting company and, for the
 * selected summary row, its detail lines. From there the user can hand the selected lines to a
 * sales invoice wizard or export either grid to an xlsx file. Refresh(parameter) must run first:
 * it stores the accounting company and supplier id and builds the company lookup, and until the
 * company is set RefreshSummaryAndDetails does nothing. Search and the refresh command rebuild the
 * summary collection, filtered by the company picked in the lookup, along with a new lines
 * collection. That lines collection loads only when a summary row is selected. Command enablement
 * is re-evaluated through RaiseCommandChanges, which is wired both to the selection callbacks and
 * to each collection's OnRefreshComplete event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Telerik.Windows.Controls.GridView;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class RechargeRecoveryDialogViewModel : BaseNavigationViewModel
    {
        private AccountingCompanyPreview _accountingCompanyDetails;
        public AccountingCompanyPreview AccountingCompanyDetails
        {
            get { return _accountingCompanyDetails; }
            set { Set(() => AccountingCompanyDetails, ref _accountingCompanyDetails, value); }
        }

        private EntityRechargeRecoverySummaryCollectionViewModel _summaryDetails;
        public EntityRechargeRecoverySummaryCollectionViewModel SummaryDetails
        {
            get { return _summaryDetails; }
            set { Set(() => SummaryDetails, ref _summaryDetails, value); }
        }

        private EntityRechargeRecoveryLinesCollectionViewModel _rechargeRecoveryLineDetails;
        public EntityRechargeRecoveryLinesCollectionViewModel RechargeRecoveryLineDetails
        {
            get { return _rechargeRecoveryLineDetails; }
            set { Set(() => RechargeRecoveryLineDetails, ref _rechargeRecoveryLineDetails, value); }
        }

        /// <summary>
        /// Set only from the "SupplierCompanyId" entry of Refresh's parameter dictionary and passed
        /// unchanged to the invoice wizard.
        /// </summary>
        private string _supplierId;


        /// <summary>
        /// Built in Refresh; its selected entity supplies the two company filters used when the
        /// summary collection is rebuilt.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        /// <summary>
        /// Commands are created on first access, so RaiseCommandChanges has to skip any that the
        /// view has not requested yet.
        /// </summary>
        private RelayCommand _generateInvoiceCommand;
        public RelayCommand GenerateInvoiceCommand
        {
            get
            {
                return _generateInvoiceCommand ??
                    (_generateInvoiceCommand = new RelayCommand(GenerateInvoice, CanGenerateInvoice));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??
                    (_refreshCommand = new RelayCommand(RefreshView, CanRefreshView));
            }
        }

        /// <summary>
        /// Both export commands receive the grid to export as their parameter and share CanExport,
        /// so each one is enabled only while its own grid holds at least one item.
        /// </summary>
        private RelayCommand<VGridView> _exportInvoiceCommand;
        public RelayCommand<VGridView> ExportInvoiceCommand
        {
            get
            {
                return _exportInvoiceCommand ??
                    (_exportInvoiceCommand = new RelayCommand<VGridView>(ExportInvoice, CanExport));
            }
        }

        private RelayCommand<VGridView> _exportLineCommand;
        public RelayCommand<VGridView> ExportLineCommand
        {
            get
            {
                return _exportLineCommand ??
                    (_exportLineCommand = new RelayCommand<VGridView>(ExportLine, CanExport));
            }
        }

        /// <summary>
        /// Has no CanExecute delegate, so it stays enabled even when the accounting company is not
        /// set; in that case Search does nothing.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(Search));
            }
        }

        public RechargeRecoveryDialogViewModel()
           : base("Recharge/Recovery", "Recharge/Recovery", new ResourceIcon("RechargeGeometry"))
        {
            // The sample preview is passed directly rather than inside a dictionary, so Refresh
            // skips its dictionary branch and only base.Refresh receives it.
            if (IsInDesignMode)
            {
                this.Refresh(new AccountingCompanyPreview()
                {
                    AccountingCompanyId = "MSTN",
                    AccountingCompanyName = "MSTS",
                    BaseCurrency = "GBP",
                    FinancialYearStartDate = DateTime.Now,
                    FinancialYearEndDate = DateTime.Now.AddDays(351),
                });
            }
        }

        #region "Update Methods"
        /// <summary>
        /// Passed to the summary collection's constructor as its selection callback. It copies the
        /// selected row's RechargeCompanyId and AccountingCompanyId into the lines collection and
        /// reloads it. When nothing is selected the lines are left as they are, but commands are
        /// still re-evaluated.
        /// </summary>
        private void OnSummarySelectedItemChanged()
        {
            if (SummaryDetails != null && SummaryDetails.SelectedItem != null && RechargeRecoveryLineDetails != null)
            {
                RechargeRecoveryLineDetails.RechargeRecoveryCmpId = SummaryDetails.SelectedItem.RechargeCompanyId;
                RechargeRecoveryLineDetails.RechargeRecoveryCoyId = SummaryDetails.SelectedItem.AccountingCompanyId;
                RechargeRecoveryLineDetails.Refresh();
            }


            RaiseCommandChanges();
        }

        private void OnDetailsSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each null check covers a command that has not been created yet or was dropped by
        /// Cleanup.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_generateInvoiceCommand != null)
            { _generateInvoiceCommand.RaiseCanExecuteChanged(); }

            if (_refreshCommand != null)
            { _refreshCommand.RaiseCanExecuteChanged(); }

            if (_exportInvoiceCommand != null)
            { _exportInvoiceCommand.RaiseCanExecuteChanged(); }

            if (_exportLineCommand != null)
            { _exportLineCommand.RaiseCanExecuteChanged(); }

            if (_searchCommand != null)
            { _searchCommand.RaiseCanExecuteChanged(); }


            base.RaiseCommandChanges();
        }
        #endregion

        #region "Relay Methods"
        /// <summary>
        /// Looks only at the selected lines; GenerateInvoice separately requires a selected summary
        /// row.
        /// </summary>
        private bool CanGenerateInvoice()
        {
            return RechargeRecoveryLineDetails != null && RechargeRecoveryLineDetails.SelectedItems != null && RechargeRecoveryLineDetails.SelectedItems.Any();
        }

        private void GenerateInvoice()
        {
            if (SummaryDetails != null && SummaryDetails.SelectedItem != null && CanGenerateInvoice())
            {
                RaiseCommandChanges();
                // Relies on AccountingCompanyDetails having been set by Refresh. The selected
                // summary row and selected lines are forwarded as they are, together with the
                // supplier id taken from Refresh.
                this.VMService.ModuleNavigationService.SalesInvoicing.CreateSalesInvoiceWizard(this.NavigationContext, "Sales Invoice", AccountingCompanyDetails.AccountingCompanyId, AccountingCompanyDetails.ChartHeaderId, AccountingCompanyDetails.AccountingCompanyName, _supplierId, AccountingCompanyDetails.BaseCurrency, true, SummaryDetails.SelectedItem, RechargeRecoveryLineDetails.SelectedItems);

                // The dialog closes as soon as the wizard has been requested.
                Close();
            }
        }

        /// <summary>
        /// Returns false while this view model or either collection is busy. It also returns false
        /// while either collection is null, so after a clear it stays disabled until
        /// RefreshSummaryAndDetails rebuilds both collections.
        /// </summary>
        private bool CanRefreshView()
        {
            return (!this.IsBusy &&
                SummaryDetails != null && !SummaryDetails.IsBusy && RechargeRecoveryLineDetails != null && !RechargeRecoveryLineDetails.IsBusy);
        }

        /// <summary>
        /// The order matters: both collections are torn down and their handlers removed, commands
        /// are then re-evaluated so they disable against the null collections, and only then are
        /// the collections rebuilt.
        /// </summary>
        private void RefreshView()
        {
            ClearInvoiceSummary();
            ClearInvoiceDetails();

            RaiseCommandChanges();

            RefreshSummaryAndDetails();
        }

        private void RefreshSummaryAndDetails()
        {
            // When no accounting company has been supplied through Refresh, both collections are
            // left as they are.
            if (AccountingCompanyDetails != null)
            {
                if (SummaryDetails != null)
                {
                    SummaryDetails.Cleanup();
                    SummaryDetails = null;
                }

                // Each filter is the lookup entity's id only when the lookup, its selection, its
                // entity and that id are all present and not blank; otherwise null is passed. For
                // example, an entity whose CompanyId is " " sends null for the company filter.
                SummaryDetails = new EntityRechargeRecoverySummaryCollectionViewModel(AccountingCompanyDetails.AccountingCompanyId, CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.AccountingCompanyId) ? CompanyLookup.SelectedItem.Entity.AccountingCompanyId : null, CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId) ? CompanyLookup.SelectedItem.Entity.CompanyId : null, this.OnSummarySelectedItemChanged);
                SummaryDetails.Refresh();
                SummaryDetails.OnRefreshComplete += this.RaiseCommandChanges;

                // The lines collection is created with a null second argument and is not refreshed
                // here; it first loads through OnSummarySelectedItemChanged.
                RechargeRecoveryLineDetails = new EntityRechargeRecoveryLinesCollectionViewModel(AccountingCompanyDetails.AccountingCompanyId, null, this.OnDetailsSelectedItemChanged);
                RechargeRecoveryLineDetails.OnRefreshComplete += this.RaiseCommandChanges;
            }
        }

        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        private async void ExportInvoice(VGridView dataGrid)
        {
            // The name is built from the company id, then the short date with "/" and "\" replaced
            // by "-", then hour, minute and second without zero padding. For example, 9:05:07
            // appends "957" after the date.
            string ExportFileName = $"Invoiced Companies-{AccountingCompanyDetails.AccountingCompanyId} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
            string header = $"{AccountingCompanyDetails.AccountingCompanyId} - {AccountingCompanyDetails.AccountingCompanyName}";

            await Export(dataGrid, ExportFileName, header);
        }

        private async void ExportLine(VGridView dataGrid)
        {
            string ExportFileName = $"Lines-{AccountingCompanyDetails.AccountingCompanyId} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
            // Uses the selected summary row's company name as the sheet header; the header is
            // blank when no summary row is selected.
            string header = $"{SummaryDetails?.SelectedItem?.CompanyName}";

            await Export(dataGrid, ExportFileName, header);
        }

        /// <summary>
        /// Builds the workbook from the grid's contents and the given header, then writes it to an
        /// in-memory xlsx stream. The stream is rewound to the start so that the download reads the
        /// whole workbook. The identifier is the file name plus the provider's first supported
        /// extension.
        /// </summary>
        private async Task Export(VGridView dataGrid, string ExportFileName, string header)
        {
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            var workbook = Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(dataGrid, header);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = $"{ExportFileName}{formatProvider.SupportedExtensions.First()}";

            // The busy state covers only the download call and is removed in finally, even if the
            // download throws.
            AddIsBusy();

            string fileLocation = null;
            try
            {
                fileLocation = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // Any exception ends in an error alert and leaves fileLocation null, so neither
                // the success alert nor the file opening happens.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Data could not be exported.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(fileLocation))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the saved file with whatever application the shell associates with its
                // extension.
                System.Diagnostics.Process.Start(fileLocation);
            }
        }

        /// <summary>
        /// Unlike RefreshView, this does not clear the collections or re-evaluate commands before
        /// rebuilding them.
        /// </summary>
        private void Search()
        {
            RefreshSummaryAndDetails();
        }
        #endregion        

        #region "Base Methods"
        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; parameter is read. It must hold the
        /// "AccountingCompanyPreview" and "SupplierCompanyId" keys, because the indexer throws on a
        /// missing key and the casts throw on a wrong type. Any other parameter reaches
        /// base.Refresh only. Nothing is loaded here; the summary is first built by Search or by
        /// the refresh command.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                if (param != null)
                {
                    AccountingCompanyDetails = (AccountingCompanyPreview)param["AccountingCompanyPreview"];
                    _supplierId = (string)param["SupplierCompanyId"];
                    CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                    {
                        CompanyTypes = new List<CompanyTypeEnum>()
                        {
                            CompanyTypeEnum.Owner,
                            CompanyTypeEnum.Company,
                            CompanyTypeEnum.CompanyStaff
                        },
                        FetchAPValid = true,
                        FetchOnlyActivatedAccountingCompanies = true,
                        ShowCredit = true,
                        FetchInterCompany = true
                    });
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans up and clears the collection, unhooks the refresh handler, and then nulls it
        /// through the property so that bindings are notified.
        /// </summary>
        private void ClearInvoiceDetails()
        {
            if (RechargeRecoveryLineDetails != null)
            {
                RechargeRecoveryLineDetails.Cleanup();
                RechargeRecoveryLineDetails.Clear();

                RechargeRecoveryLineDetails.OnRefreshComplete -= this.RaiseCommandChanges;
                RechargeRecoveryLineDetails = null;
            }
        }

        private void ClearInvoiceSummary()
        {
            if (SummaryDetails != null)
            {
                SummaryDetails.Cleanup();
                SummaryDetails.Clear();

                SummaryDetails.OnRefreshComplete -= this.RaiseCommandChanges;
                SummaryDetails = null;
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no property-changed notifications are raised
        /// during teardown. Nulling the commands turns later RaiseCommandChanges calls into
        /// base-only calls.
        /// </summary>
        public override void Cleanup()
        {
            if (_summaryDetails != null)
            {
                _summaryDetails.Cleanup();
                _summaryDetails.OnRefreshComplete -= this.RaiseCommandChanges;
                _summaryDetails = null;
            }

            if (_rechargeRecoveryLineDetails != null)
            {
                _rechargeRecoveryLineDetails.Cleanup();
                _rechargeRecoveryLineDetails.OnRefreshComplete -= this.RaiseCommandChanges;
                _rechargeRecoveryLineDetails = null;
            }

            if (_accountingCompanyDetails != null)
            {
                _accountingCompanyDetails = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            _generateInvoiceCommand = null;
            _refreshCommand = null;
            _exportInvoiceCommand = null;
            _exportLineCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
