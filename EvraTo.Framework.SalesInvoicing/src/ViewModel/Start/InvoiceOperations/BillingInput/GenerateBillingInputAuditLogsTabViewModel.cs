/*
 * Tab view model showing the audit log of generated billing inputs for the accounting company
 * passed in as the tab parameter. Refresh builds a company lookup and loads the unfiltered log.
 * SearchLogs then reloads it narrowed to the customer company chosen in that lookup. Each load
 * replaces the BillingInputAuditLogsCollectionViewModel, detaching and cleaning up the previous
 * one, and its completion event re-evaluates the commands. A "RefreshLogsTab" message lets other
 * view models trigger a reload. Export writes the visible grid to an xlsx workbook, hands it to
 * the document service and opens the saved file.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class GenerateBillingInputAuditLogsTabViewModel : TabItemViewModel<AccountingCompanyPreviewViewModel>
    {
        #region Fields

        /// <summary>
        /// Replaced on every load by GetAuditLogs. Its OnRefreshComplete handler must be detached
        /// before a replacement so that old instances do not keep calling back.
        /// </summary>
        private BillingInputAuditLogsCollectionViewModel _auditLogsList;
        private CompanyLookupControlViewModel _companyLookup;

        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _searchCommand;

        #endregion

        #region Properties

        public BillingInputAuditLogsCollectionViewModel AuditLogsList
        {
            get { return _auditLogsList; }
            set
            {
                this.Set(() => AuditLogsList, ref this._auditLogsList, value);
            }
        }

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                this.Set(() => CompanyLookup, ref this._companyLookup, value);
            }
        }

        #endregion

        #region Command

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return this._exportCommand ?? (this._exportCommand = new RelayCommand<VGridView>(this.Export));
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return this._clearFilterCommand ?? (this._clearFilterCommand = new RelayCommand<VGridView>(this.ClearFilters, this.CanClearFilters));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.SearchLogs));
            }
        }

        #endregion

        #region Constructors

        public GenerateBillingInputAuditLogsTabViewModel(INavigationContext context)
            : base(context, "LOGS", false)
        {
            // A message carrying true re-runs Refresh with the current Parameter. A message
            // carrying false is ignored.
            Messenger.Default.Register<bool>(this, "RefreshLogsTab", this.RefreshLogs);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null parameter or a blank company id leaves the existing lookup and log in place, and
        /// only the commands are refreshed.
        /// </summary>
        public override void Refresh(AccountingCompanyPreviewViewModel parameter)
        {
            if(parameter != null && !string.IsNullOrWhiteSpace(parameter.AccountingCompanyId))
            {
                // A new lookup is built on each refresh, so any customer company chosen earlier is
                // no longer selected.
                this.CompanyLookup = this.CreateCompanyLookup();
                this.GetAuditLogs(parameter.AccountingCompanyId, null, null);
            }

            this.RaiseCommandChanged();

            base.Refresh(parameter);
        }

        private CompanyLookupControlViewModel CreateCompanyLookup()
        {
            // The lookup lists charterer, representative, external and bank-account companies,
            // only from activated accounting companies, with credit shown.
            var parameter = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                {
                    CompanyTypeEnum.Charterer,
                    CompanyTypeEnum.Representative,
                    CompanyTypeEnum.External,
                    CompanyTypeEnum.BankAccount,
                },
                FetchOnlyActivatedAccountingCompanies = true,
                ShowCredit = true
            };

            var company = new CompanyLookupControlViewModel(this.NavigationContext, parameter);

            return company;
        }

        /// <summary>
        /// Each id is passed only when the selected lookup entry supplies a non-blank value. With
        /// no selection, both stay null and the search matches the unfiltered load done by Refresh.
        /// </summary>
        private void SearchLogs()
        {
            string custCoyId = null;
            string custCmpId = null;

            if (this.CompanyLookup != null && this.CompanyLookup.SelectedItem != null && this.CompanyLookup.SelectedItem.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(this.CompanyLookup.SelectedItem.Entity.CompanyId))
                    custCmpId = this.CompanyLookup.SelectedItem.Entity.CompanyId;

                if (!string.IsNullOrWhiteSpace(this.CompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                    custCoyId = this.CompanyLookup.SelectedItem.Entity.AccountingCompanyId;
            }

            this.GetAuditLogs(this.Parameter.AccountingCompanyId, custCmpId, custCoyId);
        }

        private void RefreshLogs(bool isRefresh)
        {
            if (isRefresh)
            {
                this.Refresh(this.Parameter);
            }
        }

        private void GetAuditLogs(string coyId, string custCmpId, string custCoyId)
        {
            if(this.AuditLogsList != null)
            {
                // Detached before Cleanup so the discarded collection cannot re-evaluate this
                // tab's commands.
                this.AuditLogsList.OnRefreshComplete -= this.RaiseCommandChanged;
                this.AuditLogsList.Cleanup();
                this.AuditLogsList = null;
            }

            // With a blank company id no collection is created, so AuditLogsList stays null and
            // Export reports that data is still loading.
            if(!string.IsNullOrWhiteSpace(coyId))
            {
                this.AuditLogsList = new BillingInputAuditLogsCollectionViewModel(this.NavigationContext, coyId, custCmpId, custCoyId);
                // Subscribed before Refresh so that completion of this load reaches
                // RaiseCommandChanged.
                this.AuditLogsList.OnRefreshComplete += this.RaiseCommandChanged;
                this.AuditLogsList.Refresh();
            }

            this.RaiseCommandChanged();
        }

        /// <summary>
        /// Each command is checked for null because it is created only when the view first reads
        /// the property.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (this._clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (this._exportCommand != null)
            {
                this._exportCommand.RaiseCanExecuteChanged();
            }

            if (this._searchCommand != null)
            {
                this._searchCommand.RaiseCanExecuteChanged();
            }
        }

        private async void Export(VGridView gridView)
        {
            // Export waits until the collection has finished loading, so the workbook is built
            // from a complete grid.
            if(this.AuditLogsList != null && !this.AuditLogsList.IsBusy)
            {
                await this.ExportAsync(gridView);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
                return;
            }
        }


        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = "Generate Billing Inputs Audit Log Report";
            // The newline places the company id and name on a second header line, for example
            // "Generate Billing Inputs Audit Log Report" followed by "12 - ABC".
            var header = "Generate Billing Inputs Audit Log Report\n " + this.Parameter.AccountingCompanyId + " - " + this.Parameter.AccountingCompanyName;
            var formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so the document service reads the workbook from
            // its start.
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider, which gives a file name ending in
            // ".xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            this.AddIsBusy();
            string path;
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(),
                    new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                // The busy count is lowered even if ProcessDocumentDownload throws.
                this.RemoveIsBusy();
            }

            // A blank path leads to no message and no file being opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported Successfully.");
                // Opens the saved workbook through the shell, in whichever application is
                // associated with its extension.
                Process.Start(path);
            }
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // Notifications are suspended so that clearing all columns raises one filter change
            // instead of one per column.
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        public override void Cleanup()
        {
            // Unregistered first so that no "RefreshLogsTab" message reaches this tab while its
            // members are being torn down.
            Messenger.Default.Unregister<bool>(this, "RefreshLogsTab", this.RefreshLogs);

            if (this._auditLogsList != null)
            {
                this._auditLogsList.OnRefreshComplete -= this.RaiseCommandChanged;
                this._auditLogsList.Cleanup();
                this._auditLogsList = null;
            }

            if (this._companyLookup != null)
            {
                this._companyLookup.Cleanup();
                this._companyLookup = null;
            }

            this._searchCommand = null;

            this._clearFilterCommand = null;

            this._exportCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
