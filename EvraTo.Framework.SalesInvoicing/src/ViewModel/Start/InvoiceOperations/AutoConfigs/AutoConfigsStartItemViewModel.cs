/*
 * Drives a list screen of auto-config master invoice records, keyed by HMI_ID, for one accounting
 * company. Refresh receives an AccountingCompanyPreviewWrapperViewModel, rebuilds the
 * AutoConfigsDetailsCollectionViewModel for that company and looks up the supplier company id.
 * That collection holds the rows and selection that every command reads. Edit, view and copy pass
 * the selected HMI ID and company data to the template screen in a navigation dictionary, while
 * delete and period-description actions confirm first, call the finance API and then reload the
 * list. The collection calls RaiseCommandChanges back so menu commands re-check whether they are
 * enabled, and Cleanup tears the collection, commands and menu down.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs
{
    public class AutoConfigsStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Accounting company id taken from the refresh parameter; it filters the list in
        /// SetParameter and is appended to the export file name.
        /// </summary>
        private string _srcCoyId;

        /// <summary>
        /// Combined id-and-name label of the company, used only in the export sheet header.
        /// </summary>
        private string _coyIdShortName;

        /// <summary>
        /// Row source and selection for every command; it is replaced on each company refresh and
        /// released in Cleanup.
        /// </summary>
        private AutoConfigsDetailsCollectionViewModel _autoConfigsDetails;

        /// <summary>
        /// Filled asynchronously from the company lookup in Refresh, so it stays null until that
        /// lookup returns a company, and null is then passed on in the navigation dictionaries.
        /// </summary>
        private string _supplierCompanyId;

        private bool _isShowActive;

        /// <summary>
        /// The setter raises property change, so the view rebinds when Refresh swaps in a new
        /// collection.
        /// </summary>
        public AutoConfigsDetailsCollectionViewModel AutoConfigsDetails
        {
            get
            {
                return _autoConfigsDetails;
            }
            set
            {
                Set(() => AutoConfigsDetails, ref _autoConfigsDetails, value);
            }
        }

        public string SupplierCompanyId
        {
            get
            {
                return _supplierCompanyId;
            }
            set
            {
                Set(() => SupplierCompanyId, ref _supplierCompanyId, value);
            }
        }

        /// <summary>
        /// Set returns true only when the value actually changes, so the list reloads once per real
        /// toggle and not when the same value is assigned again.
        /// </summary>
        public bool IsShowActive
        {
            get
            {
                return _isShowActive;
            }
            set
            {
                if (Set(() => IsShowActive, ref _isShowActive, value))
                {
                    RefreshList();
                }
            }
        }

        /// <summary>
        /// Built once in the constructor; the two period-description entries are present only if
        /// the security key granted permission at that moment.
        /// </summary>
        private List<MenuItem> _configContextMenu;

        public List<MenuItem> ConfigContextMenu
        {
            get
            {
                return _configContextMenu;
            }
            set
            {
                Set(() => ConfigContextMenu, ref _configContextMenu, value);
            }
        }

        /// <summary>
        /// Design-time constructor; it uses a design navigation context and does not create the
        /// details collection or the context menu.
        /// </summary>
        public AutoConfigsStartItemViewModel() : base(NavigationContext.DesignContext())
        {
            Initialise();
        }

        public AutoConfigsStartItemViewModel(INavigationContext context) : base(context)
        {
            // RaiseCommandChanges is handed to the collection as a callback so it can make the
            // commands re-query whether they can run.
            AutoConfigsDetails = new AutoConfigsDetailsCollectionViewModel(context, RaiseCommandChanges);
            // Listens for messages sent with this exact token string; the payload is ignored and
            // only triggers a reload with the current parameters.
            Messenger.Default.Register<SalesInvoiceWrapperViewModel>(this, "Refresh invoice list without changing search parameter", RefreshAfterSaveInvoice);
            // Building the menu reads the command properties, which creates the lazy command
            // instances, so RaiseCommandChanges finds them non-null from then on.
            InitialiseContextMenu();
        }
        // Command - Clear Filters

        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Created lazily and kept; Cleanup nulls the field so a later access builds a new
                // instance.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        // Command - Delete Invoice

        private RelayCommand _deleteInvoiceCommand;

        public RelayCommand DeleteInvoiceCommand
        {
            get
            {
                return _deleteInvoiceCommand ?? (_deleteInvoiceCommand = new RelayCommand(DeleteInvoice, CanDeleteInvoice));
            }
        }

        // Command - Edit Invoice

        private RelayCommand _editInvoiceCommand;

        public RelayCommand EditInvoiceCommand
        {
            get
            {
                return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditselectedInvoice, CanEditselectedInvoice));
            }
        }

        // Command - Copy Invoice

        private RelayCommand _copyInvoiceCommand;

        public RelayCommand CopyInvoiceCommand
        {
            get
            {
                return _copyInvoiceCommand ?? (_copyInvoiceCommand = new RelayCommand(CopySelectedInvoice, CanCopyselectedInvoice));
            }
        }

        // Command - Export

        private RelayCommand<VGridView> _exportCommand;

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // Export has no CanExecute delegate, so this command is always enabled.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        // Command - View Invoice

        private RelayCommand _viewInvoiceCommand;

        public RelayCommand ViewInvoiceCommand
        {
            get
            {
                return _viewInvoiceCommand ?? (_viewInvoiceCommand = new RelayCommand(ViewSelectedInvoice, CanViewSelectedInvoice));
            }
        }
        //Command - Add period description

        private RelayCommand _addPeriodDescriptionCommand;

        public RelayCommand AddPeriodDescriptionCommand
        {
            get
            {
                return _addPeriodDescriptionCommand ?? (_addPeriodDescriptionCommand = new RelayCommand(OnAddPeriodDesc, CanAddPeriodDesc));
            }
        }

        //COMMAND REFRESH DATA

        private RelayCommand _refreshCommand;

        public RelayCommand RefreshCommand
        {
            get
            {
                // Reloads with the stored company id and active flag without rebuilding the
                // collection.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshList));
            }
        }

        /// <summary>
        /// Async void: the awaited company lookup means base.Refresh runs only after that lookup
        /// completes whenever the parameter is a company wrapper with an entity. A parameter of any
        /// other type, or null, goes straight to base.Refresh.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is AccountingCompanyPreviewWrapperViewModel)
                {
                    // If this changes the flag, the setter already reloads the current collection
                    // with the previous company id before the collection is replaced below; when
                    // the entity is null, the flag is still forced to true.
                    IsShowActive = true;
                    if (((AccountingCompanyPreviewWrapperViewModel)parameter).Entity != null)
                    {
                        _srcCoyId = ((AccountingCompanyPreviewWrapperViewModel)parameter).Entity.AccountingCompanyId;
                        _coyIdShortName = ((AccountingCompanyPreviewWrapperViewModel)parameter).AccountingCompanyIdAndName;

                        // Reset instance
                        if (AutoConfigsDetails != null)
                        {
                            // The old collection is cleaned up before replacement so it stops
                            // serving the previous company's rows.
                            AutoConfigsDetails.Cleanup();
                            AutoConfigsDetails = null;
                        }

                        // This uses the NavigationContext property rather than the constructor
                        // argument, and it re-wires the same command callback.
                        AutoConfigsDetails = new AutoConfigsDetailsCollectionViewModel(NavigationContext, RaiseCommandChanges);
                        // The parameters must be set before Refresh, since Refresh loads using
                        // whatever company id and flag the collection holds.
                        AutoConfigsDetails.SetParameter(_srcCoyId, IsShowActive);
                        AutoConfigsDetails.Refresh();

                        // Get Accounting Company
                        var token = GetCurrentCancellationToken();
                        // Returns null when cancelled, and then SupplierCompanyId keeps its
                        // previous value.
                        AccCompanyDetail getAccountigCompany = await GetAccountingCompanyById(_srcCoyId, token);

                        if (getAccountigCompany != null && getAccountigCompany.Company != null)
                        {
                            SupplierCompanyId = getAccountigCompany.Company.CmpId;
                        }
                    }
                }
            }
            base.Refresh(parameter);
        }

        private void InitialiseContextMenu()
        {
            ConfigContextMenu = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Edit",
                    Command = EditInvoiceCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                },
                new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteInvoiceCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                },
                new MenuItem
                {
                    Label = "Copy",
                    Command = CopyInvoiceCommand,
                    Icon = new ResourceIcon("CopyGeometry"),
                },
                new MenuItem
                {
                    Label = "View",
                    Command = ViewInvoiceCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                },
            };

            // The permission is read once here; the matching CanExecute methods check the same key
            // again on every evaluation.
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2155AD88-420B-40EB-9868-A4E12B7426FA").Permission)
            {
                ConfigContextMenu.Add(new MenuItem
                {
                    Label = "Add Period Desc.",
                    Command = AddPeriodDescriptionCommand,
                    Icon = new ResourceIcon("PlusGeometry"),
                });
                ConfigContextMenu.Add(new MenuItem
                {
                    Label = "Delete Period Desc.",
                    Command = DeletePeriodDescriptionCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                });
            }
        }

        /// <summary>
        /// Requires AutoConfigsDetails to be non-null; it reuses the existing instance instead of
        /// rebuilding it as Refresh does.
        /// </summary>
        private void RefreshList()
        {
            AutoConfigsDetails.SetParameter(_srcCoyId, IsShowActive);
            AutoConfigsDetails.Refresh();
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so clearing each column's filter raises a single
                // change when resumed, not one per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Both branches evaluate to true, for null and non-null grids alike, so this command is
        /// always enabled.
        /// </summary>
        private bool CanClearFilters(VGridView arg)
        {
            if (arg == null)
            {
                return arg == null;
            }
            return arg != null;
        }

        /// <summary>
        /// Enabled only for exactly one selected row; for example, two selected rows disable edit
        /// even though SelectedItem is still set.
        /// </summary>
        private bool CanEditselectedInvoice()
        {
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItem != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Enabled when at least one row is selected and none of them is inactive; for example,
        /// three selected rows with one HMI_Active false disables delete.
        /// </summary>
        private bool CanDeleteInvoice()
        {
            var hasInActive = false;
            if (AutoConfigsDetails != null && AutoConfigsDetails.SelectedItems != null && AutoConfigsDetails.SelectedItems.Count != 0)
            {
                hasInActive = AutoConfigsDetails.SelectedItems.Where(x => x.HMI_Active == false).Any();
            }
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count != 0
                && !hasInActive;
        }

        private void DeleteInvoice()
        {

            // The Closed callback runs only on an explicit Yes; false and null (dialog dismissed)
            // do nothing.
            var parms = new DialogParameters()
            {
                Content = "Are you sure you want to delete selected Auto Config (HOB/R&R)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = delegate (Boolean? returnValue)
                {
                    if (Object.Equals(returnValue, true))
                    {
                        DeleteSelectedInvoices();
                    }
                }
            };

            // The confirmation is shown only when something is selected; otherwise the command
            // does nothing.
            if (AutoConfigsDetails != null && AutoConfigsDetails.SelectedItemCount > 0)
            {
                VMService.DialogService.Confirm(parms);
            }
        }

        /// <summary>
        /// Async void invoked from the dialog callback. A fresh cancellation token replaces the
        /// current one before the API call, and the busy indicator is released in finally whatever
        /// the outcome.
        /// </summary>
        private async void DeleteSelectedInvoices()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // The selected IDs are copied into a list before the await, so later selection
                // changes do not alter the request.
                var HmiIds = AutoConfigsDetails.SelectedItems.Select(x => x.HMI_ID).ToList();

                bool InvoiceDeleted = await VMService.DataService.SSFinanceAPI.DeleteMasterInvAuto(HmiIds, cancelToken);

                if (InvoiceDeleted)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice(s) deleted successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice(s) not deleted.");
                }

                // The list reloads after both success and failure, but not after cancellation,
                // which skips straight to finally.
                AutoConfigsDetails.Refresh();
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requires Parameter to be an AccountingCompanyPreviewWrapperViewModel, which Refresh
        /// supplies; the can-execute check guarantees a single selected row.
        /// </summary>
        private void EditselectedInvoice()
        {
            var hmiId = AutoConfigsDetails.SelectedItem.HMI_ID;
            bool isCopy = false;
            var parameter = (AccountingCompanyPreviewWrapperViewModel)Parameter;

            // The template screen opens in edit mode: IsInEditMode true, IsInViewMode false,
            // IsCopy false.
            var dataToPass = new Dictionary<string, object>
            {
                {"AccountingCompanyId", parameter.AccountingCompanyId },
                {"ChartHeaderId", parameter.ChartHeaderId },
                {"AccountingCompanyName", parameter.AccountingCompanyName },
                {"SupplierCompanyId", SupplierCompanyId },
                {"BaseCurrency",  parameter.BaseCurrency},
                {"HMIId", hmiId },
                {"IsCopy", isCopy },
                {"IsInViewMode", false },
                {"IsInEditMode", true },
            };

            VMService.ModuleNavigationService.SalesInvoicing.NavigateToCreateMasterInvoiceAutoTemplate(NavigationContext, dataToPass);
        }

        private bool CanViewSelectedInvoice()
        {
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItem != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count == 1;
        }

        private void ViewSelectedInvoice()
        {
            var hmiId = AutoConfigsDetails.SelectedItem.HMI_ID;
            bool isCopy = false;
            var parameter = (AccountingCompanyPreviewWrapperViewModel)Parameter;

            // The same keys as edit, but with the mode flags reversed, so the template screen
            // opens read-only.
            var dataToPass = new Dictionary<string, object>
            {
                {"AccountingCompanyId", parameter.AccountingCompanyId },
                {"ChartHeaderId", parameter.ChartHeaderId },
                {"AccountingCompanyName", parameter.AccountingCompanyName },
                {"SupplierCompanyId", SupplierCompanyId },
                {"BaseCurrency",  parameter.BaseCurrency},
                {"HMIId", hmiId},
                {"IsCopy", isCopy },
                {"IsInViewMode", true },
                {"IsInEditMode", false },
            };

            VMService.ModuleNavigationService.SalesInvoicing.NavigateToCreateMasterInvoiceAutoTemplate(NavigationContext, dataToPass);
        }

        private bool CanCopyselectedInvoice()
        {
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItem != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count == 1;
        }

        private void CopySelectedInvoice()
        {
            var hmiId = AutoConfigsDetails.SelectedItem.HMI_ID;
            bool isCopy = true;
            var parameter = (AccountingCompanyPreviewWrapperViewModel)Parameter;

            // Copy sends IsCopy true and leaves out both mode keys, so the template screen falls
            // back to whatever it does when they are absent.
            var dataToPass = new Dictionary<string, object>
            {
                {"AccountingCompanyId", parameter.AccountingCompanyId},
                {"ChartHeaderId", parameter.ChartHeaderId},
                {"AccountingCompanyName", parameter.AccountingCompanyName},
                {"SupplierCompanyId", SupplierCompanyId},
                {"BaseCurrency", parameter.BaseCurrency},
                {"HMIId", hmiId},
                {"IsCopy", isCopy },
            };

            VMService.ModuleNavigationService.SalesInvoicing.NavigateToCreateMasterInvoiceAutoTemplate(NavigationContext, dataToPass);
        }

        /// <summary>
        /// Each command field is null until its property is first read, so each is checked before
        /// it is raised; ClearFilter, Export and Refresh are left out because they do not depend on
        /// the selection.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editInvoiceCommand != null)
            {
                _editInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_copyInvoiceCommand != null)
            {
                _copyInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_viewInvoiceCommand != null)
            {
                _viewInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_deleteInvoiceCommand != null)
            {
                _deleteInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_addPeriodDescriptionCommand != null)
            {
                _addPeriodDescriptionCommand.RaiseCanExecuteChanged();
            }
            if(_deletePeriodDescriptionCommand != null)
            {
                _deletePeriodDescriptionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A cancellation is swallowed and turned into null; any other exception reaches the
        /// awaiting Refresh.
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyById(string coyId, CancellationToken token)
        {
            try
            {
                AccCompanyDetail Response = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
                return Response;
            }
            catch (OperationCanceledException) { }

            return null;
        }

        // Refresh listing after save invoice in View Model
        private void RefreshAfterSaveInvoice(SalesInvoiceWrapperViewModel savedInvoice)
        {
            if (AutoConfigsDetails != null)
            {
                AutoConfigsDetails.Refresh();
            }
        }

        //ADD PERIOD DESCRIPTION
        private bool CanAddPeriodDesc()
        {
            var hasInActive = false;
            if (AutoConfigsDetails != null && AutoConfigsDetails.SelectedItems != null && AutoConfigsDetails.SelectedItems.Count != 0)
            {
                hasInActive = AutoConfigsDetails.SelectedItems.Where(x => x.HMI_Active == false).Any();
            }
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count != 0
                && !hasInActive &&
                VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2155AD88-420B-40EB-9868-A4E12B7426FA").Permission;
        }

        private void OnAddPeriodDesc()
        {
            // The list refresh is passed to the dialog as a delegate so it can reload this screen
            // after saving.
            Action refreshListAction = RefreshList;
            var dataToPass = new Dictionary<string, object>
            {
                {"RefreshList", refreshListAction},
                {"SelectedHmiId", AutoConfigsDetails.SelectedItems.Select(x=>x.HMI_ID).ToList() }
            };

            //Navigate to Add Period Desc dialog
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToAddPeriodDescAutoConfigsDialogView(NavigationContext, dataToPass);
        }

        //DELETE PERIOD DESCRIPTION

        private async Task DeletePeriodDescAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            bool response = false;
            try
            {
                if (AutoConfigsDetails != null && AutoConfigsDetails.SelectedItems != null && AutoConfigsDetails.SelectedItems.Any())
                {
                    var hmiIdsToDelete = AutoConfigsDetails.SelectedItems.Select(x => x.HMI_ID).ToList();

                    var request = new AutoMasterInvPeriodDescRequest
                    {
                        HmiIds = hmiIdsToDelete,
                        IsDeleted = true,
                        PeriodDesc = null
                    };

                    response = await VMService.DataService.SSFinanceAPI.SaveAutoMasterInvPeriodDesc(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Busy is removed before the alerts below, so the indicator clears before the
                // message appears.
                this.RemoveIsBusy();
            }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Period Description deleted successfully.");
                // The list reloads only on success, unlike invoice deletion, which reloads after
                // either result.
                RefreshList();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete Period Description.");
            }
        }

        private RelayCommand _deletePeriodDescriptionCommand;

        public RelayCommand DeletePeriodDescriptionCommand
        {
            get
            {
                return _deletePeriodDescriptionCommand ?? (_deletePeriodDescriptionCommand = new RelayCommand(OnDeletePeriodDesc, CanDeletePeriodDesc));
            }
        }

        /// <summary>
        /// Identical rule to CanAddPeriodDesc: a non-empty selection, no inactive rows, and the
        /// permission granted.
        /// </summary>
        private bool CanDeletePeriodDesc()
        {
            var hasInActive = false;
            if (AutoConfigsDetails != null && AutoConfigsDetails.SelectedItems != null && AutoConfigsDetails.SelectedItems.Count != 0)
            {
                hasInActive = AutoConfigsDetails.SelectedItems.Where(x => x.HMI_Active == false).Any();
            }
            return AutoConfigsDetails != null
                && AutoConfigsDetails.SelectedItems != null
                && AutoConfigsDetails.SelectedItems.Count != 0
                && !hasInActive &&
                VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2155AD88-420B-40EB-9868-A4E12B7426FA").Permission;
        }

        private void OnDeletePeriodDesc()
        {
            var parms = new DialogParameters()
            {
                Content = "Are you sure you want to delete the period description for the selected item(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = delegate (bool? value)
                {
                    if (Object.Equals(value, true))
                    {
                        // The task is not awaited, so the dialog callback returns at once while
                        // the deletion continues.
                        var task = DeletePeriodDescAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(parms);
        }

        //EXPORT DATA

        private async void Export(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }
        private async Task ExportAsync(VGridView dataGrid)
        {
            // For example, a company id "ABC" gives "Auto Config Sales Invoices - ABC", to which
            // the provider's first extension is appended below.
            string fileName = string.Format("Auto Config Sales Invoices - {0}", _srcCoyId);
            string header = string.Format("AUTO CONFIG SALES INVOICES - {0}", _coyIdShortName);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // The workbook is built from the grid as shown, so active filters and columns shape
            // what is exported.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);

            formatProvider.Export(workbook, stream);

            // The stream is rewound after writing so the download service reads the file from its
            // first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path;
            // Only the download is wrapped in busy; building the workbook above runs without the
            // indicator.
            this.AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The file is opened with the system's default handler only when the download returned
            // a non-blank path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.DataExportedSuccessfully);
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Fields are cleared directly instead of through the properties, so no change
        /// notifications fire; nulling the lazy command fields makes their getters build new
        /// commands if they are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_autoConfigsDetails != null)
            {
                _autoConfigsDetails.Cleanup();
                _autoConfigsDetails = null;
            }
            _clearFilterCommand = null;
            _deleteInvoiceCommand = null;
            _editInvoiceCommand = null;
            _copyInvoiceCommand = null;
            _supplierCompanyId = null;
            _exportCommand = null;
            _viewInvoiceCommand = null;
            _refreshCommand = null;
            _addPeriodDescriptionCommand = null;
            _deletePeriodDescriptionCommand = null;

            // The menu list is emptied before being dropped, so any view still holding the same
            // list also sees it emptied.
            if (ConfigContextMenu != null)
            {
                ConfigContextMenu.Clear();
                ConfigContextMenu = null;
            }
            base.Cleanup();
        }
    }
}
