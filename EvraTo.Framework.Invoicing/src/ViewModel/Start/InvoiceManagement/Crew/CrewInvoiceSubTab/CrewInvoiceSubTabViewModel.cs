/*
 * Loads one crew invoice sub-tab of vessel cost approval for the invoice type given to the
 * constructor, and exports its grid. Refresh takes the selected vessel filter item and first
 * fetches the user's authorisation limits. When the item carries a company id, it also fetches the
 * vessel management details, and it waits for both. Only then does it build a
 * TreeDetailNonPOViewModel from these fetched values, which sit in fields shared by the fetch
 * helpers and Refresh. Export writes the supplied grid to an in-memory xlsx workbook, hands it to
 * the document service for download and starts the returned path.
 */
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Linq;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using System.IO;
using Diagnostics = System.Diagnostics;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew.CrewInvoiceSubTab
{
    /// <summary>
    /// Tab item parameterised by VesselFilterItem; CrewTabViewModel creates one instance per crew
    /// invoice type.
    /// </summary>
    public class CrewInvoiceSubTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        /// <summary>
        /// Child tree view model holding the invoices; rebuilt on each Refresh that shows the grid,
        /// and cleaned up and released in Cleanup.
        /// </summary>
        private TreeDetailNonPOViewModel _crewInvoiceCollection;
        private bool _isShowAllDepartment = false;
        private String _headerColumnName;
        private bool _isGridVisible;

        /// <summary>
        /// Authorisation limits of the current user, filled by GetAuthLevelOfUser and passed
        /// unchanged into the child's input parameters.
        /// </summary>
        private List<int> _userLimitList;
        /// <summary>
        /// Accounting company id read from the menu item's "CoyId" entry; reset to null on each
        /// visible refresh so an id from an earlier selection is not reused.
        /// </summary>
        private String _coyId;
        private String _vesselName;
        private InvoiceForApprovalRequest _request;
        /// <summary>
        /// Vessel management rows for _coyId; cleared and nulled at the start of every Refresh so
        /// only the current selection's rows are used.
        /// </summary>
        List<AccountVesselManagementDetail> _vesManagementDetails;

        /// <summary>
        /// Nullable so Cleanup can reset it; it picks the header text, the delete visibility and
        /// the invoice type sent to the child.
        /// </summary>
        public AwaitingApprovalInvoiceTypeEnum? CrewInvoiceTabType { get; set; }
        public TreeDetailNonPOViewModel CrewInvoiceCollection
        {
            get { return _crewInvoiceCollection; }
            set { Set(() => CrewInvoiceCollection, ref _crewInvoiceCollection, value); }
        }

        public bool IsShowAllDepartment
        {
            get { return this._isShowAllDepartment; }
            set
            {
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    if (CrewInvoiceCollection != null)
                    {
                        CrewInvoiceCollection.IsShowAllDepartment = value;
                        Refresh(Parameter);
                    }
                }
            }
        }
        public String HeaderColumnName
        {
            get { return _headerColumnName; }
            set { Set(() => HeaderColumnName, ref _headerColumnName, value); }
        }
        public bool IsGridVisible
        {
            get { return _isGridVisible; }
            set
            {
                Set(() => IsGridVisible, ref _isGridVisible, value);
            }
        }

        /// <summary>
        /// True when no vessel name was resolved, for example when no CoyId was supplied or the
        /// lookup returned no rows; re-raised at the end of each rebuild in Refresh.
        /// </summary>
        public bool ShowVesselName
        {
            get { return string.IsNullOrEmpty(_vesselName); }
        }

        /// <summary>
        /// Shown only on the payroll month-end tab and only when the "Invoicing" security key
        /// grants permission; both conditions must hold.
        /// </summary>
        public bool IsDeleteCrewPayrollInvoiceVisible
        {
            get
            {
                return CrewInvoiceTabType == AwaitingApprovalInvoiceTypeEnum.PayrollMonthEnd
                    && VMService.ModuleService.GetSecurityKey("Invoicing", "5F16082F-D195-4DE6-A1C7-15C6C3710C72").Permission;
            }
        }

        public CrewInvoiceSubTabViewModel(INavigationContext context, AwaitingApprovalInvoiceTypeEnum crewInvoiceType,
            string title, bool isSelected)
            : base(context, title)
        {
            this.CrewInvoiceTabType = crewInvoiceType;
        }

        /// <summary>
        /// Parameterless constructor for the designer, bound to a design navigation context with an
        /// empty title.
        /// </summary>
        public CrewInvoiceSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// async void so it can override the synchronous base Refresh; callers cannot await it, and
        /// the child is rebuilt only after the awaited fetches finish.
        /// </summary>
        public override async void Refresh(VesselFilterItem parameter)
        {
            // Dropping the old details first means a refresh with no CoyId leaves the field null
            // rather than holding the previous vessel's rows.
            if (_vesManagementDetails != null)
            {
                _vesManagementDetails.Clear();
                _vesManagementDetails = null;
            }

            // A null parameter leaves the current child and grid as they are.
            if (parameter != null)
            {
                if (CrewInvoiceCollection != null)
                {
                    // The old child is cleared and released before either branch runs, so the grid
                    // never shows the previous selection's data.
                    CrewInvoiceCollection.Clear();
                    CrewInvoiceCollection = null;
                }

                // The grid is hidden when the menu item type is AdminCommercialOperator,
                // AdminTechnicalOperator, ManagementOperator, Management or SoftwareModule. Any
                // other type, such as Component, loads invoices. Example: a Management item takes
                // this branch and calls base.Refresh(null).
                if (!(parameter.Entity.UserMenuItemType != UserMenuItemType.AdminCommercialOperator
                    && parameter.Entity.UserMenuItemType != UserMenuItemType.AdminTechnicalOperator
                    && parameter.Entity.UserMenuItemType != UserMenuItemType.ManagementOperator
                    && parameter.Entity.UserMenuItemType != UserMenuItemType.Management)
                    || parameter.Entity.UserMenuItemType == UserMenuItemType.SoftwareModule)
                {
                    IsGridVisible = false;
                    base.Refresh(null);
                }
                else
                {
                    if (parameter.Entity != null)
                    {
                        IsGridVisible = true;
                        _coyId = null;
                        // The fund request tab labels the name column "SUPPLIER NAME"; every other
                        // invoice type uses "BENEFICIARY NAME".
                        this.HeaderColumnName = CrewInvoiceTabType == AwaitingApprovalInvoiceTypeEnum.FundRequest ? "SUPPLIER NAME" : "BENEFICIARY NAME";

                        // Copy of the menu item with only these five properties; OtherIdentifiers
                        // is not copied, and the company id reaches the child separately through
                        // _coyId.
                        var menuItem = new UserMenuItem()
                        {
                            UserMenuItemType = parameter.Entity.UserMenuItemType,
                            Children = parameter.Entity.Children,
                            DisplayText = parameter.Entity.DisplayText,
                            HasChildren = parameter.Entity.HasChildren,
                            Identifier = parameter.Entity.Identifier,
                        };
                        // Only Component items can supply a company id; other types keep _coyId
                        // null, so the management lookup is skipped.
                        if (parameter.Entity != null && parameter.Entity.UserMenuItemType == UserMenuItemType.Component)
                        {
                            if (parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any() && parameter.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                            {
                                _coyId = (string)parameter.Entity.OtherIdentifiers["CoyId"];
                            }
                        }
                        // Cancel previous requests, and create new cancellation token for requests to service
                        ReleaseCurrentCancelationToken();
                        var cancellationToken = GetCurrentCancellationToken();

                        // CALL FOR USER AUTH LEVEL and Vessel Management as well
                        // DONT use ContinueWith as this STALLS the UI - WAIT for this to complete until proceeding
                        var tasksToRun = new List<Task>();
                        // first task is guaranteed to run and is not affected by way application need the vessel invoice data
                        tasksToRun.Add(GetAuthLevelOfUser(cancellationToken));

                        // The management lookup is added only when a company id exists, while the
                        // auth lookup always runs; both run at the same time.
                        if (!string.IsNullOrEmpty(_coyId))
                        {
                            tasksToRun.Add(GetVesManagementDetails(_coyId, cancellationToken));
                        }

                        // Both helpers swallow cancellation, so WhenAll completes normally even
                        // when a newer refresh cancels this one; the fields they would fill then
                        // keep their earlier values.
                        await Task.WhenAll(tasksToRun);

                        // The first management row supplies the vessel name; no rows gives an
                        // empty string, which makes ShowVesselName true.
                        _vesselName = _vesManagementDetails != null && _vesManagementDetails.Any()
                            ? _vesManagementDetails.First().WelnerenVesselName : string.Empty;

                        // CALL for TreeDetailNonPOViewModel
                        TreeDetailNonPOInputParameterViewModel inputRequest = new TreeDetailNonPOInputParameterViewModel();
                        inputRequest.CoyType = VesselEntityType.VesselAccount;
                        inputRequest.AccountingCompanyId = _coyId;
                        inputRequest.VesselEntityName = _vesselName;
                        inputRequest.IsForEntityAccountingCompany = false;
                        inputRequest.MenuItem = menuItem;
                        inputRequest.UserLimitList = _userLimitList;
                        inputRequest.AwaitingApprovalInvoiceType = CrewInvoiceTabType;
                        inputRequest.VesManagementDetailsList = _vesManagementDetails;

                        // The child is built only now because _userLimitList and
                        // _vesManagementDetails are handed to it through the input request.
                        this.CrewInvoiceCollection = new TreeDetailNonPOViewModel(NavigationContext, inputRequest);
                        this.CrewInvoiceCollection.IsShowAllDepartment = this.IsShowAllDepartment;
                        // The child's own Refresh loads the invoices and RaiseCommandChanged
                        // updates its commands; ShowVesselName is re-raised because _vesselName
                        // may have changed.
                        this.CrewInvoiceCollection.Refresh();
                        this.CrewInvoiceCollection.RaiseCommandChanged();
                        this.RaisePropertyChanged(() => ShowVesselName);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the user's limits in _userLimitList; the busy counter is raised and always
        /// lowered in finally, and a cancelled call leaves the previous list in place.
        /// </summary>
        private async Task GetAuthLevelOfUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _userLimitList = await VMService.DataService.AccountsServiceCoreAPI.GetAuthLevelOfUser(token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesManagementDetails(string coyId, CancellationToken token)
        {
            // A blank id is ignored without touching the busy state; a null result leaves
            // _vesManagementDetails null as Refresh set it.
            if (!String.IsNullOrWhiteSpace(coyId))
            {
                AddIsBusy();
                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselManagementByAccId(coyId, token);
                    if (result != null)
                    {
                        _vesManagementDetails = result.ToList();
                    }
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #region "Command"
        /// <summary>
        /// Created lazily and cached; Cleanup sets it to null, so a later access creates a new
        /// command.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }
        private async void Export(VGridView gridView)
        {
            // Ignored while no child exists or while any load is busy, so an export cannot run
            // against a grid that is being rebuilt.
            if (CrewInvoiceCollection != null && !IsBusy)
            {
                await ExportAsync(gridView);
            }
        }
        /// <summary>
        /// Builds a workbook from the grid's current content with an unfrozen header and exports it
        /// as xlsx into memory. The stream is then rewound to position 0 so the document service
        /// reads it from the start.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = $"Vessel cost approval crew invoices export";
            var header = $"Vessel Cost Approval - Crew Invoices";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, isFrozenColumnHeader: false);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            var documentResponse = new ShipSureDocumentDownloadResponse();
            documentResponse.ByteStream = stream;
            // The file name is the fixed text plus the provider's first supported extension.
            documentResponse.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();
            string result = null;
            // Any failure of the download is only written to debug output; result stays null, and
            // no message or file is shown.
            try
            {
                result = await VMService.DataService.DocumentService.ProcessDocumentDownload(documentResponse,
                                                                                             new ProgressIndicator(),
                                                                                         new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-blank result is taken as the downloaded file's path, which is reported and
            // then opened with Process.Start.
            if (!string.IsNullOrWhiteSpace(result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data Exported successfully.");
                Diagnostics.Process.Start(result);
            }
        }
        #endregion
        /// <summary>
        /// Cleans up and releases the child, clears the tab type and the export command, and lets
        /// the base clean up last.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewInvoiceCollection != null)
            {
                _crewInvoiceCollection.Cleanup();
                _crewInvoiceCollection = null;
            }
            if (CrewInvoiceTabType != null)
            {
                CrewInvoiceTabType = null;
            }
            _exportCommand = null;

            base.Cleanup();
        }
    }
}
