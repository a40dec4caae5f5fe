/*
 * Drives the detail pane for entity invoice management. It builds three tabs (comparator,
 * unmatched and non-PO invoices) and several action menus whose entries depend on security-key
 * permissions. Refresh takes the selected entity or company item and reads its OtherIdentifiers to
 * set the accounting company, the show-all-departments flag and which tab is selected, then
 * refreshes the base detail. A messenger registration in the runtime constructor re-refreshes the
 * comparator and unmatched tabs when an "Invoice Comparator" message arrives. The import menu can
 * also write a three-sheet Excel template to disk and open it.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;

    using DataServices.Shared.Contracts.Accounts;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Accounts;
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Helpers;

    using Framework.Common.Module.Patterns;
    using Framework.Common.Module.Patterns.ListDetailView;
    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.Module.ViewModel.Crew;
    using Framework.Common.Module.ViewModel.Data;
    using Framework.Common.Module.ViewModel.EntityFilters;
    using Framework.Common.ModuleNavigation.Invoicing;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;
    using Framework.Common.ViewModel.Data;
    using Framework.Common.ViewModel.Menu;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using CommonServiceLocator;

    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.Utilities;

    public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// Taken from the "EntityAccountingCompanyPreview" entry of OtherIdentifiers in Refresh; it
        /// supplies the show-all-departments flag, the accounting company id and the EicId handed
        /// to the comparator tab.
        /// </summary>
        private EntityAccountingCompanyPreviewViewModel _entityAccountingCompanyPreviewViewModel;
        /// <summary>
        /// Set from the preview view model in Refresh and reset to null when the selected item has
        /// no OtherIdentifiers; a blank value makes SelectedAccountingCompanyChanged select the
        /// child item matching the current menu.
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// The three tab fields stay null until InitialiseItems runs at runtime, and design mode
        /// never fills them. Refresh sets IsSelected on them without a null check when an invoice
        /// type or comparator flag is passed, so it relies on InitialiseItems having run.
        /// </summary>
        private EntityNonPOInvoiceTabViewModel _nonPOTabViewModel;
        private EntityComparatorTabViewModel _comparatorTabViewModel;
        private EntityUnmatchedInvTabViewModel _unmatchedTabViewModel;

        private string _headerTitle;
        private EntityCompanyFilterItem _selectedEntityCompany;
        private EntityCompanyFilterItem _myResponsibilityMenuItem;
        private UserMenuItem _selectedMenu;
        private SpecialisedObservableCollection<MenuItem> _actions;
        private SpecialisedObservableCollection<MenuItem> _viewactions;
        private bool _showAuthorisationPendingInvoiceOnly;
        /// <summary>
        /// Starts false. Refresh writes this field directly rather than through the setter, so the
        /// value is not forwarded to the non-PO tab along that path.
        /// </summary>
        private bool _isShowAllDepartment = false;
        private bool _isShowAllDepartmentVisible;
        /// <summary>
        /// Built lazily by the ComparatorActions getter. It is rebuilt by ShowAllDepartmentVisible
        /// when it is still empty and the comparator tab is selected.
        /// </summary>
        private MenuItem _comparatorActions;

        private SpecialisedObservableCollection<MenuItem> _showActions;
        private SpecialisedObservableCollection<MenuItem> _importActions;

        public EntityNonPOInvoiceTabViewModel NonPOTabViewModel
        {
            get { return this._nonPOTabViewModel; }
            set { this.Set(() => this.NonPOTabViewModel, ref this._nonPOTabViewModel, value); }
        }

        public string HeaderTitle
        {
            get { return this._headerTitle; }
            set { this.Set(() => this.HeaderTitle, ref this._headerTitle, value); }
        }

        /// <summary>
        /// Selecting an item also sets SelectedMenu from its Entity, or clears it on null. The
        /// backing field is assigned first, so the SelectedMenu setter already sees the new company
        /// when it checks the item type.
        /// </summary>
        public EntityCompanyFilterItem SelectedEntityCompany
        {
            get { return this._selectedEntityCompany; }
            set
            {
                this.Set(() => this.SelectedEntityCompany, ref this._selectedEntityCompany, value);
                if (value != null)
                {
                    this.SelectedMenu = value.Entity;
                }
                else
                {
                    this.SelectedMenu = null;
                }
            }
        }

        /// <summary>
        /// Raises no change notification. The header changes only when DisplayText is non-null, so
        /// a menu without text keeps the previous title. For an accounting-company selection it
        /// also marks the matching child item as selected.
        /// </summary>
        public UserMenuItem SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                _selectedMenu = value;
                if (value?.DisplayText != null)
                {
                    this.HeaderTitle = value.DisplayText;
                }
                if (this.SelectedEntityCompany != null)
                {
                    if (this.SelectedEntityCompany.Entity.UserMenuItemType == UserMenuItemType.AccountingCompany)
                    {
                        this.SetChildItemSelected();
                    }
                }
            }
        }

        /// <summary>
        /// Built once on first access, so the security-key permissions are read only at that
        /// moment. Refresh raises a change notification for it but does not rebuild it.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get { return this._actions ?? (this._actions = new SpecialisedObservableCollection<MenuItem>(this.GetActions())); }
        }

        public SpecialisedObservableCollection<MenuItem> Viewactions
        {
            get { return this._viewactions ?? (this._viewactions = new SpecialisedObservableCollection<MenuItem>(this.GetAllViewActions())); }
        }

        /// <summary>
        /// Set returns true only when the value actually changes, so the non-PO tab is updated only
        /// on a real change and only once that tab exists.
        /// </summary>
        public bool IsShowAllDepartment
        {
            get
            {
                return _isShowAllDepartment;
            }
            set
            {
                if (this.Set(() => this.IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    if (_nonPOTabViewModel != null)
                    {
                        _nonPOTabViewModel.IsShowAllDepartment = _isShowAllDepartment;
                    }
                }
            }
        }

        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get { return this._showAuthorisationPendingInvoiceOnly; }
            set { this.Set(() => this.ShowAuthorisationPendingInvoiceOnly, ref this._showAuthorisationPendingInvoiceOnly, value); }
        }

        public bool IsShowAllDepartmentVisible
        {
            get { return this._isShowAllDepartmentVisible; }
            set { this.Set(() => this.IsShowAllDepartmentVisible, ref this._isShowAllDepartmentVisible, value); }
        }

        /// <summary>
        /// Settable so ShowAllDepartmentVisible can replace an empty menu with one that holds the
        /// comparator toggle.
        /// </summary>
        public MenuItem ComparatorActions
        {
            get { return this._comparatorActions ?? (this._comparatorActions = this.GetComparatorActions()); }
            set { this.Set(() => this.ComparatorActions, ref this._comparatorActions, value); }
        }

        public SpecialisedObservableCollection<MenuItem> ShowActions
        {
            get { return this._showActions ?? (this._showActions = new SpecialisedObservableCollection<MenuItem>(this.GetAllShowActions())); }
        }

        public SpecialisedObservableCollection<MenuItem> ImportActions
        {
            get { return this._importActions ?? (this._importActions = new SpecialisedObservableCollection<MenuItem>(this.GetImportActions())); }
        }
        private long _createdInInvoiceApproval;

        #region Constructor

        /// <summary>
        /// Runtime constructor. Any EntityInvoiceComparatorFilter message sent with the "Invoice
        /// Comparator" token is routed to RefreshDetail.
        /// </summary>
        public EntityInvoiceManagementDetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            Messenger.Default.Register<EntityInvoiceComparatorFilter>(this, "Invoice Comparator", this.RefreshDetail);
        }

        /// <summary>
        /// Designer constructor built on a design navigation context. It registers for no messenger
        /// messages.
        /// </summary>
        public EntityInvoiceManagementDetailViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Initialise();
        }

        #endregion Constructor

        #region Overrides of MasterDetailViewModel

        /// <summary>
        /// In design mode it returns placeholder tabs that are never stored in the fields, so the
        /// field-based logic elsewhere sees null tabs. At runtime the comparator tab receives
        /// ShowAllDepartmentVisible as a delegate, and the non-PO tab starts selected.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext, new EntityComparatorTabViewModel(),
                                                  new EntityUnmatchedInvTabViewModel(), new EntityNonPOInvoiceTabViewModel { IsSelected = true });
            }

            this._comparatorTabViewModel = new EntityComparatorTabViewModel(this.NavigationContext, this.ShowAllDepartmentVisible);
            this._unmatchedTabViewModel = new EntityUnmatchedInvTabViewModel(this.NavigationContext, false);
            this._nonPOTabViewModel = new EntityNonPOInvoiceTabViewModel(this.NavigationContext) { IsSelected = true };
            // Called once all three tabs exist, so the visibility flag and comparator menu are
            // worked out against the real comparator tab rather than a null one.
            this.ShowAllDepartmentVisible();
            return new TabCollectionViewModel(NavigationContext, this._comparatorTabViewModel, this._unmatchedTabViewModel, this._nonPOTabViewModel);
        }
        #endregion Overrides of MasterDetailViewModel

        /// <summary>
        /// Each create-invoice entry is added only when its security key grants permission, so the
        /// result can be empty. Both entries can always execute.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetActions()
        {
            var actions = new SpecialisedObservableCollection<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "DC2E07AC-5437-4696-8C98-7B4D3EB7FB5C").Permission)
            {
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(this.CreateNonPOInvoiceOrCreditNote, this.CanCreateNonPOInvoiceOrCreditNote),
                    Label = "Create Invoice",
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.SmallWithText
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "D01A0B5D-8FBB-46AB-8616-561B96211F36").Permission)
            {
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(this.CreateNonPOCrewInvoiceOrCreditNote, this.CanCreateNonPOCrewInvoiceOrCreditNote),
                    Label = "Create Crew Invoice",
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.SmallWithText
                });
            }

            return actions;
        }

        /// <summary>
        /// Holds a single Overview entry that is always present regardless of permissions.
        /// </summary>
        private List<MenuItem> GetAllViewActions()
        {
            var actions = new List<MenuItem>();


            actions.Add(new MenuItem
            {
                Command = new RelayCommand(this.GetOverview, this.CanGetOverview),
                Label = "Overview",
                ToolTip = "Entity Cost Approval Overview",
                Icon = "InvoiceGeometry",
                DisplaySize = DisplaySize.SmallWithText
            });

            return actions;
        }

        private bool CanGetOverview()
        {
            return true;
        }

        /// <summary>
        /// Navigates to the cost approval overview without passing this view's navigation context.
        /// </summary>
        private void GetOverview()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateEntityCostApprovalOverview();
        }

        /// <summary>
        /// Each entry is gated by its own security key. Neither command has a can-execute check, so
        /// a visible entry is always enabled.
        /// </summary>
        private List<MenuItem> GetAllShowActions()
        {
            var actions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "0AE77397-89F1-4D9C-9122-1785CEC2C94A").Permission)
            {
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(this.GetSeafarerDetails),
                    Label = "Seafarer Recovery Details",
                    ToolTip = "Seafarer Recovery Details",
                    Icon = "JuniorOfficerGeometry",
                    DisplaySize = DisplaySize.SmallWithText
                });
            }
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "9605C700-59A6-478B-9310-9E28D7F19E5C").Permission)
            {
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(this.BatchDetails),
                    Label = "Bot Template Upload Status",
                    ToolTip = "Bot Template Upload Status",
                    Icon = "IssueBatchProcessingGeometry",
                    DisplaySize = DisplaySize.SmallWithText
                });
            }
            return actions;
        }
        /// <summary>
        /// Opens the manual invoice creation view within this view's navigation context.
        /// </summary>
        public void Add()
        {
            VMService.ModuleNavigationService.Common.NavigateEntityOrderCreateInvoiceManually(NavigationContext);
        }

        #region Invoice Approval
        private bool CanCreateNonPOInvoiceOrCreditNote()
        {
            return true;
        }

        /// <summary>
        /// Shares the navigation call with the crew variant below; only the title string passed
        /// differs.
        /// </summary>
        private void CreateNonPOInvoiceOrCreditNote()
        {
            VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateRegisterInvoice(
                NavigationContext, "Register Entity Invoice / Credit Note");
        }
        #region Crew
        private bool CanCreateNonPOCrewInvoiceOrCreditNote()
        {
            return true;
        }

        private void CreateNonPOCrewInvoiceOrCreditNote()
        {
            VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateRegisterInvoice(
                NavigationContext, "Register Entity Crew Invoice / Credit Note");
        }
 
        #endregion Crew
        #endregion
        private void GetSeafarerDetails()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerRecoveries();
        }

        private void BatchDetails()
        {
            // Identifies the batch type to the status dialog by the key value of the entity
            // invoice batch-import enum member.
            VMService.ModuleNavigationService.Common.NavigateBotTemplateUploadStatusDialogView(NavigationContext, EnumsHelper.GetKeyValue(WebWorkerRunningBatchRequestTypeEnum.CostApprovalEntityInvoiceBatchImport));
        }


        #region Methods

        /// <summary>
        /// Does nothing for a null parameter. Otherwise the parameter is read as an
        /// EntityCompanyFilterItem, and the OtherIdentifiers dictionary drives the department flag,
        /// company id and tab choice before the base refresh runs.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                this.SelectedEntityCompany = parameter as EntityCompanyFilterItem;
                bool isComparatorInvoice = false;

                // A My Responsibilities item is remembered. Any other item clears the comparator
                // tab's pending-only filter so a newly chosen entity starts unfiltered.
                if (this.SelectedEntityCompany.Entity.UserMenuItemType == UserMenuItemType.MyResponsibilities)
                {
                    this._myResponsibilityMenuItem = this.SelectedEntityCompany;
                }
                else
                {
                    if (this._comparatorTabViewModel != null)
                    {
                        this._comparatorTabViewModel.ShowAuthorisationPendingInvoiceOnly = false;
                        // The notification is raised by this view model under the property's name
                        // ShowAuthorisationPendingInvoiceOnly.
                        this.RaisePropertyChanged(() => this._comparatorTabViewModel.ShowAuthorisationPendingInvoiceOnly);
                    }
                }
                Dictionary<string, object> otherIdentifiers = null;
                AwaitingApprovalInvoiceTypeEnum? invoiceType = null;
                string eicId = string.Empty;

                otherIdentifiers = this.SelectedEntityCompany.Entity.OtherIdentifiers;
                if (otherIdentifiers != null)
                {
                    // Each key is optional; a missing key leaves its default: all departments keep
                    // the current flag, the comparator flag stays false and the invoice type stays
                    // null.
                    if (otherIdentifiers.ContainsKey("EntityAccountingCompanyPreview"))
                    {
                        this._entityAccountingCompanyPreviewViewModel = (EntityAccountingCompanyPreviewViewModel)otherIdentifiers["EntityAccountingCompanyPreview"];
                        // Written to the backing field so the value is not pushed into the non-PO
                        // tab here; the notification after these checks updates bindings only.
                        _isShowAllDepartment = _entityAccountingCompanyPreviewViewModel.IsShowAllDepartment;
                        this._accountingCompanyId = this._entityAccountingCompanyPreviewViewModel.AccountingCompanyId;
                        eicId = this._entityAccountingCompanyPreviewViewModel.EicId;
                    }

                    if (otherIdentifiers.ContainsKey("IsComparatorInvoice"))
                    {
                        // The casts here assume the stored values are a bool and an
                        // AwaitingApprovalInvoiceTypeEnum; any other stored type throws an
                        // InvalidCastException.
                        isComparatorInvoice = (bool)otherIdentifiers["IsComparatorInvoice"];
                    }
                    if (otherIdentifiers.ContainsKey("AwaitingApprovalInvoiceType"))
                    {
                        invoiceType = (AwaitingApprovalInvoiceTypeEnum)otherIdentifiers["AwaitingApprovalInvoiceType"];
                    }
                    this.RaisePropertyChanged(() => this.IsShowAllDepartment);
                }
                else
                {
                    // With no identifiers the view falls back to all departments. Because the
                    // setter is bypassed, the value is pushed to the non-PO tab explicitly through
                    // SetAllDepartment.
                    _isShowAllDepartment = true;
                    this.RaisePropertyChanged(() => this.IsShowAllDepartment);

                    if (_nonPOTabViewModel != null)
                    {
                        _nonPOTabViewModel.SetAllDepartment(_isShowAllDepartment);
                    }
                    
                    // Clearing the id makes an accounting-company selection go down the child-item
                    // selection branch in SelectedAccountingCompanyChanged.
                    this._accountingCompanyId = null;
                }

                if (this.SelectedEntityCompany != null)
                {
                    this.HeaderTitle = this.SelectedEntityCompany.Entity.DisplayText;
                    // An entity with an empty display text gets the description of its
                    // UserMenuItemType as the title instead.
                    if (string.IsNullOrEmpty(this.HeaderTitle))
                    {
                        this.HeaderTitle = this.SelectedEntityCompany.Entity.UserMenuItemType.GetDescription();
                    }

                    OnMenuItemSelected(this.SelectedEntityCompany.Entity.UserMenuItemType);
                    if (invoiceType.HasValue)
                    {
                        // Only CostApprovalInvoices changes the selection; any other invoice type
                        // leaves the tabs as they are.
                        switch (invoiceType)
                        {
                            case AwaitingApprovalInvoiceTypeEnum.CostApprovalInvoices:
                                this._nonPOTabViewModel.IsSelected = true;
                                break;
                        }
                    }
                    // This runs after the invoice-type switch, so it wins. For example, with
                    // AwaitingApprovalInvoiceType = CostApprovalInvoices and IsComparatorInvoice =
                    // true, the non-PO tab is first selected and then deselected, leaving the
                    // comparator tab selected with the EicId applied.
                    if (isComparatorInvoice)
                    {
                        this._comparatorTabViewModel.IsSelected = true;
                        this._comparatorTabViewModel.EicId = eicId;
                        this._nonPOTabViewModel.IsSelected = false;
                    }

                    // Runs only after the tab flags and EicId are set, so the base refresh sees
                    // the final tab selection.
                    base.Refresh(this.SelectedEntityCompany);

                    this.RaisePropertyChanged(() => this.Actions);

                    // Re-evaluates the can-execute state of the comparator commands, then notifies
                    // bindings that the menu may have changed.
                    this.ComparatorActions.RaiseCommandChanges();
                    this.RaisePropertyChanged(() => this.ComparatorActions);
                }
            }
        }

        /// <summary>
        /// Skipped when no menu is selected or it has no identifier, leaving the child selection
        /// unchanged.
        /// </summary>
        private void SetChildItemSelected()
        {
            if (this._selectedMenu != null && !string.IsNullOrEmpty(this._selectedMenu.Identifier))
            {
                this.SelectedEntityCompany.SetChildItemSelected(this._selectedMenu.Identifier);
            }
        }

        private void OnMenuItemSelected(UserMenuItemType userMenuItem)
        {
            if (userMenuItem == UserMenuItemType.AccountingCompany)
            {
                SelectedAccountingCompanyChanged(this._accountingCompanyId);
            }
        }

        /// <summary>
        /// Acts only when the company id is blank, in which case it selects the child whose
        /// identifier matches the current menu. A non-blank id does nothing here.
        /// </summary>
        private void SelectedAccountingCompanyChanged(string coyId)
        {
            if (string.IsNullOrWhiteSpace(coyId))
            {
                if (!string.IsNullOrEmpty(this._selectedMenu?.Identifier))
                {
                    this.SelectedEntityCompany.SetChildItemSelected(this._selectedMenu.Identifier);
                }
            }
        }

        /// <summary>
        /// The department toggle is hidden while the comparator tab is selected or absent, and
        /// shown otherwise.
        /// </summary>
        void ShowAllDepartmentVisible()
        {
            if (_comparatorTabViewModel != null)
            {
                if (_comparatorTabViewModel.IsSelected)
                {
                    this.IsShowAllDepartmentVisible = false;
                }
                else
                {
                    this.IsShowAllDepartmentVisible = true;
                }
            }
            else
            {
                this.IsShowAllDepartmentVisible = false;
            }

            // The getter builds the menu lazily, so the menu is rarely null. The rebuild mainly
            // covers a menu built before the comparator tab existed: that menu has no items, and
            // once the comparator tab is selected it is replaced by one holding the toggle.
            if (this.ComparatorActions == null || (this.ComparatorActions != null && !this.ComparatorActions.Items.Any() && this._comparatorTabViewModel != null && this._comparatorTabViewModel.IsSelected))
            {
                this.ComparatorActions = this.GetComparatorActions();
            }
            this.RaisePropertyChanged(() => this.IsShowAllDepartmentVisible);
        }

        /// <summary>
        /// Returns a menu with no items when the comparator tab does not exist. Each call creates a
        /// new toggle, stores it on the tab as AuthorisedPending and binds it to the tab's switch
        /// method; its initial checked state is copied from ShowAuthorisationPendingInvoiceOnly.
        /// </summary>
        private MenuItem GetComparatorActions()
        {
            MenuItem comparatorActions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            if (this._comparatorTabViewModel != null)
            {
                this._comparatorTabViewModel.AuthorisedPending = new MenuItemToggleButton("Authorisation Pending", "AuthorisationPendingGeometry", new RelayCommand(this._comparatorTabViewModel.SwtichAuthorisationPendingInvoices))
                {
                    IsChecked = ShowAuthorisationPendingInvoiceOnly
                };
                items.Add(this._comparatorTabViewModel.AuthorisedPending);
            }

            comparatorActions.Items.AddRange(items);
            return comparatorActions;
        }

        /// <summary>
        /// Refreshes both tabs from the current SelectedEntityCompany; the message's filter value
        /// is not read.
        /// </summary>
        private void RefreshDetail(EntityInvoiceComparatorFilter parameter)
        {
            if (this._comparatorTabViewModel != null)
            {
                this._comparatorTabViewModel.Refresh(this.SelectedEntityCompany);
            }
            if (this._unmatchedTabViewModel != null)
            {
                this._unmatchedTabViewModel.Refresh(this.SelectedEntityCompany);
            }
        }

        #endregion

        #region Import Actions
        /// <summary>
        /// The non-PO import entry requires permission, but the template download entry is always
        /// added. The sub-item list is therefore never empty, and the Import drop-down is always
        /// produced.
        /// </summary>
        private IEnumerable<MenuItem> GetImportActions()
        {
            var items = new List<MenuItem>();

            var subItems = new List<MenuItem>();
            bool hasPermission = this.VMService.ModuleService.GetSecurityKey("Invoicing", "04F4F9FE-1241-4FEB-A655-319B1768389F").Permission;
            if (hasPermission)
            {
                subItems.Add(new MenuItem
                {
                    Command = new RelayCommand(this.NonPoInvoiceImport, this.CanNonPoInvoiceImport),
                    Label = "Non PO Invoice"
                });
            }
            subItems.Add(new MenuItem
            {
                Command = new RelayCommand(this.DownloadImportTemplate, this.CanDownloadImportTemplate),
                Label = "Download Import Template"
            });

            if (subItems.Any())
            {
                items.Add(new MenuItemDropDownButton("Import", "ImportExcelGeometry", subItems.ToArray()) { DisplaySize = DisplaySize.SmallWithText });
            }

            return items;
        }

        private bool CanDownloadImportTemplate()
        {
            // Enabled only when a navigation context is available.
            return this.NavigationContext != null;
        }

        /// <summary>
        /// Asks for a save location, builds a workbook with Invoices, InvoiceDetails and Recovery
        /// sheets, exports it as xlsx to the chosen stream, and then opens the saved file.
        /// </summary>
        private void DownloadImportTemplate()
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.FileName = "Import File Template";
            // The null in the interpolation renders as nothing, so the filter label begins with a
            // space and matches the first extension the xlsx provider supports.
            dlgSave.Filter = $"{null} Excel Files|*{formatProvider.SupportedExtensions.First()}";

            // Any dialog result other than Cancel goes on to write the file.
            if (dlgSave.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    using (var stream = dlgSave.OpenFile())
                    {
                        Workbook workbook = new Workbook();
                        // Turns off undo history so building the template does not record edit
                        // steps.
                        workbook.History.IsEnabled = false;
                        Worksheet invoiceSheet = workbook.Worksheets.Add();
                        invoiceSheet.Name = "Invoices";

                        Worksheet invoiceDetailSheet = workbook.Worksheets.Add();
                        invoiceDetailSheet.Name = "InvoiceDetails";

                        Worksheet invoiceRecoverySheet = workbook.Worksheets.Add();
                        invoiceRecoverySheet.Name = "Recovery";

                        // Each sheet is filled by its own helper after all three sheets exist, so
                        // the helpers can rely on the sheet names and order.
                        this.AddInvoiceHeaderSheet(workbook, invoiceSheet);
                        this.AddInvoiceDetailLineSheet(workbook, invoiceDetailSheet);
                        this.AddInvoiceRecoveryLineSheet(workbook, invoiceRecoverySheet);                        

                        formatProvider.Export(workbook, stream);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and the method returns early, so a partly
                    // written file is not opened.
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex);
                    return;
                }
            }
            else
            {
                // Clearing the name on cancel stops the final step from opening anything.
                dlgSave.FileName = string.Empty;
            }

            if (dlgSave != null && !string.IsNullOrEmpty(dlgSave.FileName))
            {
                // Opens the saved workbook through the shell, so whichever application is
                // registered for the extension launches.
                System.Diagnostics.Process.Start(dlgSave.FileName);

            }
        }
        #endregion
    }
}
