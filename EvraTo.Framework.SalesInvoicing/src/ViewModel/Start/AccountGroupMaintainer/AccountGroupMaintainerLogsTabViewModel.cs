/*
 * Shows audit log entries for the accounting company handed to this tab, optionally narrowed by a
 * company picked in a lookup, and lets the user clear grid filters or export the grid to a
 * spreadsheet. Refresh builds a fresh lookup and log collection. SearchLogs rebuilds the
 * collection with the picked company's ids. A messenger message on the refresh token with true
 * runs the same Refresh path. Each replaced collection is unhooked and cleaned up first, and its
 * refresh-complete event re-evaluates command availability.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AccountGroupMaintainerLogsTabViewModel : TabItemViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Constructors

        public AccountGroupMaintainerLogsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "LOGS", true, false)
        {
            // Messages with a bool payload on this token go to RefreshAuditLog, which ignores
            // false. The matching Unregister is in Cleanup.
            Messenger.Default.Register<bool>(this, "HOBInvoiceGroupRefreshToken", RefreshAuditLog);
        }

        /// <summary>
        /// Used with a design-time navigation context, and it does not subscribe to the refresh
        /// token.
        /// </summary>
        public AccountGroupMaintainerLogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
        }

        #endregion

        #region Properties Binding

        private EntityHOBInvoiceGroupLogsCollectionViewModel _auditLogsList;
        public EntityHOBInvoiceGroupLogsCollectionViewModel AuditLogsList { get => _auditLogsList; set => Set(() => AuditLogsList, ref _auditLogsList, value); }

        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup { get => _companyLookup; set => Set(() => CompanyLookup, ref _companyLookup, value); }

        #endregion

        #region Property Commands

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Created on first read. CanClearFilters enables it only when the view passes a
                // grid as the command parameter.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // Has no can-execute predicate, so it stays enabled. The loading check happens
                // inside Export, which shows an alert instead.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchLogs));
            }
        }

        #endregion

        #region Methods

        public override void Refresh(AccountingCompanyPreviewWrapperViewModel parameter)
        {
            // A null parameter or a blank company id keeps the current lookup and log list as they
            // are, and only the commands and base refresh run.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.AccountingCompanyId))
            {
                // A new lookup on each valid refresh also drops any company picked for searching,
                // so the first load has no customer narrowing.
                CompanyLookup = CreateCompanyLookup();
                GetAuditLogs(parameter.AccountingCompanyId, null, null);
            }

            RaiseCommandChanged();

            base.Refresh(parameter);
        }

        private CompanyLookupControlViewModel CreateCompanyLookup()
        {
            // Limits the lookup to contacts, customers and SelfIssueLN companies, fetching only
            // activated accounting companies.
            var companyLookupParams = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum>()
                {
                    CompanyTypeEnum.Contact,
                    CompanyTypeEnum.Customer,
                    CompanyTypeEnum.SelfIssueLN
                },
                FetchOnlyActivatedAccountingCompanies = true
            };

            return new CompanyLookupControlViewModel(NavigationContext, companyLookupParams, null, false);
        }

        private void SearchLogs()
        {
            // Both ids stay null unless the lookup has a selected entity. Each is taken on its
            // own, so a selection with CompanyId "C1" and a blank AccountingCompanyId calls
            // GetAuditLogs(tab company, "C1", null).
            var custCmpId = default(string);

            var custCoyId = default(string);

            if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    custCmpId = CompanyLookup.SelectedItem.Entity.CompanyId;
                }

                if (!string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                {
                    custCoyId = CompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                }
            }

            // The logs always belong to the tab's own accounting company. The lookup values only
            // narrow them, and Parameter must already be set by Refresh.
            GetAuditLogs(Parameter.AccountingCompanyId, custCmpId, custCoyId);
        }

        private void GetAuditLogs(string coyId, string custCmpId, string custCoyId)
        {
            if (AuditLogsList != null)
            {
                // Unhooked before Cleanup so the discarded collection cannot trigger command
                // updates for this tab once it is replaced.
                AuditLogsList.OnRefreshComplete -= RaiseCommandChanged;
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }

            // A blank company id leaves AuditLogsList null, and Export then shows the
            // wait-for-data alert.
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AuditLogsList = new EntityHOBInvoiceGroupLogsCollectionViewModel(NavigationContext, coyId, custCmpId, custCoyId);

                // Subscribed before Refresh so the completion notice from this load reaches
                // RaiseCommandChanged.
                AuditLogsList.OnRefreshComplete += RaiseCommandChanged;
                AuditLogsList.Refresh();
            }

            RaiseCommandChanged();
        }

        private void RefreshAuditLog(bool isRefresh)
        {
            if (isRefresh)
            {
                // Re-runs Refresh with the current parameter, which rebuilds both the lookup and
                // the log list.
                Refresh(Parameter);
            }
        }

        #region Clear Filter
        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications batches the per-column clears, so listeners hear one
                // change on resume instead of one per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        #endregion

        #region Export
        private async void Export(VGridView gridView)
        {
            // Export goes ahead only when a log list exists and is not still loading. Otherwise
            // the user is told to wait.
            if (AuditLogsList != null && !AuditLogsList.IsBusy)
            {
                await ExportAsync(gridView);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.ActionDenied, "Please wait for all data to be loaded for Export.");
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // Create default Excel
            string fileName = "HOB Invoice Group Audit Log Report";

            // The sheet header has two lines: the report title, then the tab company's id and
            // name.
            string header = $"HOB Invoice Group Audit Log Report\n {Parameter.AccountingCompanyId} - {Parameter.AccountingCompanyName}";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            System.IO.Stream stream = new System.IO.MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header);

            formatProvider.Export(workbook, stream);

            // Rewound so the download reads the workbook bytes from the start rather than from the
            // end left by Export.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // The identifier becomes the download file name: the report name plus the xlsx
            // provider's first supported extension, for example ".xlsx".
            ShipSureDocumentDownloadResponse shipSureDocumentDownloadResponse = new ShipSureDocumentDownloadResponse()
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };

            // The busy state covers only the download, not building the workbook.
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(shipSureDocumentDownloadResponse, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.ActionDenied, ex.Message);
                // On failure the error text is shown and nothing is opened.
                return;
            }
            finally
            {
                // RemoveIsBusy is in a finally block, so the busy state clears even if the
                // download throws.
                RemoveIsBusy();
            }

            // A blank path gives neither the success alert nor an opened file.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported Successfully.");

                // Opens the saved file with the shell's default handler for its extension.
                System.Diagnostics.Process.Start(path);
            }
        }
        #endregion

        /// <summary>
        /// Each command is null-checked because it exists only after its getter has been read, and
        /// Cleanup nulls them.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "HOBInvoiceGroupRefreshToken", RefreshAuditLog);
            // Backing fields are cleared directly, so no property-change notifications fire during
            // teardown.
            if (_auditLogsList != null)
            {
                _auditLogsList.OnRefreshComplete -= RaiseCommandChanged;
                _auditLogsList.Cleanup();
                _auditLogsList = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            // If a command property is read after Cleanup, its getter creates a new command.
            _clearFilterCommand = null;
            _exportCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
