/*
 * Drives the screen for adding, viewing and editing one vessel spare part and the actions around
 * it. RefreshAsync reads the navigation parameters and runs the loads in a fixed order: vessel
 * header; then spare data, position, component, basket counts and statistics; then consumable
 * grade, catalogue ids and catalogue matches. Only after that does it build the tabs and menus.
 * SharedObject holds the spare being edited and is handed to every tab. Saving validates the tabs,
 * prunes blank rows and checks for duplicates before saving; a successful save uploads images,
 * attachments and, for a new spare, a generated barcode image, then closes. Other views reply
 * through Messenger tokens, several scoped by this instance's ID.
 */
using System;
using EvraTo.Framework.Common.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;

using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Requisition;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Spares;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using KPI = EvraTo.Framework.Common.Model.KPI;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using Directories = EvraTo.Framework.Common.Services.Default.Directories;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// Add Spares VM
    /// </summary>
    public class SparesAddEditViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// True when the parameters carry no spare id. It sets the Add title, tells the general tab
        /// the spare is new, leaves out the history-type tabs and opens Find Spare after loading.
        /// It also lets SaveBarcode run after the first save.
        /// </summary>
        private bool _isAddSpare;
        /// <summary>
        /// Request built by CheckAndValidateSpares for the current spare, kept so
        /// ValidateInCatalogue can hand it to the validation view together with the matches.
        /// </summary>
        private ValidateCatalogueRequest _validateRequest;
        /// <summary>
        /// Catalogue matches for the current spare, or null when none were found. A non-empty list
        /// makes ValidateInCatalogue open the validation view instead of showing an alert.
        /// </summary>
        private List<ValidateCatalogueResponse> _validateResult;
        /// <summary>
        /// Catalogue ids found for the spare's mapped components. Null or empty disables Validate
        /// In Catalogue and makes CheckAndValidateSpares skip its service call.
        /// </summary>
        private List<string> _catalogueIds;
        /// <summary>
        /// Spare id read from the parameters; empty means a new spare. It gates the spare-data,
        /// statistics and report calls and is the single id sent for catalogue validation.
        /// </summary>
        private string _selectedSpareId;
        /// <summary>
        /// Parameters of the last refresh, kept so Cancel and the duplicate-spare message can
        /// refresh again with the same values. The duplicate handler writes a new spare id into
        /// this same dictionary.
        /// </summary>
        private Dictionary<string, object> _param;
        /// <summary>
        /// Component id passed in by the caller. It pre-maps a component onto a new spare, is the
        /// requisition component and is the fallback component for the purchase-basket copy.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Set when a duplicate spare is chosen and copied onto each newly built SharedObject. No
        /// shown code sets it back to false.
        /// </summary>
        private bool _isCopied;

        #region Tabs

        private SparesGeneralTabViewModel _generalTab;
        private SparesWorkOrderTabViewModel _workOrdersTab;
        private SparesAttachmentTabViewModel _attachmentTab;
        private SparesStocktakeHistoryTabViewModel _stockHistoryTab;
        private SparesHistoryTabViewModel _historyTab;
        private SparesLogTabViewModel _auditLogTab;
        private UniqueIdentifierTabViewModel _uniqueIdentifierTab;

        #endregion

        #region Kpis

        /// <summary>
        /// Working copy of the spare's barcodes that the barcode manager edits through SetBarcodes.
        /// UpdateSharedObject sends only its changed or unsaved entries back on save.
        /// </summary>
        private SpecialisedObservableCollection<InventoryBarcodeViewModel> _barcodes;
        /// <summary>
        /// Vessel currency taken from the header detail; passed to the general tab and to the stock
        /// ageing report.
        /// </summary>
        private string _vesselCurrency;
        /// <summary>
        /// Kept so GetLandingBasketCount can update this menu item's badge after the menu has been
        /// built.
        /// </summary>
        private MenuItem _landingBasketMenu;
        private SpareStatisticViewModel _spareStatistics;

        #endregion

        #region Edit Section
        private string _barcodeText;
        private MenuItem _requisitionActions;
        /// <summary>
        /// Kept so GetPurchaseBasketCount can update this menu item's badge after the menu has been
        /// built.
        /// </summary>
        private MenuItem _purchaseBasket;
        /// <summary>
        /// Progress indicator for the barcode report export; created by CreateProgess and released
        /// by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        private SpecialisedObservableCollection<SparesStatusEntity> _sparesStatusList;
        /// <summary>
        /// The spare being added or edited. Every tab receives this same instance, so edits made in
        /// one tab are seen by the others and by Save.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;
        private TabCollectionViewModel _items;
        private VesselPostionViewModel _vesselNextPosition;

        #endregion
        /// <summary>
        /// Built lazily by the Actions getter; Cleanup releases it.
        /// </summary>
        private MenuItem _actions;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Backing field that RefreshAsync writes directly from the parameters, so that write
        /// raises no change notification.
        /// </summary>
        private bool _isInViewMode;
        private MenuItem _toggleEditModeButton;
        private int _purchaseBasketCount;
        /// <summary>
        /// Duplicates found by CheckDulicateSpareDetail during save; a non-empty list stops the
        /// save and opens the duplicate view instead.
        /// </summary>
        private List<DuplicateSpareDetailResponseViewModel> _duplicateSpareDetail;
        private MenuItem _otherActions;
        /// <summary>
        /// Written only by GetLandingBasketCount.
        /// </summary>
        private int _landingBasketCount;

        #region Commands

        private RelayCommand _spareBarcodeReportCommand;
        private RelayCommand _spareUsedListReportCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _toggleEditCommand;
        private RelayCommand _openBarcodeManagerCommand;
        private RelayCommand _navigatePurchaseBasketCommand;
        private RelayCommand _navigateAddToPurchaseBasketCommand;
        private RelayCommand _createRequisitionCommand;
        private RelayCommand _validateInCatalogueCommand;
        private RelayCommand _spareUsageHistoryCommand;
        private RelayCommand _stockAgeingReportCommand;
        private RelayCommand _addToLandingBasketCommand;
        private RelayCommand _navigateLandingBasketCommand;
        private RelayCommand _generateSpareBarcodeCommand;        

        #endregion

        #endregion
        #region Dependency Property

        /// <summary>
        /// Attached property that a view sets on its barcode control. Its change callback records
        /// that control in the static field below, so barcode generation can lay out and export it.
        /// </summary>
        public static readonly DependencyProperty BarcodeProperty = DependencyProperty.RegisterAttached("Barcode", typeof(RadBarcode128), typeof(SparesAddEditViewModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnBarcodeChanged)));
        /// <summary>
        /// Static, so every instance of this view model shares it. It holds the element the
        /// attached property was last set on, and Cleanup of any instance clears it for all.
        /// </summary>
        private static RadBarcode128 barcode = null;
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the spare statistics.
        /// </summary>
        /// <value>The spare statistics.</value>
        public SpareStatisticViewModel SpareStatistics
        {
            get
            {
                return this._spareStatistics;
            }
            set
            {
                this.Set(() => this.SpareStatistics, ref this._spareStatistics, value);
            }
        }

        /// <summary>
        /// SaveBarcode and GenerateSpareBarcodeAsync set this to the barcode text just before
        /// laying out and exporting the registered barcode control.
        /// </summary>
        public string BarcodeText
        {
            get
            {
                return this._barcodeText;
            }
            set
            {
                Set(() => this.BarcodeText, ref this._barcodeText, value);
            }
        }

        #region Menu

        /// <summary>
        /// Gets the requisition actions.
        /// </summary>
        public MenuItem RequisitionActions
        {
            get
            {
                // Built on first read, so the badges start with the counts known at that moment.
                // Later counts reach the menu through the kept _purchaseBasket and
                // _landingBasketMenu items.
                return this._requisitionActions ?? (this._requisitionActions = this.GetRequisitionActions());
            }
        }
        #endregion
        /// <summary>
        /// Gets and sets the ProgressBar
        /// </summary>
        public ProgressIndicator ProgressBar
        {
            get
            {
                return this._progress;
            }
            set
            {
                // Plain assignment, so no change notification is raised when the indicator is
                // created or released.
                this._progress = value;
            }
        }

        public SpecialisedObservableCollection<SparesStatusEntity> SparesStatusList
        {
            get
            {
                return this._sparesStatusList;
            }
            set
            {
                this.Set(() => this.SparesStatusList, ref this._sparesStatusList, value);
            }
        }

        /// <summary>
        /// Gets or sets the shared object.
        /// </summary>
        /// <value>
        /// The shared object.
        /// </value>
        public VesselInventoryViewModel SharedObject
        {
            get
            {
                return this._sharedObject;
            }

            set
            {
                this.Set(() => this.SharedObject, ref this._sharedObject, value);
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public TabCollectionViewModel Items
        {
            get
            {
                return this._items;
            }

            // Only InitialiseItems, Cleanup and the design-time constructor replace the tab
            // collection.
            private set
            {
                this.Set(() => this.Items, ref this._items, value);
            }
        }

        /// <summary>
        /// Vessel's next sailling
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return this._vesselNextPosition;
            }
            set
            {
                this.Set(() => VesselNextPosition, ref this._vesselNextPosition, value);
            }
        }

        /// <summary>
        /// Gets  Actions
        /// </summary>
        public MenuItem Actions
        {
            get
            {
                // Built on first read and cached; the Print dropdown inside it binds to the two
                // report commands.
                return this._actions ?? (this._actions = GetActions());
            }
        }

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        /// <value>
        /// The selected vessel.
        /// </value>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return this._selectedVessel;
            }

            set
            {
                this.Set(() => this.SelectedVessel, ref this._selectedVessel, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }

            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets whether in view mode.
        /// </summary>
        public bool IsInViewMode
        {
            get { return this._isInViewMode; }
            set { this.Set(() => this.IsInViewMode, ref this._isInViewMode, value); }
        }

        /// <summary>
        /// Rebuilt and announced at the end of each RefreshAsync, since whether it holds an Edit
        /// item depends on view mode.
        /// </summary>
        public MenuItem ToggleEditModeButton => _toggleEditModeButton;
        public int PurchaseBasketCount
        {
            get
            {
                return _purchaseBasketCount;
            }
            set
            {
                // Set returns true only when the value actually changes, so the badge visibility
                // is re-announced only then.
                if (Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value))
                {
                    RaisePropertyChanged(() => IsShowPurchaseBasketCount);
                }
            }
        }

        public bool IsShowPurchaseBasketCount
        {
            get 
            {
                // A count of 0 hides the purchase basket badge; 3, for example, shows it.
                return PurchaseBasketCount > 0;
            }
        }

        public List<DuplicateSpareDetailResponseViewModel> DuplicateSpareDetail
        {
            get
            {
                return _duplicateSpareDetail;
            }
            set
            {
                Set(() => DuplicateSpareDetail, ref _duplicateSpareDetail, value);
            }
        }
        public MenuItem OtherActions => _otherActions;
        /// <summary>
        /// Has no setter. GetLandingBasketCount writes the backing field, so no change notification
        /// is raised for this or IsShowLandingBasketCount.
        /// </summary>
        public int LandingBasketCount => _landingBasketCount;
        public bool IsShowLandingBasketCount
        {
            get
            {
                return LandingBasketCount > 0;
            }
        }
        #region Commands

        /// <summary>
        /// Gets the spare barcode command.
        /// </summary>
        /// <value>
        /// The spare barcode command.
        /// </value>
        public RelayCommand SpareBarcodeReportCommand
        {
            get
            {
                // Each command is created on first read and cached in its field. Cleanup nulls the
                // fields, so a read after Cleanup creates a fresh command.
                return this._spareBarcodeReportCommand ?? (this._spareBarcodeReportCommand = new RelayCommand(this.SpareBarcodeReport, this.CanSpareBarcodeReport));
            }
        }

        /// <summary>
        /// Gets the spare used list report command.
        /// </summary>
        /// <value>
        /// The spare used list report command.
        /// </value>
        public RelayCommand SpareUsedListReportCommand
        {
            get
            {
                return this._spareUsedListReportCommand ?? (this._spareUsedListReportCommand = new RelayCommand(this.SpareUsedListReport, this.CanSpareUsedListReport));
            }
        }
        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }

        /// <summary>
        /// Gets the save spare command.
        /// </summary>
        /// <value>
        /// The save spare command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Gets the toggle edit command.
        /// </summary>
        /// <value>
        /// The toggle edit command.
        /// </value>
        public RelayCommand ToggleEditCommand
        {
            get
            {
                // Asks for confirmation first. Confirm switches to edit mode only when the dialog
                // returns true.
                return this._toggleEditCommand ?? (this._toggleEditCommand = new RelayCommand(() => this.VMService.DialogService.Confirm("Do you want to switch to edit mode?", this.Confirm), this.CanToggleEdit));
            }
        }

        /// <summary>
        /// Gets the barcode manager command.
        /// </summary>
        /// <value>
        /// The barcode manager command.
        /// </value>
        public RelayCommand OpenBarcodeManagerCommand
        {
            get
            {
                return this._openBarcodeManagerCommand ?? (this._openBarcodeManagerCommand = new RelayCommand(this.OpenBarcodeManager, this.CanOpenBarcodeManager));
            }
        }

        /// <summary>
        /// Gets the navigate pp command.
        /// </summary>
        /// <value>
        /// The navigate pp command.
        /// </value>
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                // Has no can-execute predicate, so it is always enabled; NavigatePurchaseBasket
                // itself does nothing without a vessel.
                return this._navigatePurchaseBasketCommand ?? (this._navigatePurchaseBasketCommand = new RelayCommand(this.NavigatePurchaseBasket));
            }
        }

        /// <summary>
        /// Gets the navigate add to pp command.
        /// </summary>
        /// <value>
        /// The navigate add to pp command.
        /// </value>
        public RelayCommand NavigateAddToPurchaseBasketCommand
        {
            get
            {
                // CanOpenAddToPurchaseBasketDialog enables this only when a component id came in
                // with the parameters.
                return this._navigateAddToPurchaseBasketCommand ?? (this._navigateAddToPurchaseBasketCommand = new RelayCommand(this.OpenAddToPurchaseBasketDialog, this.CanOpenAddToPurchaseBasketDialog));
            }
        }

        /// <summary>
        /// Gets the create requisition command.
        /// </summary>
        /// <value>
        /// The create requisition command.
        /// </value>
        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                return this._createRequisitionCommand ?? (this._createRequisitionCommand = new RelayCommand(this.CreateRequisition, this.CanCreateRequisition));
            }
        }

        /// <summary>
        /// Gets the validate in catalogue command.
        /// </summary>
        /// <value>
        /// The validate in catalogue command.
        /// </value>
        public RelayCommand ValidateInCatalogueCommand
        {
            get
            {
                // Its can-execute depends on _catalogueIds and the spare's CatalogueItemId, so
                // RaiseCommandChanges is called after catalogue ids load and after the spare
                // changes.
                return this._validateInCatalogueCommand ?? (this._validateInCatalogueCommand = new RelayCommand(this.ValidateInCatalogue, this.CanValidateInCatalogue));
            }
        }

        public RelayCommand SpareUsageHistoryCommand
        {
            get 
            { 
                return _spareUsageHistoryCommand ?? (_spareUsageHistoryCommand = new RelayCommand(NavigateUsageHistory, CanNavigateUsageHistory)); 
            }
        }

        public RelayCommand StockAgeingReportCommand
        {
            get 
            { 
                // Has no can-execute predicate; the menu item that uses it is only built for a
                // saved spare.
                return _stockAgeingReportCommand ?? (_stockAgeingReportCommand = new RelayCommand(NavigateStockAgeingReport)); 
            }
        }

        /// <summary>
        /// Gets the add to landing basket command.
        /// </summary>
        /// <value>
        /// The add to landing basket command.
        /// </value>
        public RelayCommand AddToLandingBasketCommand
        {
            get
            {
                return _addToLandingBasketCommand ?? (_addToLandingBasketCommand = new RelayCommand(this.NavigateAddToLandingBasket, this.CanNavigateAddToLandingBasket));
            }
        }

        /// <summary>
        /// Gets the navigate landing basket command.
        /// </summary>
        /// <value>
        /// The navigate landing basket command.
        /// </value>
        public RelayCommand NavigateLandingBasketCommand
        {
            get
            {
                return _navigateLandingBasketCommand ?? (_navigateLandingBasketCommand = new RelayCommand(this.NavigateLandingBasket, this.CanNavigateLandingBasket));
            }
        }
        public RelayCommand GenerateSpareBarcodeCommand
        {
            get
            {
                // Has no can-execute predicate; GenerateSpareBarcodeAsync checks for a saved spare
                // and a vessel id itself.
                return _generateSpareBarcodeCommand ?? (_generateSpareBarcodeCommand = new RelayCommand(GenerateSpareBarcode));
            }
        }
        #endregion

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SparesAddEditViewModel" /> class.
        /// </summary>
        public SparesAddEditViewModel()
            : base("Parts", "Parts", new ResourceIcon("PartsGeometry"))
        {
            // The chosen duplicate's id replaces the spare id in the kept parameters and the
            // screen refreshes with IsCopied set. With no kept parameters it still refreshes, but
            // RefreshAsync then receives null and loads nothing.
            Messenger.Default.Register<FindSpareResponseViewModel>(this, "DuplicateSpareToken", (selectedDuplicateSpare) =>
            {
                if (_param != null && selectedDuplicateSpare != null)
                {
                    _param["SelectedSpareIdKey"] = selectedDuplicateSpare.VesselInventoryId;                    
                }
                _isCopied = true;
                RefreshAsync(_param).RunAndForget();
            });
            // Tokens without the ID prefix reach every registered instance. The ones below that
            // start with ID only reach the view that passed its ID to a dialog as ParentId.
            Messenger.Default.Register<bool>(this, "RefreshPurchaseBasketCountToken", UpdatePurchaseBasketCount);
            Messenger.Default.Register<ValidateCatalogueResponse>(this, "SpareValidatedToken", OnSpareValidated);
            // The barcode manager replies on the bare ID, which GetManageBarcodeParameters passes
            // as ParentId.
            Messenger.Default.Register<List<InventoryBarcode>>(this, ID, SetBarcodes);
            Messenger.Default.Register<bool>(this, ID + "RefreshLandingBasketCountToken", UpdateLandingBasketCount);
            Messenger.Default.Register<List<LandingFormItemDetail>>(this, ID + "CreateLandingFormToken", CreateLandingForm);
            Messenger.Default.Register<bool>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", UpdateLandingBasketCountAndOpenLandingBasket);
            // Sample data for the designer surface; this block does not run at runtime.
            if (this.IsInDesignMode)
            {
                PurchaseBasketCount = 3;
                SharedObject = new VesselInventoryViewModel(DefaultNavigationContext.DesignContext()) { IsValidateVesselStock = true };
                Items = new TabCollectionViewModel(DefaultNavigationContext.DesignContext(),
                            new SparesGeneralTabViewModel(),
                            new SparesAttachmentTabViewModel(),
                            new SparesHistoryTabViewModel());
                SelectedVessel = new UserMenuItem
                {
                    Identifier = "GLAS00002452",
                    DisplayText = "DEMO VESSEL",
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                SharedObject.VesselInventoryName = "Exhaust valve stud";
                SharedObject.IsConsumable = false;
                SharedObject.SpareType = "Spare";
                SharedObject.IsCritical = true;
                SharedObject.MakerReferenceNumber = "90902-0132 / 085";
                SharedObject.DrawingPosition = "90902-0132 / 085";
                this.GetSpareStatusList();
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Dirty flags are cleared first, so a reload does not leave Save or Cancel enabled
            // from the previous spare.
            this.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // A string parameter is a serialised page source. It is merged over the defaults below
            // so all four keys read later exist.
            if (parameter != null && parameter is string)
            {
                var spares = new Dictionary<string, object>
                {
                    { "SelectedVesselKey", new UserMenuItem() },
                    { "SelectedSpareIdKey", string.Empty },
                    { "ComponentId", string.Empty },
                    { "IsInViewMode", false }
                };
                _param = ContextDataHelper.GetAllSourceParameters(spares, parameter as string) as Dictionary<string, object>;
            }
            else
            {
                // A dictionary is used as it is and must already hold all four keys, because the
                // indexer below throws on a missing key. Any other type gives null and skips the
                // whole load.
                _param = parameter as Dictionary<string, object>;
            }
            if (_param != null)
            {
                this.SelectedVessel = (UserMenuItem)_param["SelectedVesselKey"];
                _selectedSpareId = Convert.ToString(_param["SelectedSpareIdKey"]);
                _componentId = Convert.ToString(_param["ComponentId"]);
                // The title branch below reads this value back through IsInViewMode.
                _isInViewMode = Convert.ToBoolean(_param["IsInViewMode"]);
                // Records the page source, tagged with vessel and component ids; a missing vessel
                // or component becomes an empty string.
                this.SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(new { VesselId = this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) ? this.SelectedVessel.Identifier : string.Empty, ComponentId = (!string.IsNullOrWhiteSpace(_componentId) ? _componentId : string.Empty) }),
                    NavigationDetails = new PageSourceNavigationDetails { ModuleName = "PlannedMaintenance", ViewName = "SparesAddEditView", Param = _param }
                });
                // An empty id always means add, even if IsInViewMode is true; view mode only takes
                // effect for an existing spare.
                if (string.IsNullOrWhiteSpace(_selectedSpareId))
                {
                    Title = "Add Part";
                    _isAddSpare = true;
                }
                else if (this.IsInViewMode)
                {
                    this.Title = "View Part";
                    _isAddSpare = false;
                }
                else
                {
                    Title = "Edit Part";
                    _isAddSpare = false;
                }
                // Dropping the old spare forces GetSparesData to build a new SharedObject with
                // fresh event hooks, instead of only refreshing its barcodes.
                if (SharedObject != null)
                {
                    SharedObject.Cleanup();
                    SharedObject = null;
                }
                if (_catalogueIds != null)
                {
                    _catalogueIds.Clear();
                    _catalogueIds = null;
                }
                if (_validateResult != null)
                {
                    _validateResult.Clear();
                    _validateResult = null;
                }
                // Busy is counted: each AddIsBusy here and in the loads is paired with a
                // RemoveIsBusy.
                AddIsBusy();
                // The previous token is released before a new one is created and passed to every
                // load below.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // Awaited before the other loads because it sets the vessel currency and the
                // vessel's display name, which the tabs and vessel position fallback use.
                await GetVesselHeaderDetail(this.SelectedVessel.Identifier, cancelToken);
                // These six loads do not wait on each other and run in parallel.
                await Task.WhenAll(GetSparesData(cancelToken),
                    GetVesselPosition(cancelToken),
                    GetComponentDetails(cancelToken),
                    this.GetPurchaseBasketCount(cancelToken),
                    GetSpareStatistics(cancelToken),
                    GetLandingBasketCount(cancelToken));
                // Needs the spare's VivId, so it can only run after the parallel loads have built
                // SharedObject.
                await GetConsumableGradeDetail(cancelToken);
                // The catalogues of the spare's mapped components, and the matches found in them,
                // are what Validate In Catalogue offers; both need the spare GetSparesData loaded.
                await GetCatalogueIds();
                // Reads _catalogueIds, so it must come after GetCatalogueIds; with no catalogue
                // ids it makes no call.
                await CheckAndValidateSpares();
                // Gives the spare the vessel detail loaded at the start, or null if the header had
                // none.
                if (_sharedObject != null)
                {
                    _sharedObject.VesselDetail = this.VesselHeaderDetail != null ? this.VesselHeaderDetail.VesselDetail : null;
                }
                RemoveIsBusy();
                // Tabs are built only after every load, since they read SharedObject, the vessel
                // currency, view mode and _isAddSpare.
                InitialiseItems();
                _toggleEditModeButton = GetToggleEditModeButton();
                RaisePropertyChanged(() => this.ToggleEditModeButton);
                // Built after the load because its items depend on the spare having a VivId.
                _otherActions = GetOtherActions();
                RaisePropertyChanged(() => OtherActions);
                // For a new spare, the Find Spare view is opened once loading has finished.
                if (_isAddSpare)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateFindSpare(NavigationContext, SelectedVessel != null ? SelectedVessel.Identifier : null);
                }                
            }
            // Runs even when no parameters were given, so command states always reflect the
            // current fields.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The first checks read backing fields and skip commands never created. The five
            // checks that read properties create their command if needed, so those five are always
            // raised.
            if (this._saveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
            if (this._navigateAddToPurchaseBasketCommand != null)
            {
                this.NavigateAddToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }
            if (this._cancelCommand != null)
            {
                this.CancelCommand.RaiseCanExecuteChanged();
            }
            if (this.ToggleEditCommand != null)
            {
                this.ToggleEditCommand.RaiseCanExecuteChanged();
            }
            if (this.ValidateInCatalogueCommand != null)
            {
                this.ValidateInCatalogueCommand.RaiseCanExecuteChanged();
            }
            if (this._spareBarcodeReportCommand != null)
            {
                this.SpareBarcodeReportCommand.RaiseCanExecuteChanged();
            }
            if (this._spareUsedListReportCommand != null)
            {
                this.SpareUsedListReportCommand.RaiseCanExecuteChanged();
            }
            if (this.SpareUsageHistoryCommand != null)
            {
                this.SpareUsageHistoryCommand.RaiseCanExecuteChanged();
            }
            if (this.AddToLandingBasketCommand != null)
            {
                this.AddToLandingBasketCommand.RaiseCanExecuteChanged();
            }
            if (this.NavigateLandingBasketCommand != null)
            {
                this.NavigateLandingBasketCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Shows the unique identifier tab only while the spare tracks serial numbers. It is called
        /// through SharedObject's TrackSerialNumberChanged hook and expects InitialiseItems to have
        /// created the tab.
        /// </summary>
        void OnTrackSerialNumberChanged()
        {
            if (_sharedObject != null && _sharedObject.TrackSerialNumber)
            {
                _uniqueIdentifierTab.IsVisible = true;
            }
            else
            {
                _uniqueIdentifierTab.IsVisible = false;
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Asks purchasing for the catalogue ids linked to the spare's mapped components. It
        /// releases and replaces the current cancellation token, so the CheckAndValidateSpares call
        /// that follows uses this new token.
        /// </summary>
        private async Task GetCatalogueIds()
        {            
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var componentIds = GetMappedComponentIds();
            try
            {
                // Calls only with a vessel id and at least one mapped component; otherwise
                // _catalogueIds stays as RefreshAsync left it, which is null.
                if (_selectedVessel != null && !String.IsNullOrWhiteSpace(_selectedVessel.Identifier) && componentIds != null && componentIds.Any())
                {
                    _catalogueIds = await VMService.DataService.PurchasingDataserviceAPI.GetCatIdsFromComponentIds(new GetCatIdsFromComponentIdsRequest { VesselId = _selectedVessel.Identifier, ComponentIds = componentIds }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Validate In Catalogue depends on the ids just loaded, so command states are
            // refreshed here.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Collects the PtrId of each mapped component that has a VaiId and is not deleted. For
        /// example, {VaiId "a", PtrId p1}, {VaiId blank, PtrId p2} and {VaiId "b", deleted, PtrId
        /// p3} give [p1]. It returns an empty list, never null.
        /// </summary>
        private List<string> GetMappedComponentIds()
        {
            var componentIds = new List<string>();
            if (_sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.MappedComponents != null && _sharedObject.Entity.MappedComponents.Any(component => !String.IsNullOrWhiteSpace(component.VaiId) && !component.Deleted))
            {
                _sharedObject.Entity.MappedComponents.Where(component => !String.IsNullOrWhiteSpace(component.VaiId) && !component.Deleted).ToList().ForEach(component => componentIds.Add(component.PtrId));
            }
            return componentIds;
        }

        /// <summary>
        /// Gets the requisition actions.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetRequisitionActions()
        {
            // Five ribbon items in display order. The two basket items are kept in fields so their
            // counts can be updated after this menu exists.
            var actions = new MenuItem();
            MenuItem createRequisition = new MenuItem("Create Requisition", "Create Requisition", "RequisitionGeometry", this.CreateRequisitionCommand)
            {
                DisplaySize = DisplaySize.ExtraLarge
            };
            MenuItem addToPurchaseBasket = new MenuItem("Add To Purchase Basket", "Add To Purchase Basket", "PlusGeometry", this.NavigateAddToPurchaseBasketCommand)
            {
                DisplaySize = DisplaySize.ExtraLarge
            };
            _purchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket", "PurchaseBasketGeometry", this.NavigatePurchaseBasketCommand)
            {
                DisplaySize = DisplaySize.ExtraLarge,
                ShowCount = true,
                Count = this.PurchaseBasketCount
            };
            MenuItem addToLandingBasketMenu = new MenuItem("Add To Landing Basket", "Add To Landing Basket", "PlusGeometry", this.AddToLandingBasketCommand)
            {
                DisplaySize = DisplaySize.ExtraLarge
            };
            _landingBasketMenu = new MenuItem("Landing Basket", "Landing Basket", "PurchaseBasketGeometry", this.NavigateLandingBasketCommand)
            {
                DisplaySize = DisplaySize.ExtraLarge,
                ShowCount = true,
                Count = LandingBasketCount
            };
            actions.Items.Add(createRequisition);
            actions.Items.Add(addToPurchaseBasket);
            actions.Items.Add(_purchaseBasket);
            actions.Items.Add(addToLandingBasketMenu);
            actions.Items.Add(_landingBasketMenu);
            return actions;
        }
        /// <summary>
        /// Needs a vessel id from the header detail; GetVesselHeaderDetail re-raises this command
        /// after loading it.
        /// </summary>
        private bool CanCreateRequisition()
        {
            return this.VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(this.VesselHeaderDetail.VesselId);
        }
        private void CreateRequisition()
        {
            // Opens a new purchase requisition for the vessel and the passed-in component, not in
            // edit mode and not opened at the order line.
            var parameter = new OrderLineParameters(this.NavigationContext)
            {
                VesselId = this.VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(this.VesselHeaderDetail.VesselId) ? this.VesselHeaderDetail.VesselId : null,
                ComponentId = _componentId,
                SystemAreaId = null,
                OrderType = PurchaseOrderType.Purchase,
                OrderNumber = null,
                IsEditMode = false,
                NavigateToOrderLine = false
            };
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameter);
        }
        private bool CanValidateInCatalogue()
        {
            // Needs a security permission, a saved spare (VivId), no linked catalogue item and at
            // least one catalogue id. Once OnSpareValidated links a catalogue item, this turns
            // false.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AEA8B6BF-1E89-471B-A8AF-CF608BB6ACE4").Permission && SharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.VivId) && string.IsNullOrWhiteSpace(SharedObject.CatalogueItemId) && _catalogueIds != null && _catalogueIds.Any();
        }

        private void ValidateInCatalogue()
        {
            // Matches found during the load open the validation view. Otherwise the alert says
            // whether catalogues were missing or simply no matches were found.
            if (_validateResult != null && _validateResult.Any())
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateSparesView(NavigationContext, _validateRequest, _validateResult);
            }
            else if (_catalogueIds == null || !_catalogueIds.Any())
            {
                this.VMService.DialogService.Alert("Catalogue(s) not available to validate");
            }
            else
            {
                this.VMService.DialogService.Alert("No potential matches found to validate");
            }
        }

        /// <summary>
        /// Looks up catalogue matches for this one spare in the found catalogues, first page only.
        /// The result is kept for ValidateInCatalogue, and the call is skipped entirely when there
        /// are no catalogue ids.
        /// </summary>
        private async Task CheckAndValidateSpares()
        {
            AddIsBusy();
            _validateRequest = new ValidateCatalogueRequest
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                CatalogueIds = _catalogueIds,
                ScanType = 2,
                VivIds = new List<string>()
            };
            // Only the current spare id is sent; for a new spare it is empty.
            _validateRequest.VivIds.Add(_selectedSpareId);

            // Null unless the call runs and completes, so a cancelled or skipped call falls
            // through to clearing old matches.
            PagedResponse<List<ValidateCatalogueResponse>> result = null;
            try
            {
                if (_catalogueIds != null && _catalogueIds.Any())
                {
                    // Uses the token created by GetCatalogueIds, which ran just before.
                    result = await VMService.DataService.PurchasingDataserviceAPI.ValidateCatalogue(new CorePagedRequest<ValidateCatalogueRequest>(new PagedRequest() { PageNumber = 1 }, _validateRequest), this.GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A fresh non-empty result replaces the old one. Otherwise any earlier result is
            // dropped, so matches from a previous spare are never offered.
            if (result != null && result.Result != null && result.Result.Any())
            {
                _validateResult = result.Result;
            }
            else if (_validateResult != null)
            {
                _validateResult.Clear();
                _validateResult = null;
            }
        }
        /// <summary>
        /// Rebuilds the tab collection after each load. The general, unique identifier and
        /// attachment tabs are always built; work orders, history, stocktake history and audit log
        /// are added only for an existing spare.
        /// </summary>
        private void InitialiseItems()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            #region Tab Items
            // In view mode nothing is editable. Critical needs its permission key. Unit and
            // technical minimum are editable for a spare with no VivId yet, or with their
            // permission keys. The last argument tells the tab whether the spare already exists.
            this._generalTab = new SparesGeneralTabViewModel(NavigationContext, SelectedVessel, SharedObject, !_isAddSpare)
            {
                VesselCurrency = _vesselCurrency,
                ValueChanged = () => this.UpdateStatus(),
                IsInViewMode = this.IsInViewMode,
                IsStockLevelEnabled = !this.IsInViewMode,
                IsCriticalEnabled = !this.IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A8A94B94-86FF-4C60-AAFB-3CD360891947").Permission,
                IsUnitEnabled = !this.IsInViewMode && (String.IsNullOrWhiteSpace(SharedObject.VivId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C7DA37F3-2D81-48B3-A4CC-1FFB19997AD6").Permission),
                IsTechnicalMinimumEnabled = !this.IsInViewMode && (String.IsNullOrWhiteSpace(SharedObject.VivId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "62D7C196-B07E-4C10-A898-5AE79C47B4D3").Permission),
                NavigateToStocktakeHistoryTab = NavigateToStocktakeHistory
            };
            // Applies the enable flags set in the initializer, so it must come after them.
            this._generalTab.EnableDisableFields();
            _uniqueIdentifierTab = new UniqueIdentifierTabViewModel(NavigationContext, _selectedVessel, SharedObject, ID)
            {
                ValueChanged = () => RaiseCommandChanges()
            };
            // Hidden unless the spare tracks serial numbers; OnTrackSerialNumberChanged updates
            // this later.
            _uniqueIdentifierTab.IsVisible = _sharedObject != null && _sharedObject.TrackSerialNumber;
            // Attachments are keyed by the spare's VivId, which is empty for a new spare until it
            // is saved.
            this._attachmentTab = new SparesAttachmentTabViewModel(NavigationContext, SharedObject.VivId, SharedObject)
            {
                ValueChanged = () => this.RaiseCommandChanges(),
                IsInViewMode = this.IsInViewMode
            };
            this.Items = new TabCollectionViewModel(NavigationContext, true, _generalTab, _uniqueIdentifierTab, this._attachmentTab);
            if (!_isAddSpare)
            {
                // A missing remaining-on-board value is passed as 0.
                this._workOrdersTab = new SparesWorkOrderTabViewModel(NavigationContext, SharedObject.VivId, SharedObject.VesId, SharedObject.RemainingOnBoard.HasValue ? SharedObject.RemainingOnBoard.Value : 0);
                this._historyTab = new SparesHistoryTabViewModel(NavigationContext, SharedObject);
                this._stockHistoryTab = new SparesStocktakeHistoryTabViewModel(NavigationContext, SharedObject.VivId, SharedObject);
                _auditLogTab = new SparesLogTabViewModel(NavigationContext, SharedObject.VivId);
                this.Items.Add(this._workOrdersTab);
                this.Items.Add(this._historyTab);
                this.Items.Add(this._stockHistoryTab);
                this.Items.Add(_auditLogTab);
            }

            #endregion
        }

        /// <summary>
        /// Selects the stocktake history tab if one exists; a spare being added has none.
        /// </summary>
        private void NavigateToStocktakeHistory()
        {
            // Called by the general tab through NavigateToStocktakeHistoryTab; for a new spare the
            // tab is null and nothing happens.
            if (_stockHistoryTab != null)
            {
                _stockHistoryTab.IsSelected = true;
            }
        }
        /// <summary>
        /// Runs whenever the general tab reports a value change: the stock KPIs are recomputed from
        /// the tab's stock details and command states are refreshed.
        /// </summary>
        private void UpdateStatus()
        {
            this.GetSpareStatusList();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// A single Print dropdown holding the spare barcode report and the used list report.
        /// </summary>
        private MenuItem GetActions()
        {
            var actions = new MenuItem();
            var spareReports = new MenuItemDropDownButton("Print", "PrintGeometry",
                new MenuItem("Spare Barcode", "Spare Barcode", "ScannedBarcodeGeometry", this.SpareBarcodeReportCommand, null),
                new MenuItem("Marine Spare Used List Report", "Marine Spare Used List Report", null, SpareUsedListReportCommand, null))
            {
                DisplaySize = DisplaySize.ExtraLarge,
                EllipseSize = 18d
            };
            actions.Items.Add(spareReports);
            return actions;
        }
        /// <summary>
        /// Gets the vessel position.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetVesselPosition(CancellationToken token)
        {
            // Drops the previous position, loads the vessel's current positions and keeps the one
            // with the earliest arrival date.
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    vesselPositions = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { this.SelectedVessel.Identifier }, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            // For example, positions arriving in five days and in two days give the two-day one.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            // With no position, whether none exist or the call was cancelled, a placeholder is
            // built from the vessel id and name instead.
            this.VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, this.NavigationContext) : new VesselPostionViewModel(this.NavigationContext, this.SelectedVessel.Identifier, this.SelectedVessel.DisplayText);
        }

        private void Save()
        {
            // Collects the validity of the general and unique identifier tabs into one flag.
            bool isGeneralTabValid = true;
            foreach (TabItemViewModel item in Items)
            {
                if (item != null)
                {
                    // Exact type comparisons, so only these two tab types are validated here.
                    if (item.GetType() == typeof(SparesGeneralTabViewModel))
                    {
                        // Validate is called before the && so every tab runs its validation and
                        // shows its errors even after an earlier tab failed. For example, general
                        // false then unique true still validates both and ends false.
                        isGeneralTabValid = ((SparesGeneralTabViewModel)item).Validate() && isGeneralTabValid;
                    }
                    else if (item.GetType() == typeof(UniqueIdentifierTabViewModel))
                    {
                        isGeneralTabValid = ((UniqueIdentifierTabViewModel)item).Validate() && isGeneralTabValid;
                    }
                }
                
            }
            // Unique identifier tabs record their save state before the spare is assembled for
            // saving.
            foreach (TabItemViewModel item in Items)
            {
                if (item != null && item is UniqueIdentifierTabViewModel)
                {
                    ((UniqueIdentifierTabViewModel)item).SetSave();
                }
            }
            // Prunes and assembles the spare before its own validation runs below.
            UpdateSharedObject();
            // SharedObject.Validate also runs before the tab result is checked. The save starts
            // only when both pass, and it is not awaited.
            if (SharedObject.Validate() && isGeneralTabValid)
            {
                this.SaveAsync().RunAndForget();
            }
        }

        private void UpdateSharedObject()
        {
            // Prunes rows without ids from locations, mapped components and alternative part
            // numbers, and replaces the entity's barcode list. Then it lets the general tab write
            // its save state.
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.VesselInventoryLocationDetails != null && SharedObject.Entity.VesselInventoryLocationDetails.Any())
                {
                    SharedObject.Entity.VesselInventoryLocationDetails.RemoveAll(x => String.IsNullOrWhiteSpace(x.PilId));
                }
                if (SharedObject.Entity.MappedComponents != null && SharedObject.Entity.MappedComponents.Any())
                {
                    SharedObject.Entity.MappedComponents.RemoveAll(x => String.IsNullOrWhiteSpace(x.VaiId));
                }

                if (SharedObject.Entity.AlternativePartNumberDetails != null && SharedObject.Entity.AlternativePartNumberDetails.Any())
                {
                    SharedObject.Entity.AlternativePartNumberDetails.RemoveAll(x => String.IsNullOrWhiteSpace(x.ApnId));
                }
                // Expects _barcodes to exist, which CopyBarcodes ensures after every load.
                if (_sharedObject.Entity.InventoryBarcodes == null)
                {
                    _sharedObject.Entity.InventoryBarcodes = new List<InventoryBarcode>();
                }
                _sharedObject.Entity.InventoryBarcodes.Clear();
                // Only changed or unsaved barcodes are kept. For example, one unchanged saved
                // barcode, one edited saved barcode and one new barcode give an entity list of
                // two.
                _sharedObject.Entity.InventoryBarcodes.AddRange(_barcodes.Where(code => code.IsDirty || String.IsNullOrWhiteSpace(code.PibId)).ToList().Select(code => code.Entity));
                foreach (TabItemViewModel item in Items)
                {
                    if (item != null && item.GetType() == typeof(SparesGeneralTabViewModel))
                    {
                        ((SparesGeneralTabViewModel)item).SetSave();
                    }
                }
            }
        }

        /// <summary>
        /// The Edit item appears only in view mode, while the barcode item is always present. This
        /// menu is built once per refresh, so after switching to edit mode Edit stays visible but
        /// disables, since CanToggleEdit needs view mode.
        /// </summary>
        private MenuItem GetToggleEditModeButton()
        {
            var actions = new MenuItem();
            if (_isInViewMode)
            {
                MenuItem editMode = new MenuItem("Edit", "Edit", new ResourceIcon("EditGeometry"), this.ToggleEditCommand, null)
                {
                    DisplaySize = DisplaySize.ExtraLarge
                };
                actions.Items.Add(editMode);
            }
            MenuItem barcodeManager = new MenuItem("Barcode", "Barcode", new ResourceIcon("ScannedBarcodeGeometry"), this.OpenBarcodeManagerCommand, null)
            {
                DisplaySize = DisplaySize.ExtraLarge
            };
            actions.Items.Add(barcodeManager);
            return actions;
        }

        /// <summary>
        /// Applies the same enable rules as InitialiseItems, but with view mode off. It updates the
        /// existing tabs rather than rebuilding them.
        /// </summary>
        private void DisableViewMode()
        {
            this.Title = "Edit Part";
            this.IsInViewMode = false;
            if (_generalTab != null)
            {
                _generalTab.IsInViewMode = false;
                _generalTab.IsStockLevelEnabled = true;
                // Unit stays editable for a spare not yet saved; otherwise it needs this
                // permission key.
                _generalTab.IsUnitEnabled = String.IsNullOrWhiteSpace(SharedObject.VivId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C7DA37F3-2D81-48B3-A4CC-1FFB19997AD6").Permission;
                _generalTab.IsCriticalEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A8A94B94-86FF-4C60-AAFB-3CD360891947").Permission;
                _generalTab.IsTechnicalMinimumEnabled = String.IsNullOrWhiteSpace(SharedObject.VivId) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "62D7C196-B07E-4C10-A898-5AE79C47B4D3").Permission;
                _generalTab.EnableDisableFields();
            }
            if (_attachmentTab != null)
            {
                _attachmentTab.IsInViewMode = false;
            }
        }

        private void Confirm(bool? confirmEditMode)
        {
            // A dismissed dialog gives null, and null or false both leave view mode on.
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                this.DisableViewMode();
                this.RaiseCommandChanges();
            }
        }

        private bool CanToggleEdit()
        {
            // Needs view mode and a permission key; it turns false as soon as DisableViewMode
            // runs.
            return IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A66AE81D-EEDD-4372-BB77-E5BA08C2254A").Permission;
        }

        private bool CanOpenBarcodeManager()
        {
            return true;
        }

        private void OpenBarcodeManager()
        {
            // The dialog works on copies of the barcodes and returns its result through
            // SetBarcodes on this instance's ID token.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateManageBarcodeDialog(NavigationContext, GetManageBarcodeParameters());
        }
        private Dictionary<String, Object> GetManageBarcodeParameters()
        {
            // Needs _selectedVessel to be set; ParentId is this instance's ID, which is the token
            // SetBarcodes listens on.
            var parameters = new Dictionary<string, object>{ { "VesselId", _selectedVessel.Identifier},
                { "ParentId", ID},
                { "Barcodes", GetBarcodes() },
                { "IsInViewMode", _isInViewMode} };
            return parameters;
        }
        /// <summary>
        /// Copies each barcode into a new InventoryBarcode, so edits in the dialog do not touch
        /// _barcodes until SetBarcodes merges them. It returns null when there are none.
        /// </summary>
        private List<InventoryBarcode> GetBarcodes()
        {
            if (_barcodes != null && _barcodes.Any())
            {
                List<InventoryBarcode> barcodes = new List<InventoryBarcode>();
                _barcodes.ToList().ForEach(barcode => barcodes.Add(new InventoryBarcode { BarcodeText = barcode.BarcodeText, CreatedBy = barcode.CreatedBy, CreatedOn = barcode.CreatedOn, IsDeleted = barcode.IsDeleted, IsSystemGenerated = barcode.IsSystemGenerated, PibId = barcode.PibId, Remarks = barcode.Remarks, VesselId = barcode.VesselId }));
                return barcodes;
            }
            return null;
        }
        private void NavigatePurchaseBasket()
        {
            // Nothing happens when no vessel is selected.
            if (SelectedVessel != null)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, SelectedVessel.Identifier, null);
            }
        }

        private bool CanOpenAddToPurchaseBasketDialog()
        {
            // Enabled only when a component id came in with the parameters, even though the copy
            // can take its component from the spare's mapped components.
            return !String.IsNullOrWhiteSpace(_componentId);
        }
        /// <summary>
        /// Opens the add to purchase basket dialog.
        /// </summary>
        private void OpenAddToPurchaseBasketDialog()
        {
            // Sends a detached snapshot of the spare to the dialog, not SharedObject itself.
            if (SharedObject != null && SelectedVessel != null)
            {
                var spare = CreateSpareCopy();
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateSpareDetailsAddToPurchaseBasket(NavigationContext, spare);
            }
        }
        /// <summary>
        /// Copies the spare's fields into a search response for the add-to-purchase-basket dialog.
        /// The component comes from GetFirstComponent and the vessel from the selected vessel.
        /// </summary>
        private SearchSparePartResponse CreateSpareCopy()
        {
            var spare = new SearchSparePartResponse
            {
                DrawingPosition = SharedObject.DrawingPosition,
                EstimatedPrice = SharedObject.EstimatedCost,
                IsCertificateRequired = SharedObject.IsCertificateRequired,
                IsConsumable = SharedObject.IsConsumable,
                IsCritical = SharedObject.IsCritical,
                IsDangerousGoods = SharedObject.IsDangerousGoods,
                IsOperationalCritical = SharedObject.IsOperationalCritical,
                IsTechnicalCritical = SharedObject.IsTechnicalCritical,
                MakerReferenceNumber = SharedObject.MakerReferenceNumber,
                MeasurementUnit = SharedObject.MeasurementUnit,
                MinimumReorderLevel = SharedObject.MinimumReorderLevel,
                MinimumStock = SharedObject.MinimumStock,
                OperationalMinimumStock = SharedObject.OperationalMinimumStock,
                ParId = SharedObject.ParId,
                PlateSheetNumber = SharedObject.PlateSheetNumber,
                PtrId = GetFirstComponent(),
                RecommendedROB = SharedObject.RecommendedROB,
                ReconditionedStockValue = SharedObject.RecommendedROB,
                RemainingOnBoard = SharedObject.RemainingOnBoard,
                TechnicalMinimumStock = SharedObject.TechnicalMinimumStock,
                VesselInventoryName = SharedObject.VesselInventoryName,
                VivId = SharedObject.VivId,
                VesId = _selectedVessel.Identifier
            };
            return spare;
        }

        private string GetFirstComponent()
        {
            // The Any check ensures FirstOrDefault below finds a component, so PtrId is read from
            // a real item.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.MappedComponents != null && SharedObject.Entity.MappedComponents.Any(component => !component.Deleted))
            {
                return SharedObject.Entity.MappedComponents.FirstOrDefault(component => !component.Deleted).PtrId;
            }
            // With no usable mapped component, the passed-in component id is used instead.
            return _componentId;
        }
        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        private async Task SaveAsync()
        {
            // Checks for duplicates first. If any are found, it shows them and does not save.
            // Otherwise SharedObject.Save runs, and its SaveExecuted handler, attached in
            // GetSparesData, performs the uploads and closes the view.
            AddIsBusy();
            await CheckDulicateSpareDetail();
            if (DuplicateSpareDetail != null && DuplicateSpareDetail.Any())
            {
                VMService.ModuleNavigationService.Common.NavigateDuplicateSpareDetail(NavigationContext, DuplicateSpareDetail);
            }
            else
            {
                await SharedObject.Save();
            }
            RemoveIsBusy();
        }

        private bool CanSave()
        {
            // Save is enabled by a dirty spare, a dirty navigation context or any dirty attachment
            // item.
            return (_sharedObject != null && _sharedObject.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty) || (_attachmentTab != null && _attachmentTab.Items != null && _attachmentTab.Items.Any(x => x.IsDirty));
        }

        private bool CanSpareBarcodeReport()
        {
            // Needs a vessel and a saved spare id, since both are report parameters.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(_selectedSpareId);
        }
        private void SpareBarcodeReport()
        {
            // Checked again because this may run without going through the command's can-execute.
            if (CanSpareBarcodeReport())
            {
                SpareBarcodeReportAsync().RunAndForget();
            }
        }

        private bool CanSpareUsedListReport()
        {
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(_selectedSpareId);
        }

        private void SpareUsedListReport()
        {
            // Opens the used list report dialog for this spare only.
            PMSNavigationParameter parameters = new PMSNavigationParameter
            {
                VesselId = SelectedVessel.Identifier,
                IsMapSpare = true,
                VivId = _selectedSpareId
            };            
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareUsedListReportDialogView(NavigationContext, parameters);
        }
        /// <summary>
        /// Spares the barcode report asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task SpareBarcodeReportAsync()
        {
            // Loads the spare barcode report definition, sets PDF output, fills the vessel and
            // spare parameters and exports with a progress indicator.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SpareBarcodeReport.GetKeyValue(), token);
                // A missing report definition or a blank vessel id shows a warning instead of
                // exporting.
                if (reportRequest != null && !String.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by name substring; any others keep their
                        // defaults.
                        if (param.ParameterName.Contains("@sVES_ID"))
                            param.ValueToSet = new List<object> { _selectedVessel.Identifier };
                        else if (param.ParameterName.Contains("@sVivId"))
                            param.ValueToSet = new List<object> { _selectedSpareId };
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, ProgressBar, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // The progress indicator is released even when the export fails or is cancelled;
                // its completion handler may already have released it.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            // Discards edits by clearing dirty flags and reloading from the kept parameters, which
            // rebuilds SharedObject from the server.
            AddIsBusy();
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            RemoveIsBusy();
            RefreshAsync(_param).RunAndForget();
        }

        /// <summary>
        /// Determines whether this instance can cancel the specified action.
        /// </summary>      
        /// <returns></returns>
        public bool CanCancel()
        {
            // Unlike CanSave, dirty attachment items alone do not enable Cancel.
            return (_sharedObject != null && _sharedObject.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty);
        }

        /// <summary>
        /// Gets the spare statistics.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetSpareStatistics(CancellationToken token)
        {
            // Loads usage statistics for a saved spare. When there is no spare id or the call is
            // cancelled, an empty statistics view model is shown instead.
            AddIsBusy();
            SpareStatistic result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._selectedSpareId))
                {
                    result = await VMService.DataService.VesselPMSService.GetSpareStatistics(this._selectedSpareId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                SpareStatistics = new SpareStatisticViewModel(result, NavigationContext);
            }
            else
            {
                SpareStatistics = new SpareStatisticViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Gets the spare status list.
        /// </summary>
        private void GetSpareStatusList()
        {
            // Builds four KPI entries in a fixed order, each summing the general tab's stock
            // quantities for one condition: total vessel stock, new, reconditioned and
            // used-or-unknown.
            if (this.SparesStatusList != null)
            {
                // An existing list is cleaned up and then reused, so bindings to SparesStatusList
                // keep the same collection.
                this.SparesStatusList.Cleanup();
            }
            else
            {
                this.SparesStatusList = new SpecialisedObservableCollection<SparesStatusEntity>();
            }
            int newSpareCount = 0;
            int reconditionedSpareCount = 0;
            int usedOrUnknownCount = 0;
            // Before the general tab exists, every count stays 0.
            if (_generalTab != null && _generalTab.StockDetailList != null)
            {
                // Rows without a quantity are skipped. For example, new rows of 3 and 2,
                // reconditioned 1 and no used rows give 6, 5, 1 and 0.
                var newSpareCounts = _generalTab.StockDetailList.Where(x => x.MlaId == InventoryLocationConditionType.New.GetKeyValue() && x.Quantity.HasValue);
                newSpareCount = newSpareCounts != null ? Convert.ToInt32(newSpareCounts.Sum(y => y.Quantity)) : 0;
                var reconditionedSpares = _generalTab.StockDetailList.Where(x => x.MlaId == InventoryLocationConditionType.Reconditioned.GetKeyValue() && x.Quantity.HasValue);
                reconditionedSpareCount = reconditionedSpares != null ? Convert.ToInt32(reconditionedSpares.Sum(y => y.Quantity)) : 0;
                var usedOrUnknownCounts = _generalTab.StockDetailList.Where(x => x.MlaId == InventoryLocationConditionType.UsedOrUnknown.GetKeyValue() && x.Quantity.HasValue);
                usedOrUnknownCount = usedOrUnknownCounts != null ? Convert.ToInt32(usedOrUnknownCounts.Sum(y => y.Quantity)) : 0;
            }
            this.SparesStatusList.Add(new SparesStatusEntity()
            {
                ForegroundColor = KPI.Blue,
                SparesCount = newSpareCount + reconditionedSpareCount + usedOrUnknownCount,
                Statistics = ROBStatisticType.VesselStock
            });
            this.SparesStatusList.Add(new SparesStatusEntity()
            {
                ForegroundColor = KPI.Blue,
                SparesCount = newSpareCount,
                Statistics = ROBStatisticType.New,
            });
            this.SparesStatusList.Add(new SparesStatusEntity()
            {
                ForegroundColor = KPI.Amber,
                SparesCount = reconditionedSpareCount,
                Statistics = ROBStatisticType.Reconditioned,
            });
            this.SparesStatusList.Add(new SparesStatusEntity()
            {
                ForegroundColor = KPI.Grey,
                SparesCount = usedOrUnknownCount,
                Statistics = ROBStatisticType.UsedOrNoValue,
            });
        }

        /// <summary>
        /// Gets the spares data.
        /// </summary>
        /// <param name="cancelToken">The cancel Token.</param>
        private async Task GetSparesData(CancellationToken cancelToken)
        {
            // Has two roles. With no SharedObject it builds one, either from the loaded spare or
            // blank for a new one, and attaches its event hooks. With an existing SharedObject it
            // only refreshes the barcodes from the reloaded spare.
            VesselInventory data = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_selectedSpareId))
                {
                    // Only a saved spare is fetched; for a new spare this awaits nothing, so the
                    // method runs synchronously.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(_selectedSpareId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // RefreshAsync nulls SharedObject first, so a normal load takes this branch.
            // RefreshSparesDataAsync, after barcode generation, takes the else branch.
            if (SharedObject == null)
            {
                if (data != null)
                {
                    this.SharedObject = new VesselInventoryViewModel(data, NavigationContext)
                    {
                        IsValidateVesselStock = true,
                        TrackSerialNumberChanged = () => OnTrackSerialNumberChanged()
                    };
                }
                else
                {
                    data = new VesselInventory { IsConsumable = false, IncludeInStockReport = true, VesId = SelectedVessel != null ? SelectedVessel.Identifier : null };
                    // A new spare gets a blank view model with these defaults and the selected
                    // vessel's id.
                    this.SharedObject = new VesselInventoryViewModel(NavigationContext, false)
                    {
                        IsValidateVesselStock = true,
                        TrackSerialNumberChanged = () => OnTrackSerialNumberChanged()
                    };
                    SharedObject.IsConsumable = false;
                    SharedObject.IncludeInStockReport = true;
                    SharedObject.VesId = SelectedVessel != null ? SelectedVessel.Identifier : null;
                    SharedObject.SetStartMarkDirty();
                }
                // Ensures _barcodes exists, empty when the spare has no barcodes.
                CopyBarcodes();
                this.SharedObject.IsCopied = _isCopied;
                // Every property change on the spare re-evaluates the commands, which is what
                // enables Save and Cancel after an edit.
                this.SharedObject.PropertyChanged += (sender, eventArgs) =>
                {
                    this.RaiseCommandChanges();
                };
                // After a successful save, the spare's VivId is broadcast on the spares token, and
                // the uploads and close run without being awaited.
                this.SharedObject.SaveExecuted += (sender, eventArgs) =>
                {
                    if (eventArgs != null && eventArgs.Data)
                    {
                        Messenger.Default.Send<string>(this.SharedObject.VivId, Constant.SparesToken);
                        SaveAttachments(sender).RunAndForget();
                    }                 
                };
            }
            else
            {
                if (_sharedObject.Entity != null)
                {
                    // Relies on data having loaded; the reloaded barcodes replace the entity's
                    // list and the working copy is rebuilt from them.
                    _sharedObject.Entity.InventoryBarcodes = data.InventoryBarcodes;
                    _sharedObject.SetAssociatedBarcodeCount();
                    CopyBarcodes();
                }
            }
        }
        /// <summary>
        /// Get the component details of the spare
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // Maps the passed-in component onto a new spare only. It needs SharedObject, which
            // exists in time because GetSparesData is listed first in the parallel loads and, for
            // a new spare, builds SharedObject before its first await.
            VesselInventoryEquip mappedComponent = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId) && String.IsNullOrWhiteSpace(_selectedSpareId))
                {
                    mappedComponent = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailByPtrId(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            //Mapping the required component to the spare
            if (mappedComponent != null && SharedObject != null && SharedObject.Entity != null)
            {
                // Replaces any mapped components with just this one.
                SharedObject.Entity.MappedComponents = new List<VesselInventoryEquip>();
                SharedObject.Entity.MappedComponents.Add(mappedComponent);
            }
        }
        /// <summary>
        /// Runs after a successful save. It uploads the general tab's images, the attachment tab's
        /// files and the unique identifier attachments, then saves the barcode, clears dirty flags
        /// and closes.
        /// </summary>
        private async Task SaveAttachments(object sender)
        {
            AddIsBusy();
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel item in Items)
                {
                    if (item.GetType() == typeof(SparesGeneralTabViewModel))
                    {
                        // Images are keyed by the saved VivId, which only exists after the save.
                        await SaveComponentImage(item, SharedObject != null ? SharedObject.VivId : null);
                    }
                    if (item.GetType() == typeof(SparesAttachmentTabViewModel))
                    {
                        var items = (SparesAttachmentTabViewModel)item;
                        // Uploads need attachment items, the vessel id and the saved VivId,
                        // because the files are stored against them.
                        if (items != null && items.Items != null && items.Items.Any() && _vesselHeaderDetail != null && !String.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId) && SharedObject != null && !String.IsNullOrWhiteSpace(SharedObject.VivId))
                        {
                            AddIsBusy();
                            try
                            {
                                await items.Items.UploadAttachments(_vesselHeaderDetail.VesselId, SharedObject.VivId, DocumentCategory.CORE_Parts);
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                                ClearIsBusy();
                            }
                        }
                    }
                    if (item is UniqueIdentifierTabViewModel && sender is VesselInventoryViewModel)
                    {
                        // The sender is the saved spare view model, whose entity carries the saved
                        // ids.
                        await ((UniqueIdentifierTabViewModel)item).UploadAttachments(((VesselInventoryViewModel)sender).Entity);
                    }
                }
            }
            RemoveIsBusy();
            // Runs after the uploads; it only acts for a spare that was just added.
            await SaveBarcode();
            // Clears dirty flags so the close that follows does not see unsaved changes.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }

        private async Task SaveComponentImage(TabItemViewModel item, string sourceId)
        {
            var items = (SparesGeneralTabViewModel)item;
            string vesselId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
            if (items != null && items.ImageCollection != null && items.ImageCollection.Any() && !String.IsNullOrWhiteSpace(vesselId) && !String.IsNullOrWhiteSpace(sourceId))
            {
                AddIsBusy();
                try
                {
                    await items.ImageCollection.UploadAttachments(vesselId, sourceId, DocumentCategory.CORE_Parts);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SaveBarcode()
        {
            // Only a spare added on this screen, now saved with a VivId, gets a generated barcode.
            // The image is rendered locally and uploaded through the document service.
            if (_isAddSpare && SharedObject != null && !String.IsNullOrWhiteSpace(SharedObject.VivId)
                && _vesselHeaderDetail != null && !String.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId))
            {
                // Files go to the Windows downloads folder, or a local documents folder when that
                // is missing, always inside a GenerateBarcode subfolder that is created when
                // needed.
                var directory = Directories.GetWindowsDefaultDownloadsDirectory();
                if (!Directory.Exists(directory))
                {
                    directory = System.IO.Path.Combine(Directories.GetLocalDirectory(), "Shipsure", "Documents");
                }
                directory = System.IO.Path.Combine(directory, "GenerateBarcode");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                StringBuilder qRCodeText = new StringBuilder();
                // The encoded text is a fixed prefix followed by the spare's VivId.
                qRCodeText.Append("SPK" + SharedObject.VivId);
                QrCodeUploadRequest qrCodeItem = new QrCodeUploadRequest();
                qrCodeItem.VesselId = _vesselHeaderDetail.VesselId;
                qrCodeItem.Identifier = SharedObject.VivId;
                qrCodeItem.Title = SharedObject.VesselInventoryName;
                qrCodeItem.QrType = QrCodeType.MarineSpares;
                this.BarcodeText = qRCodeText.ToString();
                // Forces a layout pass on the registered barcode control before its parent Grid is
                // exported as a JPEG.
                barcode.UpdateLayout();
                Grid qRCodeGrid = barcode.ParentOfType<Grid>();
                if (qRCodeGrid != null)
                {
                    // The file is named after the VivId; GetNextFileName picks a numbered name
                    // when that file already exists.
                    string barcodeFile = (!string.IsNullOrWhiteSpace(SharedObject.VivId) ? SharedObject.VivId : "Code") + ".jpeg";
                    string filename = GetNextFileName(System.IO.Path.Combine(directory, barcodeFile));
                    qRCodeGrid.ExportToImage(filename, new JpegBitmapEncoder());
                    // ReadStream copies the file into the request and closes the stream.
                    var fileStream1 = System.IO.File.OpenRead(filename);
                    qrCodeItem.Mimetypestring = "image/jpeg";
                    qrCodeItem.FileSize = Convert.ToInt32(fileStream1.Length);
                    qrCodeItem.ByteStream = ReadStream(fileStream1);
                    System.Threading.Thread.Sleep(20);
                }
                // The upload is attempted even when no parent Grid was found, in which case no
                // image bytes are attached.
                if (qrCodeItem != null)
                {
                    bool isSuccess = false;                    
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    try
                    {
                        // Any exception leaves isSuccess false, so no success message is shown.
                        isSuccess = await VMService.DataService.DocumentService.UploadQrCodes(new List<QrCodeUploadRequest> { qrCodeItem }, token);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // RemoveIsBusy is called here with no AddIsBusy earlier in this method.
                        RemoveIsBusy();
                    }
                    if (isSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Barcode generated successfully.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first free name by inserting a number before the extension. For example,
        /// when a.jpeg and a(1).jpeg both exist, it tries a(1).jpeg and then returns a(2).jpeg.
        /// </summary>
        private string GetNextFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + (++i) + ")" + extension);
                else
                    fileName = fileName.Replace("(" + (i) + ")" + extension, "(" + (++i) + ")" + extension);
            }
            return fileName;
        }
        private Byte[] ReadStream(Stream bytesStream)
        {
            // Copies the stream in 4096-byte chunks until Read returns 0, then closes both
            // streams. ToArray still works on a closed MemoryStream.
            MemoryStream ms = new MemoryStream();
            using (ms)
            {
                byte[] buffer = new byte[4096];
                int count;
                while ((count = bytesStream.Read(buffer, 0, 4096)) > 0)
                {
                    ms.Write(buffer, 0, count);
                }
                ms.Close();
                bytesStream.Close();
                return ms.ToArray();
            }
        }

        private void CreateProgess()
        {
            // Creates the indicator only once and subscribes so it releases itself when progress
            // completes.
            if (this.ProgressBar == null)
            {
                this.ProgressBar = new ProgressIndicator();
                this.ProgressBar.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Releases the indicator when the export reports completion.
            this.CleanupProgess();
        }

        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            // Reuses the same header view model across refreshes and only changes its vessel id
            // before reloading.
            if (VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                // The currency is cached for the tabs and the stock ageing report.
                _vesselCurrency = VesselHeaderDetail.VesselDetail.VesselCurrency;
                if (_selectedVessel != null)
                {
                    // Replaces the vessel's display text with the loaded name, which the vessel
                    // position fallback and later parameters use.
                    _selectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
                }
            }
            // Create Requisition depends on the header's vessel id, so its state is refreshed once
            // the header is loaded.
            if (_createRequisitionCommand != null)
            {
                _createRequisitionCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {                
                // Setting the property also announces the badge visibility when the count changes.
                PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(SelectedVessel.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Updates the menu badge only if the requisition menu has already been built.
            if (_purchaseBasket != null)
            {
                _purchaseBasket.Count = PurchaseBasketCount;
            }
        }

        private void OnSpareValidated(ValidateCatalogueResponse catalogue)
        {
            // Copies the chosen catalogue item's name, plate sheet, drawing position, maker
            // reference and id onto the spare, then tells the spare and general tab to update.
            // Setting the catalogue id turns Validate In Catalogue off.
            if (_sharedObject != null && _sharedObject.Entity != null && catalogue != null)
            {
                _sharedObject.Entity.VesselInventoryName = catalogue.CatalogueItemName;
                _sharedObject.Entity.PlateSheetNumber = catalogue.CataloguePlateSheetNumber;
                _sharedObject.Entity.DrawingPosition = catalogue.CatalogueDrawingPosition;
                _sharedObject.Entity.MakerReferenceNumber = catalogue.CatalogueMakerReference;
                _sharedObject.Entity.CatalogueItemId = catalogue.CatalogueItemId;
                _sharedObject.OnPropertiesUpdated();
                if (_generalTab != null)
                {
                    _generalTab.OnSpareValidated();
                }
            }
        }
        /// <summary>
        /// Ignores the flag and always reloads the count after replacing the current cancellation
        /// token.
        /// </summary>
        private void UpdatePurchaseBasketCount(bool obj)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            this.GetPurchaseBasketCount(token).RunAndForget();
        }

        private async Task CheckDulicateSpareDetail()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<DuplicateSpareDetailResponse> response = null;
            AddIsBusy();
            DuplicateSpareDetailRequest request = new DuplicateSpareDetailRequest
            {
                VesselId = SharedObject.VesId,
                VivId = SharedObject.VivId,
                PartName = SharedObject.VesselInventoryName,
                MakerReferenceNumber = SharedObject.MakerReferenceNumber

            };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDuplicateSpareDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty response becomes the duplicate list that stops the save; anything else,
            // including cancellation, clears the list so the save proceeds.
            if (response != null && response.Any())
            {
                DuplicateSpareDetail = response.Select(x => new DuplicateSpareDetailResponseViewModel(x, this.NavigationContext)).ToList();
            }
            else
            {
                DuplicateSpareDetail = null;
            }
        }
        /// <summary>
        /// Gets the spares other actions.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetOtherActions()
        {
            // Usage history and the stock ageing report are offered only for a saved spare;
            // otherwise the menu is empty.
            var actions = new MenuItem();
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VivId))
            {
                MenuItem usageHistory = new MenuItem("Usage History", "Usage History", "ViewGeometry", SpareUsageHistoryCommand) { DisplaySize = DisplaySize.ExtraLarge };
                MenuItem stockAgeingReport = new MenuItem("Stock Ageing Report", "Stock Ageing Report", "ReportFromGeometry", StockAgeingReportCommand) { DisplaySize = DisplaySize.ExtraLarge };
                actions.Items.Add(usageHistory);
                actions.Items.Add(stockAgeingReport);
            }
            return actions;
        }
        private bool CanNavigateUsageHistory()
        {
            // Only needs a spare; the menu item using it exists only for a saved one.
            return SharedObject != null;
        }

        private void NavigateUsageHistory()
        {
            // The usage history view receives the VivId and a minimal spare holding only the name
            // and maker reference.
            var sharedObject = new SearchSparePartResponseViewModel(new SearchSparePartResponse { VesselInventoryName = SharedObject.VesselInventoryName, MakerReferenceNumber = SharedObject.MakerReferenceNumber }, NavigationContext);
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                {"VesselInventoryId", SharedObject.VivId },
                {"SelectedSpare", sharedObject }
            };
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateUsageHistory(NavigationContext, param);
        }

        private void NavigateStockAgeingReport()
        {
            // The report receives the whole spare view model and the cached vessel currency.
            Dictionary<string, object> sparesParams = new Dictionary<string, object>
            {
                { "SharedObject", SharedObject },
                { "CurrencyName", _vesselCurrency}
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateStockAgeingReport(NavigationContext, sparesParams);
        }

        private void CopyBarcodes()
        {
            // Rebuilds the working barcode collection from the entity, or makes an empty one, so
            // _barcodes is never null after a load.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.InventoryBarcodes != null && SharedObject.Entity.InventoryBarcodes.Any())
            {
                _barcodes = new SpecialisedObservableCollection<InventoryBarcodeViewModel>(NavigationContext, SharedObject.Entity.InventoryBarcodes.Select(code => new InventoryBarcodeViewModel(code, NavigationContext)));
            }
            else
            {
                _barcodes = new SpecialisedObservableCollection<InventoryBarcodeViewModel>(NavigationContext);
            }
        }

        private void SetBarcodes(List<InventoryBarcode> barcodes)
        {
            // Merges the barcode manager's reply. Saved barcodes, matched by PibId, take the
            // returned deleted flag, remarks and text. All unsaved local barcodes are removed and
            // the unsaved ones from the reply are added.
            if (barcodes != null && barcodes.Any())
            {
                if (_barcodes != null && _barcodes.Any(code => !String.IsNullOrWhiteSpace(code.PibId) && barcodes.Any(barcode => code.PibId == barcode.PibId)))
                {
                    foreach (var barcode in _barcodes.Where(code => !String.IsNullOrWhiteSpace(code.PibId) && barcodes.Any(item => code.PibId == item.PibId)))
                    {
                        var updatedCode = barcodes.FirstOrDefault(code => code.PibId == barcode.PibId);
                        barcode.IsDeleted = updatedCode.IsDeleted;
                        barcode.Remarks = updatedCode.Remarks;
                        barcode.BarcodeText = updatedCode.BarcodeText;
                    }
                }
                // The reply is authoritative for unsaved barcodes. For example, local unsaved X
                // and Y with a reply holding unsaved Y and Z end with Y and Z.
                var removableBarcodesList = _barcodes.Where(code => String.IsNullOrWhiteSpace(code.PibId)).ToList();
                _barcodes.RemoveRange(removableBarcodesList);
                if (barcodes.Any(barcode => String.IsNullOrWhiteSpace(barcode.PibId)))
                {
                    barcodes.Where(barcode => String.IsNullOrWhiteSpace(barcode.PibId)).ToList().ForEach(code => _barcodes.Add(new InventoryBarcodeViewModel(code, NavigationContext)));
                }
            }
             
            // The spare is marked dirty even for an empty reply, so Save becomes available.
            SharedObject.AddIsDirty();
            RaiseCommandChanges();
        }

        private bool CanNavigateAddToLandingBasket()
        {
            // Only a saved spare can be added, since the basket is given its VivId.
            return SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VivId);
        }

        private void NavigateAddToLandingBasket()
        {
            // Adds just this spare, tagged with the vessel stocks UI source and this instance's ID
            // as ParentId.
            var parameter = new LandingBasketNavigationParameter
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = ID,
                MlaIdUISource = LandingBasketUISource.VesselStocks.GetKeyValue(),
                VivIds = new List<string> { SharedObject.VivId }
            };
            VMService.ModuleNavigationService.Common.NavigateToAddToLandingBasketView(NavigationContext, parameter);
        }

        private async Task GetLandingBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _landingBasketCount = await VMService.DataService.VesselPMSService.GetLandingBasketCount(SelectedVessel.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_landingBasketMenu != null)
            {
                _landingBasketMenu.Count = _landingBasketCount;
            }
        }

        private bool CanNavigateLandingBasket()
        {
            // Needs a selected vessel with an id.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void NavigateLandingBasket()
        {
            // ParentId is this instance's ID, the prefix its landing basket message registrations
            // use. The flag lets the basket request a landing form.
            var parameter = new LandingBasketNavigationParameter
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = ID,
                CreateLandingFormFlag = true
            };
            VMService.ModuleNavigationService.Common.NavigateToLandingBasketView(NavigationContext, parameter);
        }

        private void UpdateLandingBasketCount(bool refreshLandingBasketCount)
        {
            // Reloads only when the flag is true; the count task is not awaited.
            if (refreshLandingBasketCount)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                _ = GetLandingBasketCount(token);
            }
        }

        private void CreateLandingForm(List<LandingFormItemDetail> landingItems)
        {
            // Opens the landing form for the items returned on this instance's create-landing-form
            // token.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandingFormStartView(NavigationContext, new LandingFormNavigationParameter
            {
                ParentId = ID,
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                SelectedVessel = SelectedVessel,
                LandingItems = landingItems
            });
        }

        private void UpdateLandingBasketCountAndOpenLandingBasket(bool refreshLandingBasketCountAndOpenLandingBasket)
        {
            UpdateLandingBasketCount(refreshLandingBasketCountAndOpenLandingBasket);
            // Opens the landing basket whatever the flag is; only the count reload depends on it.
            NavigateLandingBasket();
        }

        private async Task GetConsumableGradeDetail(CancellationToken cancelToken)
        {
            // Needs a saved spare and a vessel id. When nothing is returned, the existing
            // consumable detail is left unchanged.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VivId) && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                ConsumableGradeDetail response = null;
                try
                {
                    response = await VMService.DataService.VesselPMSService.GetConsumableGradeDetailByVivId(SharedObject.VivId, SelectedVessel.Identifier, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                if (response != null)
                {
                    SharedObject.LubeOilConsumableDetail = new ConsumableGradeDetailViewModel(response, NavigationContext);
                }
            }
        }
        private void GenerateSpareBarcode()
        {
            // Starts the generation without awaiting it.
            GenerateSpareBarcodeAsync().RunAndForget();
        }
        private async Task GenerateSpareBarcodeAsync()
        {
            // Renders the barcode the same way as SaveBarcode, but for any saved spare. It sends
            // the image through SaveSparesBarcodeDetail and reloads the barcodes on success.
            if (SharedObject != null && !String.IsNullOrEmpty(SharedObject.VivId) && VesselHeaderDetail != null && !String.IsNullOrWhiteSpace(VesselHeaderDetail.VesselId))
            {
                var directory = Directories.GetWindowsDefaultDownloadsDirectory();
                if (!Directory.Exists(directory))
                {
                    directory = System.IO.Path.Combine(Directories.GetLocalDirectory(), "Shipsure", "Documents");
                }
                directory = System.IO.Path.Combine(directory, "GenerateBarcode");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                StringBuilder qRCodeText = new StringBuilder();
                qRCodeText.Append("SPK" + SharedObject.VivId);
                BarcodeGenerationRequest req = new BarcodeGenerationRequest();
                req.VesId = VesselHeaderDetail.VesselId;
                req.VivId = SharedObject.VivId;
                this.BarcodeText = qRCodeText.ToString();
                // Lays out the registered barcode control before its parent Grid is exported.
                barcode.UpdateLayout();
                Grid qRCodeGrid = barcode.ParentOfType<Grid>();
                if (qRCodeGrid != null)
                {
                    string barcodeFile = (!string.IsNullOrWhiteSpace(SharedObject.VivId) ? SharedObject.VivId : "Code") + ".jpeg";
                    string filename = GetNextFileName(System.IO.Path.Combine(directory, barcodeFile));
                    qRCodeGrid.ExportToImage(filename, new JpegBitmapEncoder());
                    var fileStream1 = System.IO.File.OpenRead(filename);
                    req.ByteStream = ReadStream(fileStream1);
                    System.Threading.Thread.Sleep(20);
                }
                // The request is always built above, so it is sent even when no Grid was found,
                // then without image bytes.
                if (req != null)
                {
                    AddIsBusy();
                    UpdateResponse<bool> response = null;
                    try
                    {
                        ReleaseCurrentCancelationToken();
                        var token = GetCurrentCancellationToken();
                        response = await VMService.DataService.SSMarineAPI.SaveSparesBarcodeDetail(req, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Only a true result counts as success; a false, missing or cancelled response
                    // shows the failure warning.
                    if (response != null && response.Result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Barcode generated successfully.");
                        // Reloads the barcodes so the newly generated one appears in the working
                        // copy.
                        RefreshSparesData();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Barcode generation failed.");                        
                    }
                }
            }
        }
        private void RefreshSparesData()
        {
            RefreshSparesDataAsync().RunAndForget();
        }
        private async Task RefreshSparesDataAsync()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                await GetSparesData(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void CleanupProgess()
        {
            // Unsubscribes before dropping the reference, so a later completion cannot call back
            // into this instance.
            if (this.ProgressBar != null)
            {
                this.ProgressBar.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.ProgressBar = null;
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters the message handlers registered with these tokens, then releases child
            // view models, menus and cached commands before the base cleanup.
            Messenger.Default.Unregister<bool>(this, "RefreshPurchaseBasketCountToken", UpdatePurchaseBasketCount);
            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, "SpareValidatedToken", OnSpareValidated);
            Messenger.Default.Unregister<List<InventoryBarcode>>(this, ID, SetBarcodes);
            Messenger.Default.Unregister<bool>(this, ID + "RefreshLandingBasketCountToken", UpdateLandingBasketCount);
            Messenger.Default.Unregister<List<LandingFormItemDetail>>(this, ID + "CreateLandingFormToken", CreateLandingForm);
            Messenger.Default.Unregister<bool>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", UpdateLandingBasketCountAndOpenLandingBasket);

            // Clears the static control reference, which affects every instance of this view
            // model.
            if (barcode != null)
            {
                barcode = null;
            }
            // Clears the kept parameters, so a later duplicate-spare message refreshes with null
            // and loads nothing.
            if (_param != null)
            {
                _param.Clear();
                _param = null;
            }

            CleanupProgess();            
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (SparesStatusList != null)
            {
                SparesStatusList.Cleanup();
                SparesStatusList = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            // The tab view models are also cleaned up through their fields after the collection.
            if (_generalTab != null)
            {
                _generalTab.Cleanup();
                _generalTab = null;
            }
            if (_uniqueIdentifierTab != null)
            {
                _uniqueIdentifierTab.Cleanup();
                _uniqueIdentifierTab = null;
            }
            if (_workOrdersTab != null)
            {
                _workOrdersTab.Cleanup();
                _workOrdersTab = null;
            }
            if (_cancelCommand != null)
            {
                this._cancelCommand = null;
            }
            if (_saveCommand != null)
            {
                this._saveCommand = null;
            }
            if (_createRequisitionCommand != null)
            {
                this._createRequisitionCommand = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_historyTab != null)
            {
                _historyTab.Cleanup();
                _historyTab = null;
            }
            if (_attachmentTab != null)
            {
                _attachmentTab.Cleanup();
                _attachmentTab = null;
            }
            if (_toggleEditModeButton != null)
            {
                _toggleEditModeButton.Cleanup();
                _toggleEditModeButton = null;
            }
            if (_auditLogTab != null)
            {
                _auditLogTab.Cleanup();
                _auditLogTab = null;
            }
            if (_requisitionActions != null)
            {
                _requisitionActions.Cleanup();
                _requisitionActions = null;
            }
            if (_purchaseBasket != null)
            {
                _purchaseBasket.Cleanup();
                _purchaseBasket = null;
            }
            if (_catalogueIds != null)
            {
                _catalogueIds.Clear();
                _catalogueIds = null;
            }
            if (_validateRequest != null)
            {
                _validateRequest = null;
            }
            if (_validateResult != null)
            {
                _validateResult.Clear();
                _validateResult = null;
            }
            if (DuplicateSpareDetail != null)
            {
                DuplicateSpareDetail.Clear();
                DuplicateSpareDetail = null;
            }
            if (_barcodes != null)
            {
                _barcodes.Cleanup();
                _barcodes = null;
            }
            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }
            if (_landingBasketMenu != null)
            {
                _landingBasketMenu.Cleanup();
                _landingBasketMenu = null;
            }
            this._toggleEditCommand = null;
            this._navigateAddToPurchaseBasketCommand = null;
            this._validateInCatalogueCommand = null;
            this._openBarcodeManagerCommand = null;
            this._spareBarcodeReportCommand = null;
            this._spareUsageHistoryCommand = null;
            this._stockAgeingReportCommand = null;
            this._addToLandingBasketCommand = null;
            this._navigateLandingBasketCommand = null;
            this._generateSpareBarcodeCommand = null;            
            // Base cleanup runs last, after this instance's own resources are released.
            base.Cleanup();
        }
        /// <summary>
        /// Standard attached-property setter, used by a view to register its barcode control.
        /// </summary>
        public static void SetBarcode(DependencyObject element, RadBarcode128 value)
        {
            element.SetValue(BarcodeProperty, value);
        }

        public static RadBarcode128 GetBarcode(DependencyObject element)
        {
            // Standard attached-property getter.
            return (RadBarcode128)element.GetValue(BarcodeProperty);
        }

        public static void OnBarcodeChanged(DependencyObject selectedItem, DependencyPropertyChangedEventArgs args)
        {
            // Stores the element the property was set on, not the new value; it becomes null when
            // that element is not a RadBarcode128. WPF calls this only when the value changes.
            barcode = selectedItem as RadBarcode128;
        }
        #endregion
    }
}
