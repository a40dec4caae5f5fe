/*
 * Drives a screen that lists projects per accounting company, optionally narrowed to one status,
 * and exports the grid to an Excel file. Refresh fills the status choices from the
 * EntityProjectStatus enum, creates the result collection and the company lookup, and registers a
 * rule that requires a company id. Choosing a company sets CoyId. Search validates, passes CoyId
 * and the status to the collection and reloads it, and the collection's completion callback then
 * re-checks the export and clear-filter commands. Export writes the grid's bound columns into an
 * xlsx stream, passes it to the document service and opens the returned file.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectForEntity
{
    public class EntViewProjectForEntityViewModel : BaseNavigationViewModel
    {
        #region Private Member Variables
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        /// <summary>
        /// Set only by AccountingCompany_SelectionChanged; it is null when the selection is cleared
        /// or has a blank id, which makes Validate fail.
        /// </summary>
        private string _coyId;
        private List<Lookup> _status;
        private Lookup _selectedStatus;
        private EntProjectPerEntityCollectionViewModel _projectPerEntityDetail;
        private RelayCommand _searchCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _exportExcelCommand;
        #endregion

        #region Public Properties
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }

        public List<Lookup> Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        public Lookup SelectedStatus
        {
            get { return _selectedStatus; }
            set { Set(() => SelectedStatus, ref _selectedStatus, value); }
        }

        public EntProjectPerEntityCollectionViewModel ProjectPerEntityDetail
        {
            get
            {
                return _projectPerEntityDetail;
            }
            set
            {
                Set(() => ProjectPerEntityDetail, ref _projectPerEntityDetail, value);
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Enabled by CanClearFilters, which checks the collection's contents rather than
                // the grid passed in.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        public RelayCommand<VGridView> ExportExcelCommand
        {
            get
            {
                return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExportToExcel));
            }
        }
        #endregion

        #region Constructors
        public EntViewProjectForEntityViewModel() : base("Project Per Entity", "Project Per Entity", new ResourceIcon("ActivateReportGeometry")) { }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            Status = new List<Lookup>();

            // Each enum member becomes one Lookup, with its key value as Identifier and its
            // description as the shown text, in the order Enum.GetValues returns them.
            foreach (var item in Enum.GetValues(typeof(EntityProjectStatus)).OfType<EntityProjectStatus>())
            {
                Lookup lastNavigationpage = new Lookup();
                lastNavigationpage.Identifier = item.GetKeyValue();
                lastNavigationpage.Description = item.GetDescription();
                Status.Add(lastNavigationpage);
            }

            ProjectPerEntityDetail = new EntProjectPerEntityCollectionViewModel(this.NavigationContext);
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            // Delegate.Combine appends RaiseCommandChanges to any handler already assigned instead
            // of replacing it, so after each reload the export and clear-filter commands re-check
            // whether there are rows.
            this.ProjectPerEntityDetail.OnRefreshComplete = (Action)Delegate.Combine(this.ProjectPerEntityDetail.OnRefreshComplete, new Action(this.RaiseCommandChanges));

            // The CoyId rule is registered here, so Search can only succeed after Refresh has run.
            CreateValidationRules();
            base.Refresh(parameter);
        }
        #endregion

        #region RaiseCommandChanged
        public override void RaiseCommandChanges()
        {
            // The null checks avoid creating a command just to raise its change event.
            if (_clearFilterCommand != null) _clearFilterCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null) _searchCommand.RaiseCanExecuteChanged();
            if (_exportExcelCommand != null) _exportExcelCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Export Button
        private bool CanExportToExcel(VGridView gridView)
        {
            // Enabled only when the grid holds at least one item; a search that returns zero rows
            // leaves export disabled.
            return gridView != null && gridView.Items != null && gridView.Items.Count > 0;
        }

        /// <summary>
        /// RelayCommand takes a void action, so this async void wrapper awaits the real export.
        /// </summary>
        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            string header = string.Format("Project Per Entity");
            // The file name carries the current date in the local short date format, e.g. "Project
            // Per Entity 01-02-2024", and the extension from the provider is appended below.
            string fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            // Only bound columns are passed to the workbook builder, so columns of any other kind
            // do not appear in the file.
            var columns = dataGrid.Columns.OfType<Telerik.Windows.Controls.GridViewBoundColumnBase>().Select(c => c).ToList();

            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing, so the document service reads the workbook from
            // its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            var response = new Contracts.Custom.Document.ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The name gets the provider's first supported extension, e.g. "Project Per Entity
            // 01-02-2024" plus ".xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First<string>();

            // The busy indicator covers only the download call, not building the workbook.
            AddIsBusy();

            string path = null;
            try
            {
                // Any exception is swallowed and path stays null, so no message is shown and no
                // file is opened.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception) { }

            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                // Opens the saved file with whatever program the system associates with its
                // extension.
                System.Diagnostics.Process.Start(path);
            }

        }
        #endregion

        #region Events
        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A whitespace id is treated the same as no selection.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                CoyId = selectedItem.AccountingCompanyId;
            }
            else
            {
                CoyId = null;
            }
        }
        #endregion

        #region CreateValidationRules
        private void CreateValidationRules()
        {
            // Returning an empty string marks the value valid; a blank or whitespace CoyId yields
            // the message instead.
            this.AddPropertyValidation(() => this.CoyId, () => string.IsNullOrWhiteSpace(CoyId) ? "Coy id is mandatory." : string.Empty);
        }
        #endregion

        #region Search Button
        private void Search()
        {
            // Validate fails while CoyId is blank, so nothing reloads until a company has been
            // chosen.
            if (this.Validate())
            {
                // The collection is null only after Cleanup; it is rebuilt with the same
                // completion wiring that Refresh uses.
                if (this.ProjectPerEntityDetail == null)
                {
                    this.ProjectPerEntityDetail = new EntProjectPerEntityCollectionViewModel(this.NavigationContext);
                    this.ProjectPerEntityDetail.OnRefreshComplete = (Action)Delegate.Combine(this.ProjectPerEntityDetail.OnRefreshComplete, new Action(this.RaiseCommandChanges));
                }

                ProjectPerEntityDetail.CoyId = CoyId;
                // For example, a status with Identifier "A" sends the one-element list {"A"}; no
                // selection or a blank identifier sends null.
                if (SelectedStatus != null && !string.IsNullOrWhiteSpace(SelectedStatus.Identifier))
                {
                    ProjectPerEntityDetail.Status = new List<string> { SelectedStatus.Identifier };
                }
                else
                {
                    ProjectPerEntityDetail.Status = null;
                }
                ProjectPerEntityDetail.Refresh();
            }
        }
        #endregion

        #region ClearFilters
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so the grid applies the filter changes once on
                // resume rather than once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            // Checks the collection, so the command is enabled once a search has loaded rows,
            // whatever grid is passed in.
            return (ProjectPerEntityDetail != null && ProjectPerEntityDetail.Any());
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Child view models are cleaned up and released before the lists and cached commands
            // are dropped and the base cleanup runs.
            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }

            if (_projectPerEntityDetail != null)
            {
                _projectPerEntityDetail.Cleanup();
                _projectPerEntityDetail = null;
            }

            if (_selectedStatus != null)
            {
                _selectedStatus = null;
            }

            if (_status != null)
            {
                _status.Clear();
                _status = null;
            }

            _clearFilterCommand = null;
            _searchCommand = null;
            _exportExcelCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
