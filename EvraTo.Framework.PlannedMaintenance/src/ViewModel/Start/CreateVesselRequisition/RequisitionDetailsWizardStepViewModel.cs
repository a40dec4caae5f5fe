/*
 * Drives the requisition-details step of the vessel requisition wizard: it collects account code,
 * project, order priority with reason, department, spare part type, expected delivery date and
 * port, and for service orders the service description, certificates, accessory work and hazards.
 * The constructor seeds the step from the shared wrapper, then FillDropdownsAsync loads
 * departments, spare part types, default home ports and the add-port-call permission in parallel,
 * restores an edited or copied order and finally sets _isInitialLoad. Property setters cascade
 * into async helpers (position reload, port header, priority reasons), and these write port fields
 * back into SharedData as the user picks. GoNext copies the final selections into SharedData, and
 * CanGoNext gates it on the mandatory fields.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class RequisitionDetailsWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Private Members

        /// <summary>
        /// Spare part type id taken from the vessel client portfolio of the accounting company;
        /// SetSparePartType uses it as the default and to decide whether the picker stays enabled.
        /// </summary>
        private string _sparePartTypeId;
        /// <summary>
        /// Stays false until FillDropdownsAsync has finished restoring or defaulting values, so
        /// setters fired during loading neither mark the step dirty nor reload positions.
        /// </summary>
        private bool _isInitialLoad = false;
        /// <summary>
        /// Cache of the priority justification reasons for both lookup codes; fetched once, then
        /// filtered per priority on each change.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _priorityReasonsData;
        /// <summary>
        /// Cache of the order priority alert messages; fetched once and reused for every Urgent or
        /// Critical selection.
        /// </summary>
        private List<MaintenanceAttributeLookup> _orderPriorityMessages;
        /// <summary>
        /// Parameter object shared with the service browser; it carries the vessel, the component,
        /// the service selection callback and the marketplace token and texts.
        /// </summary>
        private OrderLineParameters _orderLineParameters;
        /// <summary>
        /// Service returned by the service browser callback; GetServiceDetails reads its inventory
        /// and component ids.
        /// </summary>
        private ServicesForOrderResponseViewModel _selectedService;
        /// <summary>
        /// Header details last loaded for the selected service; copied into
        /// SharedData.ServiceDetails when not null.
        /// </summary>
        private VesselServiceRequest _serviceDetails;
        /// <summary>
        /// Set by GetPermissions and read by CanAddNewPort; false until the permission call returns
        /// a matching granted control.
        /// </summary>
        private bool _hasCreatePortCallPermission;

        #endregion

        #region Public Properties

        private bool _isSparePartTypeEnabled;

        /// <summary>
        /// Turned on by SetSparePartType when the stored type differs from the portfolio default or
        /// when no default exists; it is never turned off here.
        /// </summary>
        public bool IsSparePartTypeEnabled
        {
            get { return _isSparePartTypeEnabled; }
            set { Set(() => IsSparePartTypeEnabled, ref _isSparePartTypeEnabled, value); }
        }

        private DateTime? _deliveryDate;

        public DateTime? DeliveryDate
        {
            get { return _deliveryDate; }
            set
            {
                // After loading, a new date means the ports that were valid for the old date may
                // no longer apply, so the position list is reloaded when the position mode is
                // active.
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    // A cleared date is ignored here, so only a real date reloads positions or
                    // marks the step dirty.
                    if (_isInitialLoad && DeliveryDate.HasValue)
                    {
                        if (_positionSelected)
                        {
                            _ = GetPositionListAsync();
                        }
                        AddIsDirty();
                    }
                }
                // Runs even when the value did not change, so the wizard buttons re-evaluate
                // CanGoNext on every assignment.
                RaiseCommandChanges();
            }
        }

        private AccountCodeLookupControlViewModel _accountLookupControl;

        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        private MarineProjectLookupControlViewModel _projectLookupControl;

        public MarineProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set { Set(() => ProjectLookupControl, ref _projectLookupControl, value); }
        }

        private List<PurchaseOrderPriority> _orderPriorityList;

        public List<PurchaseOrderPriority> OrderPriorityList
        {
            get { return _orderPriorityList; }
            set { Set(() => OrderPriorityList, ref _orderPriorityList, value); }
        }

        private PurchaseOrderPriority? _selectedOrderPriority;

        public PurchaseOrderPriority? SelectedOrderPriority
        {
            get { return _selectedOrderPriority; }
            set
            {
                if (Set(() => SelectedOrderPriority, ref _selectedOrderPriority, value))
                {
                    // Refreshes ShowPriorityReason and the reason list before the dirty mark and
                    // command refresh, so CanGoNext sees the new reason requirement.
                    OnSelectedOrderPriorityChanged();
                    if (_isInitialLoad)
                        AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _departmentList;

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        private Lookup _selectedDepartment;

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // Command state is refreshed only after loading; the department plays no part in
                // CanGoNext anyway.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value) && _isInitialLoad)
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private List<CertificateRequired> _certificatesRequired;

        public List<CertificateRequired> CertificatesRequired
        {
            get { return _certificatesRequired; }
            set { Set(() => CertificatesRequired, ref _certificatesRequired, value); }
        }

        private string _orderServiceDetailsHeader;

        public string OrderServiceDetailsHeader
        {
            get { return _orderServiceDetailsHeader; }
            set { Set(() => OrderServiceDetailsHeader, ref _orderServiceDetailsHeader, value); }
        }

        private string _expectedDeliveryServiceLocationHeader;

        public string ExpectedDeliveryServiceLocationHeader
        {
            get { return _expectedDeliveryServiceLocationHeader; }
            set { Set(() => ExpectedDeliveryServiceLocationHeader, ref _expectedDeliveryServiceLocationHeader, value); }
        }

        private bool _isService;
        public bool IsService
        {
            get { return _isService; }
            set { Set(() => IsService, ref _isService, value); }
        }

        /// <summary>
        /// Compares the component warranty date with today. For example, a warranty date of
        /// tomorrow gives NoWarrantyDate, while a date of today or earlier gives WarrantyExpired; a
        /// missing wrapper, component or date also gives NoWarrantyDate.
        /// </summary>
        public KPI DeliveryDateExpired
        {
            get
            {
                return (SharedData == null || SharedData.ComponentDetails == null || !SharedData.ComponentDetails.WarrantyDate.HasValue
                    ? KPI.NoWarrantyDate
                    : (SharedData.ComponentDetails.WarrantyDate.Value.Date > DateTime.Now.Date ? KPI.NoWarrantyDate : KPI.WarrantyExpired));
            }
        }

        /// <summary>
        /// Reads SharedData with no null check, so it needs the wrapper the main constructor
        /// guarantees.
        /// </summary>
        public bool IsHierarchyVisible
        {
            get { return IsService || SharedData.OrderType == PurchaseOrderType.Consumables; }
        }

        private string _serviceDescription;
        public string ServiceDescription
        {
            get { return _serviceDescription; }
            set
            {
                if (Set(() => ServiceDescription, ref _serviceDescription, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<HazardIdentificationImageViewModel> _hazardIdentificationList;
        public SpecialisedObservableCollection<HazardIdentificationImageViewModel> HazardIdentificationList
        {
            get { return _hazardIdentificationList; }
            set { Set(() => HazardIdentificationList, ref _hazardIdentificationList, value); }
        }

        /// <summary>
        /// Counts selected accessory work items; it is re-raised from AccessoryWorkPropertyChanged
        /// whenever any item changes, and it is 0 when the wrapper or the list is missing.
        /// </summary>
        public int AccessoryWorkListSelectedCount
        {
            get
            {
                return SharedData != null && SharedData.AccessoryWorkList != null
                    ? SharedData.AccessoryWorkList.Count(x => x.IsAccessoryWorkSelected)
                    : 0;
            }
        }

        private List<SparePartType> _sparePartTypeList;
        public List<SparePartType> SparePartTypeList
        {
            get { return _sparePartTypeList; }
            set { Set(() => SparePartTypeList, ref _sparePartTypeList, value); }
        }

        private SparePartType _selectedSparePartType;
        public SparePartType SelectedSparePartType
        {
            get { return _selectedSparePartType; }
            set
            {
                // Only a real change pushes the new id and name into SharedData via
                // OnSelectedSparePartTypeChanged; SetSparePartType writes the backing field
                // directly to avoid this path.
                if (Set(() => SelectedSparePartType, ref _selectedSparePartType, value))
                {
                    OnSelectedSparePartTypeChanged();
                }
            }
        }

        public string SparePartTypeLabel
        {
            // The same picker holds consumable qualities for consumables orders and spare part
            // types for every other order type.
            get { return SharedData.OrderType == PurchaseOrderType.Consumables ? "Consumable Quality" : "Spare Part Type"; }
        }

        private SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail> _priorityReasons;
        public SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail> PriorityReasons
        {
            get { return _priorityReasons; }
            set { Set(() => PriorityReasons, ref _priorityReasons, value); }
        }

        private PurchasingAttributeLookupCodeDetail _selectedPriorityReason;
        public PurchasingAttributeLookupCodeDetail SelectedPriorityReason
        {
            get { return _selectedPriorityReason; }
            set { Set(() => SelectedPriorityReason, ref _selectedPriorityReason, value); }
        }

        private bool _showPriorityReason;
        /// <summary>
        /// Read-only; OnSelectedOrderPriorityChanged sets the backing field and raises the change
        /// itself, and CanGoNext requires a reason and justification while it is true.
        /// </summary>
        public bool ShowPriorityReason
        {
            get { return _showPriorityReason; }
        }

        private string _orderPriorityMessage;
        /// <summary>
        /// Read-only; GetOrderPriorityMessages fills the backing field for Urgent or Critical
        /// priorities and raises the change.
        /// </summary>
        public string OrderPriorityMessage
        {
            get { return _orderPriorityMessage; }
        }

        private SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;
        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList
        {
            get { return _vesselPositionList; }
            set { Set(() => VesselPositionList, ref _vesselPositionList, value); }
        }

        private VesselPositionLookupViewModel _selectedPort;
        public VesselPositionLookupViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                // Choosing a port call from the position list also takes its FromDate as the
                // delivery date.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    // Forcing IsPortSelected to false first means the later switch to true always
                    // raises a change, so OnSelectedPortChanged runs for every non-null port even
                    // when a port was already selected.
                    IsPortSelected = false;
                    if (_isInitialLoad)
                        AddIsDirty();
                    RaiseCommandChanges();
                    if (SelectedPort != null)
                    {
                        // The date is written to the field, not the property, so this does not
                        // trigger the position reload in DeliveryDate's setter, which would clear
                        // the list this port came from.
                        _deliveryDate = SelectedPort.FromDate;
                        RaisePropertyChanged(() => DeliveryDate);
                        IsPortSelected = true;
                    }
                    else
                    {
                        IsPortSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Starts true, so a new requisition opens in the vessel position mode rather than the
        /// default home port mode.
        /// </summary>
        private bool _positionSelected = true;
        public bool PositionSelected
        {
            get { return _positionSelected; }
            set
            {
                // Fire-and-forget: switching to position mode clears the home port and reloads
                // positions asynchronously.
                if (Set(() => PositionSelected, ref _positionSelected, value))
                {
                    _ = OnPositionSelectionChangedAsync();
                }
            }
        }

        private bool _defaultPortSelection;
        public bool DefaultPortSelection
        {
            get { return _defaultPortSelection; }
            set
            {
                if (Set(() => DefaultPortSelection, ref _defaultPortSelection, value))
                {
                    // Only switching the home port mode on resets state; switching it off leaves
                    // the date and selections as they are.
                    if (_defaultPortSelection)
                    {
                        // Resets the date to today and clears the chosen port call and its header
                        // through the backing fields, so no position reload or port-change handler
                        // runs from these writes.
                        _deliveryDate = DateTime.Today.Date;
                        RaisePropertyChanged(() => DeliveryDate);
                        if (_selectedPort != null)
                        {
                            _selectedPort = null;
                            RaisePropertyChanged(() => SelectedPort);
                        }
                        if (_portHeader != null)
                        {
                            _portHeader = null;
                            RaisePropertyChanged(() => PortHeader);
                        }
                        IsPortSelected = false;
                    }
                }
            }
        }

        private bool _isPortSelected;
        public bool IsPortSelected
        {
            get { return _isPortSelected; }
            set
            {
                // Every change, in either direction, starts OnSelectedPortChanged without awaiting
                // it, which reloads the port header and rewrites the port fields of SharedData.
                if (Set(() => IsPortSelected, ref _isPortSelected, value))
                {
                    _ = OnSelectedPortChanged();
                }
            }
        }

        private List<DefaultHomePortResponseViewModel> _defaultHomePortList;
        public List<DefaultHomePortResponseViewModel> DefaultHomePortList
        {
            get { return _defaultHomePortList; }
            set { Set(() => DefaultHomePortList, ref _defaultHomePortList, value); }
        }

        private DefaultHomePortResponseViewModel _selectedHomePort;
        public DefaultHomePortResponseViewModel SelectedHomePort
        {
            get { return _selectedHomePort; }
            set
            {
                if (Set(() => SelectedHomePort, ref _selectedHomePort, value))
                {
                    // Same false-then-true toggle as SelectedPort, so each non-null home port
                    // reaches OnSelectedPortChanged.
                    IsPortSelected = false;
                    if (SelectedHomePort != null)
                    {
                        IsPortSelected = true;
                    }
                    else
                    {
                        IsPortSelected = false;
                    }
                }
            }
        }

        private PortPlanningHeaderDetailViewModel _portHeader;
        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get { return _portHeader; }
            set { Set(() => PortHeader, ref _portHeader, value); }
        }

        private string _marketPlacePortSelectionText;
        /// <summary>
        /// Read-only; filled from the marketplace texts in the constructor and in
        /// OnSelectedPortChanged.
        /// </summary>
        public string MarketPlacePortSelectionText
        {
            get { return _marketPlacePortSelectionText; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Does nothing beyond the base setup unless a wrapper with a vessel id is given, so every
        /// later step assumes SharedData and its vessel id are present.
        /// </summary>
        public RequisitionDetailsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, OrderLineParameters orderLineParameters, int index)
            : base(context, "Requisition Details", raiseCommandChangesAction, sharedObject, index)
        {
            if (sharedObject != null && !string.IsNullOrWhiteSpace(sharedObject.VesselId))
            {
                _orderLineParameters = orderLineParameters;

                // IsService decides the headers, the certificate default, the accessory work
                // binding, the hazard list and the service description rules below.
                IsService = SharedData.OrderType == PurchaseOrderType.ServiceOrder;

                // Priorities offered to the user, in display order.
                OrderPriorityList = new List<PurchaseOrderPriority>()
                {
                    PurchaseOrderPriority.Routine,
                    PurchaseOrderPriority.Stat,
                    PurchaseOrderPriority.Urgent,
                    PurchaseOrderPriority.Critical
                };

                AccountLookupControl = new AccountCodeLookupControlViewModel(context, AccountLookupControl_SelectedItemChanged, SharedData.VesselId, SharedData.AccountingCompanyId);
                ProjectLookupControl = new MarineProjectLookupControlViewModel(context, sharedObject.VesselId);

                // Offers every CertificateRequired value except All.
                CertificatesRequired = Enum.GetValues(typeof(CertificateRequired)).OfType<CertificateRequired>().ToList();
                CertificatesRequired.Remove(CertificateRequired.All);
                // Default for non-service orders; service orders overwrite it just below.
                SharedData.IsCertificatesRequired = CertificateRequired.No;

                if (IsService)
                {
                    OrderServiceDetailsHeader = "Service Details";
                    ExpectedDeliveryServiceLocationHeader = "Expected Service Details";
                    // Edit mode restores the stored boolean as Yes or No; a null stored value
                    // gives No. A new service order defaults to Yes.
                    if (SharedData.IsEditMode)
                    {
                        SharedData.IsCertificatesRequired = SharedData.CertificateRequired.GetValueOrDefault() ? CertificateRequired.Yes : CertificateRequired.No;
                    }
                    else
                    {
                        SharedData.IsCertificatesRequired = CertificateRequired.Yes;
                    }

                    // The stored attribute is turned into a set of bit values, and each accessory
                    // work item is selected when its own BitValue is in that set; GoNext does the
                    // reverse.
                    var bitWiseValuesOfAccessoryWork = StaticMethods.GetBinaryValuesFromActualValue(SharedData.AccessoryWorkAttributeValue);
                    if (SharedData.AccessoryWorkList != null)
                    {
                        // Each item is hooked so later ticks refresh the selected count and the
                        // commands, and SetStartMarkDirty is called after the restore so the
                        // restored selection counts as the starting state.
                        SharedData.AccessoryWorkList.ToList().ForEach(x =>
                        {
                            x.PropertyChanged += AccessoryWorkPropertyChanged;
                            x.IsAccessoryWorkSelected = bitWiseValuesOfAccessoryWork.Contains(x.BitValue);
                            x.SetStartMarkDirty();
                        });
                    }
                    LoadHazardsList();
                }
                else
                {
                    OrderServiceDetailsHeader = "Order Details";
                    ExpectedDeliveryServiceLocationHeader = "Expected Delivery Details";
                }

                // Started without awaiting; _isInitialLoad stays false until it completes, so the
                // defaults it sets are not treated as user edits.
                _ = FillDropdownsAsync();
                // A brand-new order pulls the default account code from the component; an edited
                // or copied order keeps its values and marks them as the clean starting point.
                if (SharedData != null && SharedData.IsEditMode == false && SharedData.IsCopyOrder == false)
                {
                    _ = SetDefaultAccountCode();
                }
                else if (SharedData != null)
                {
                    SharedData.SetStartMarkDirty();
                }

                if (IsService)
                {
                    // A new order with service details uses their description; with an order id,
                    // the notes are preferred.
                    if (SharedData.ServiceDetails != null && !string.IsNullOrWhiteSpace(SharedData.ServiceDetails.ServiceDescription) && string.IsNullOrWhiteSpace(sharedObject.OrderId))
                    {
                        ServiceDescription = SharedData.ServiceDetails.ServiceDescription;
                    }
                    else
                    {
                        // Notes are split on the separator and the first part is the description
                        // only when there are more than two parts. For example, "A¶¶¶¶B¶¶¶¶C"
                        // gives three parts and the description "A"; "A¶¶¶¶B" gives two, so the
                        // service details are used instead.
                        if (sharedObject != null && !string.IsNullOrWhiteSpace(SharedData.OrderNotes)
                                  && SharedData.OrderNotes.Contains("¶¶¶¶") && Regex.Split(SharedData.OrderNotes, "¶¶¶¶").Count() > 2)
                        {
                            ServiceDescription = Regex.Split(SharedData.OrderNotes, "¶¶¶¶")[0];
                        }
                        else if (SharedData.ServiceDetails != null)
                        {
                            ServiceDescription = SharedData.ServiceDetails.ServiceDescription;
                        }
                    }
                }

                // Shows the marketplace port selection text only when a marketplace catalogue is
                // available and the text with the matching id is among the supplied texts.
                if (SharedData.IsMarketPlaceCatalogAvailable == true && _orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
                {
                    var marketPlacePortSelectionMandatoryMessage = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.CHECK_MARKETPLACE_ORDER_ID.GetKeyValue());

                    if (marketPlacePortSelectionMandatoryMessage != null)
                    {
                        _marketPlacePortSelectionText = marketPlacePortSelectionMandatoryMessage.VlkDescription;
                        RaisePropertyChanged(() => MarketPlacePortSelectionText);
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless constructor that fills sample data only when IsInDesignMode is true;
        /// otherwise the step stays empty.
        /// </summary>
        public RequisitionDetailsWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Details", null, null, 1)
        {
            if (IsInDesignMode)
            {
                IsService = true;
                SharedData = new CreateRequisitionRequestViewModelWrapper();
                AccountLookupControl = new AccountCodeLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "GLAS001", "3487")
                {
                    SelectedItem = new BaseScrollItem<AccountLookupWrapper>()
                    {
                        Entity = new AccountLookupWrapper(new Lookup() { Identifier = "123745", Description = "Lub Oil" })
                    }
                };
                ProjectLookupControl = new MarineProjectLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GLAS001") { SelectedItem = new ProjectLookupSearchResponseViewModel(new ProjectLookupSearchResponse() { ProjectId = "PRJ", Description = "Winter" }, this.NavigationContext) };
                OrderPriorityList = new List<PurchaseOrderPriority>()
                                        {
                                           PurchaseOrderPriority.Routine,
                                           PurchaseOrderPriority.Stat,
                                           PurchaseOrderPriority.Urgent
                                        };

                // In this constructor _isInitialLoad is false, so these assignments mark nothing
                // dirty.
                SelectedOrderPriority = PurchaseOrderPriority.Urgent;

                DepartmentList = new List<Lookup>()
                {
                    new Lookup(){ Description="Medical", Identifier="GH8987979"},
                     new Lookup(){ Description="DECK", Identifier="GH8987979"}
                };

                SelectedDepartment = DepartmentList.FirstOrDefault();


                CertificatesRequired = Enum.GetValues(typeof(CertificateRequired)).OfType<CertificateRequired>().ToList();

                CertificatesRequired.Remove(CertificateRequired.All);

                SharedData.IsCertificatesRequired = CertificateRequired.No;

                DeliveryDate = DateTime.Now;
                this.VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>
                {
                    new VesselPositionLookupViewModel(new VesselPositionLookup
                    {
                        CountryCode ="GH",
                       PositionDate =DateTime.Now,
                       Port="Mimbai"
                    },EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                };
                SelectedPort = VesselPositionList.FirstOrDefault();

                ServiceDescription = SharedData.ServiceDetails.ServiceDescription;

                LoadHazardsList();

                RaisePropertyChanged(() => AccessoryWorkListSelectedCount);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Copies the account, department, delivery date, port, priority, project and service data
        /// into SharedData before the wizard moves on; callers must check CanGoNext first, since
        /// the priority is read with .Value.
        /// </summary>
        public override void GoNext()
        {
            // Without a selected account both the code and the id are cleared, so a stale account
            // from an earlier pass never survives.
            if (AccountLookupControl != null && AccountLookupControl.SelectedItem != null && AccountLookupControl.SelectedItem.Entity != null)
            {
                SharedData.AccountCode = AccountLookupControl.SelectedItem.Entity.Display;
                SharedData.AccountId = AccountLookupControl.SelectedItem.Entity.Identifier;
            }
            else
            {
                SharedData.AccountCode = null;
                SharedData.AccountId = null;
            }

            SharedData.DepartmentId = SelectedDepartment?.Identifier;
            SharedData.DepartmentName = SelectedDepartment?.Description;

            // A missing date becomes DateTime's default value.
            SharedData.ExpectedDeliveryDate = DeliveryDate.GetValueOrDefault();

            // A position port call wins over a home port; with neither, all four port fields are
            // cleared. OnSelectedPortChanged applies the same order.
            if (SelectedPort != null)
            {
                SharedData.ExpectedPortId = SelectedPort.PortId;
                SharedData.PosId = SelectedPort.PosId;
                SharedData.PortName = SelectedPort.Port;
                // SelectedPort.UNLocode goes into SharedData.SelectedPortUnCode.
                SharedData.SelectedPortUnCode = SelectedPort.UNLocode;
            }
            else if (SelectedHomePort != null)
            {
                SharedData.ExpectedPortId = SelectedHomePort.PortId;
                SharedData.PosId = null;
                SharedData.PortName = SelectedHomePort.PortName;
                SharedData.SelectedPortUnCode = SelectedHomePort.PortUnCode;
            }
            else
            {
                SharedData.ExpectedPortId = null;
                SharedData.PosId = null;
                SharedData.PortName = null;
                SharedData.SelectedPortUnCode = null;
            }

            SharedData.OrderPriority = SelectedOrderPriority.Value;

            // The project name and id come from the same selected item, and both are null when no
            // project is chosen.
            SharedData.Project = ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null ? ProjectLookupControl.SelectedItem.Entity.Description : null;
            SharedData.ProjectId = ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null ? ProjectLookupControl.SelectedItem.Entity.ProjectId : null;

            SharedData.IsWizardStepBack = false;

            // Only Urgent copies the justification into the urgent memo notes; Critical leaves the
            // memo as it was.
            if (SelectedOrderPriority == PurchaseOrderPriority.Urgent)
            {
                SharedData.UrgentOrderMemoNotes = SharedData.PriorityJustification;
            }

            if (IsService)
            {
                // Both branches write the same fields; the else branch first creates the service
                // details so the description has somewhere to go.
                if (SharedData.ServiceDetails != null)
                {
                    SharedData.CertificateRequired = SharedData.IsCertificatesRequired == CertificateRequired.Yes;
                    SharedData.ServiceDetails.ServiceDescription = ServiceDescription;
                }
                else
                {
                    SharedData.ServiceDetails = new VesselServiceRequest();
                    SharedData.CertificateRequired = SharedData.IsCertificatesRequired == CertificateRequired.Yes;
                    SharedData.ServiceDetails.ServiceDescription = ServiceDescription;
                }

                // Selected accessory work bit values are folded back into the single stored
                // attribute value, which the constructor decodes on the next load.
                var selectedAccessoryWorksBitValue = SharedData.AccessoryWorkList.Where(y => y.IsAccessoryWorkSelected).Select(x => x.BitValue).ToList();
                SharedData.AccessoryWorkAttributeValue = StaticMethods.GetActualValueFromBinaryValues(selectedAccessoryWorksBitValue);
            }
        }

        /// <summary>
        /// All must hold: wrapper, account with an entity, an order name and a priority; a reason
        /// and justification when ShowPriorityReason is on; a delivery date in home port mode; and
        /// a description for service orders. For example, an Urgent order without a justification
        /// returns false even when everything else is filled.
        /// </summary>
        public override bool CanGoNext()
        {
            return SharedData != null && AccountLookupControl != null && AccountLookupControl.SelectedItem != null
                   && AccountLookupControl.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SharedData.OrderName)
                   && SelectedOrderPriority.HasValue
                   && (ShowPriorityReason ? !string.IsNullOrWhiteSpace(SharedData.PatIdPriorityReason) && !string.IsNullOrWhiteSpace(SharedData.PriorityJustification) : true)
                   && (DefaultPortSelection == true ? DeliveryDate.HasValue : true)
                   && (IsService ? !string.IsNullOrWhiteSpace(ServiceDescription) : true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the component editor for the order's component, and does nothing when there is no
        /// component id.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                var userMenu = new UserMenuItem() { Identifier = SharedData.VesselId };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, userMenu, null, true, false, false, null, false);
            }
        }
        /// <summary>
        /// Applies the account code to use for a new order: the component's service or spare
        /// account code when one exists, otherwise the account already in SharedData.
        /// </summary>
        private async Task SetDefaultAccountCode()
        {
            // A null response leaves the component's stored codes unchanged; the code below then
            // uses whatever codes the component already has.
            var response = await GetDefaultAccountCodeDetails();

            if (response != null)
            {
                if (SharedData.OrderType == PurchaseOrderType.ServiceOrder)
                {
                    SharedData.ComponentDetails.ServiceAccountCode = response.ServiceAccountCode;
                    SharedData.ComponentDetails.ServiceAccountCodeDescription = response.ServiceAccountCodeDescription;
                }
                else if (SharedData.OrderType == PurchaseOrderType.Spares)
                {
                    SharedData.ComponentDetails.SpareAccountCode = response.SpareAccountCode;
                    SharedData.ComponentDetails.SpareAccountCodeDescription = response.SpareAccountCodeDescription;
                }
            }
            // Service orders use the service account code and spares orders the spare account
            // code; each also sets the order name and account code to the selected description.
            if (SharedData.OrderType == PurchaseOrderType.ServiceOrder && SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ServiceAccountCode))
            {
                AccountLookupControl.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(
                    new AccountLookupWrapper(new Lookup() { Identifier = SharedData.ComponentDetails.ServiceAccountCode, Description = SharedData.ComponentDetails.ServiceAccountCodeDescription }));
                SharedData.OrderName = AccountLookupControl == null || AccountLookupControl.SelectedItem == null || AccountLookupControl.SelectedItem.Entity == null ? null : AccountLookupControl.SelectedItem.Entity.Description;
                SharedData.AccountCode = SharedData.OrderName;
            }
            else if (SharedData.OrderType == PurchaseOrderType.Spares && SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.SpareAccountCode))
            {
                AccountLookupControl.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(
                    new AccountLookupWrapper(new Lookup() { Identifier = SharedData.ComponentDetails.SpareAccountCode, Description = SharedData.ComponentDetails.SpareAccountCodeDescription }));
                SharedData.OrderName = AccountLookupControl == null || AccountLookupControl.SelectedItem == null || AccountLookupControl.SelectedItem.Entity == null ? null : AccountLookupControl.SelectedItem.Entity.Description;
                SharedData.AccountCode = SharedData.OrderName;
            }
            else
            {
                // Other order types, or a component without a matching code, fall back to the
                // account id and code already held in SharedData.
                AccountLookupControl.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(
                    new AccountLookupWrapper(new Lookup() { Identifier = SharedData.AccountId, Description = SharedData.AccountCode }));
            }
            // The order name is set again from the selection in every branch, and the state is
            // then marked as the clean start so these defaults do not count as unsaved changes.
            SharedData.OrderName = AccountLookupControl.SelectedItem == null || AccountLookupControl.SelectedItem.Entity == null ? null : AccountLookupControl.SelectedItem.Entity.Description;
            SharedData.SetStartMarkDirty();
        }

        /// <summary>
        /// Returns null without calling the service when the component id or accounting company id
        /// is missing, or when the call is cancelled.
        /// </summary>
        private async Task<ComponentPurchaseDetailResponse> GetDefaultAccountCodeDetails()
        {
            if (SharedData == null || SharedData.ComponentDetails == null || string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId) || string.IsNullOrWhiteSpace(SharedData.AccountingCompanyId))
                return null;

            var request = new ComponentPurchaseDetailRequest()
            {
                ComponentId = SharedData.ComponentDetails.ComponentId,
                COYId = SharedData.AccountingCompanyId
            };
            ComponentPurchaseDetailResponse response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetComponentPurchaseDetail(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            return response;
        }
        /// <summary>
        /// Builds one hazard entry per HazardImages value, taking the image file name from the
        /// value's key and the title from its description.
        /// </summary>
        private void LoadHazardsList()
        {
            HazardIdentificationList = new SpecialisedObservableCollection<HazardIdentificationImageViewModel>();
            foreach (HazardImages item in Enum.GetValues(typeof(HazardImages)))
            {
                string image = "pack://application:,,,/EvraTo.Framework.Resource;component/Images/Hazard/" + item.GetKeyValue();
                // An image that fails to load is skipped, so the list can hold fewer entries than
                // the enum has values.
                try
                {
                    HazardIdentificationList.Add(new HazardIdentificationImageViewModel()
                    {
                        Title = item.GetDescription(),
                        HazardImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(image))
                    });
                }
                catch (Exception) { continue; }
            }
        }

        /// <summary>
        /// Reloads the vessel's planned positions valid for the delivery date into
        /// VesselPositionList.
        /// </summary>
        private async Task GetPositionListAsync()
        {
            // Clears the port-selected flag and the current list first, so no stale port call
            // stays visible while the call runs or after it fails.
            IsPortSelected = false;
            if (VesselPositionList != null && VesselPositionList.Any())
            {
                VesselPositionList.Clear();
            }
            List<VesselPositionLookup> data = null;
            AddIsBusy();
            var token = CreateCurrentCancelationToken();
            // With no delivery date, today's date is used. For example, a delivery date of 14:30
            // on some day is sent as midnight of that day.
            DateTime expectedDeliveryDate = DeliveryDate.HasValue ? DeliveryDate.Value.Date : DateTime.Now.Date;
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionForRequisition(new GetVesPositionForRequisitionRequest()
                {
                    VesselId = SharedData.VesselId,
                    ExpectedDelieveryDate = expectedDeliveryDate
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Empty, null or cancelled results leave the list empty; the collection is created
            // only when needed because the field is null on first use.
            if (data != null && data.Any())
            {
                if (VesselPositionList == null)
                {
                    VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
                }

                VesselPositionList.AddRange(data.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
            }

        }

        /// <summary>
        /// Callback from the account lookup; after loading, each account pick sets the order name
        /// and account code to the chosen description.
        /// </summary>
        private void AccountLookupControl_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedAccountCode)
        {
            // During loading the callback only refreshes commands, so the restored or defaulted
            // order name is not overwritten.
            if (SharedData != null && selectedAccountCode != null && _isInitialLoad)
            {
                SharedData.OrderName = AccountLookupControl == null || AccountLookupControl.SelectedItem == null || AccountLookupControl.SelectedItem.Entity == null ? null : AccountLookupControl.SelectedItem.Entity.Description;
                SharedData.AccountCode = SharedData.OrderName;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the dropdown data, restores an edited or copied order or applies new-order
        /// defaults, and then ends the initial load.
        /// </summary>
        private async Task FillDropdownsAsync()
        {
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The four loads run in parallel under one token; a cancellation in any of them
                // skips straight to the restore step with whatever data arrived.
                await Task.WhenAll(GetDepartmentList(cancelToken), SetSparePartType(cancelToken), GetDefaultHomePortAsync(cancelToken), GetPermissions(cancelToken));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Edit and copy modes rebuild the account and project selections from the ids and
            // names stored in SharedData.
            if (SharedData != null && (SharedData.IsEditMode == true || SharedData.IsCopyOrder))
            {
                AccountLookupControl.SelectedItem = new BaseScrollItem<AccountLookupWrapper>()
                {
                    Entity = new AccountLookupWrapper(new Lookup() { Identifier = SharedData.AccountId, Description = SharedData.AccountCode })
                };
                ProjectLookupControl.SelectedItem = new ProjectLookupSearchResponseViewModel(new ProjectLookupSearchResponse() { ProjectId = SharedData.ProjectId, Description = SharedData.Project }, NavigationContext);
                // A copied order always starts as Critical; an edited order keeps its stored
                // priority. Both set ShowPriorityReason through the setter.
                SelectedOrderPriority = SharedData.IsCopyOrder ? PurchaseOrderPriority.Critical : SharedData.OrderPriority;
                SelectedDepartment = DepartmentList.Where(x => x.Identifier == SharedData.DepartmentId).FirstOrDefault();
                // Only edit mode restores the saved delivery date; a copy keeps the default so
                // positions are loaded for the current date.
                if (SharedData.IsEditMode)
                {
                    _deliveryDate = SharedData.ExpectedDeliveryDate;
                    RaisePropertyChanged(() => DeliveryDate);
                }

                // Positions must be loaded before the saved PosId can be matched.
                await GetPositionListAsync();

                // A saved port call still in the list is reselected in position mode; otherwise a
                // saved port among the home ports selects that home port and switches to home port
                // mode. The mode flags are written through fields so their setters do not clear
                // the restored selection.
                if (!string.IsNullOrWhiteSpace(SharedData.PosId) && VesselPositionList != null && VesselPositionList.Any(x => x.PosId == SharedData.PosId))
                {
                    SelectedPort = VesselPositionList.FirstOrDefault(x => x.PosId == SharedData.PosId);
                    IsPortSelected = true;
                    _positionSelected = true;
                    RaisePropertyChanged(() => PositionSelected);
                    await GetPortHeaderDetails();
                }
                else if (!string.IsNullOrWhiteSpace(SharedData.ExpectedPortId) && DefaultHomePortList.Any(x => x.PortId == SharedData.ExpectedPortId))
                {
                    SelectedHomePort = DefaultHomePortList.FirstOrDefault(x => x.PortId == SharedData.ExpectedPortId);
                    IsPortSelected = true;
                    _defaultPortSelection = true;
                    RaisePropertyChanged(() => DefaultPortSelection);
                }
            }
            else
            {
                await GetPositionListAsync();
                // New orders take the component's department when there is one; otherwise an empty
                // Lookup is selected, so SelectedDepartment is not null.
                SelectedDepartment = SharedData != null && SharedData.ComponentDetails != null && SharedData.ComponentDetails.DepartmentId != null && DepartmentList != null && DepartmentList.Any() ? DepartmentList.Where(x => x.Identifier == SharedData.ComponentDetails.DepartmentId).FirstOrDefault() : new Lookup();
                // New orders start as Stat.
                SelectedOrderPriority = PurchaseOrderPriority.Stat;
            }
            // From here on, setters mark the step dirty and date changes reload positions.
            _isInitialLoad = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Order matters: the portfolio default id must be known before the type list is matched
        /// against it.
        /// </summary>
        private async Task SetSparePartType(CancellationToken token)
        {
            await GetSpareTypeId(token);
            await GetSparePartList();
            if (SparePartTypeList != null && SparePartTypeList.Any())
            {
                SetSparePartType();
            }
        }
        /// <summary>
        /// Loads the spare part types for the current order type only, keyed by the order type's
        /// key value.
        /// </summary>
        private async Task GetSparePartList()
        {
            var request = new EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing.SparePartType()
            {
                OrderTypes = new List<string>() { SharedData.OrderType.GetKeyValue() }
            };
            try
            {
                SparePartTypeList = await VMService.DataService.PurchasingDataserviceAPI.GetSparePartTypeByOrdTypes(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
        }


        /// <summary>
        /// Reads the accounting company's portfolio to get its default spare part type into
        /// _sparePartTypeId.
        /// </summary>
        private async Task GetSpareTypeId(CancellationToken token)
        {
            VesselClientPortfolioDetail sparePartType = null;
            try
            {
                sparePartType = await VMService.DataService.VesselServiceCoreAPI.GetVesselClientPortfolioByCOY(SharedData.AccountingCompanyId, token);
            }
            catch (OperationCanceledException) { }

            if (sparePartType != null)
            {
                _sparePartTypeId = sparePartType.SparePartType;
            }

        }

        /// <summary>
        /// Picks the spare part type: the one stored on the order, else the portfolio default, else
        /// a fixed fallback id; the picker is enabled when the stored type differs from the default
        /// or no default exists.
        /// </summary>
        private void SetSparePartType()
        {
            if (SharedData == null)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(SharedData.SparePartTypeId))
            {
                // A stored id missing from the list leaves the selection null, and nothing is then
                // written back.
                _selectedSparePartType = SparePartTypeList.FirstOrDefault(spare => spare.SptId == SharedData.SparePartTypeId);
                // For example, a stored id "A" with a portfolio default "B" enables the picker; a
                // stored "A" with default "A" leaves it as it was.
                if (SharedData.SparePartTypeId != _sparePartTypeId)
                    IsSparePartTypeEnabled = true;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(_sparePartTypeId))
                {
                    _selectedSparePartType = SparePartTypeList.FirstOrDefault(spare => spare.SptId == "GLAS00000005");
                    IsSparePartTypeEnabled = true;
                }
                else
                {
                    // When a default exists it is used and the picker is not enabled here.
                    _selectedSparePartType = SparePartTypeList.FirstOrDefault(spare => spare.SptId == _sparePartTypeId);
                }
            }
            if (SelectedSparePartType != null)
            {
                // Written to SharedData.Entity here, while OnSelectedSparePartTypeChanged writes
                // SharedData.SparePartTypeId.
                SharedData.Entity.SparePartTypeId = SelectedSparePartType.SptId;
                SharedData.SparePartType = SelectedSparePartType.SptName;
            }
            RaisePropertyChanged(() => SelectedSparePartType);
        }

        /// <summary>
        /// Loads the departments valid for purchase orders; on cancellation DepartmentList keeps
        /// its earlier value.
        /// </summary>
        private async Task GetDepartmentList(CancellationToken token)
        {
            var filter = new DepartmentFilter() { IsValidPO = true };
            try
            {
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, false, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Raised by any property of any accessory work item, so the count and the commands stay
        /// current.
        /// </summary>
        private void AccessoryWorkPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaisePropertyChanged(() => AccessoryWorkListSelectedCount);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Pushes the user's choice into SharedData; a null selection leaves the stored values as
        /// they are.
        /// </summary>
        private void OnSelectedSparePartTypeChanged()
        {
            if (SelectedSparePartType != null)
            {
                SharedData.SparePartTypeId = SelectedSparePartType.SptId;
                SharedData.SparePartType = SelectedSparePartType.SptName;
            }
        }

        /// <summary>
        /// Loads the reasons once, then sets PriorityReasons to those matching the selected
        /// priority.
        /// </summary>
        private async Task GetPriorityReasons(CancellationToken token)
        {
            // Only the first call hits the service; later priority changes reuse the cache.
            if (_priorityReasonsData == null)
            {
                var lookupCodeList = new List<PurchAttributeLookupCode>()
                {
                    PurchAttributeLookupCode.SALES_ADMIN_PRIORITY_JUSTIFICATION_REASON,
                    PurchAttributeLookupCode.SAILBOOKING_PRIORITY_JUSTIFICATOIN_REASON
                };
                try
                {
                    if (lookupCodeList != null && lookupCodeList.Any())
                    {
                        _priorityReasonsData = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest() { LookupCodeList = lookupCodeList }, token);
                    }
                }
                catch (OperationCanceledException) { }
            }
            if (_priorityReasonsData != null && _priorityReasonsData.Any())
            {
                // Urgent shows the sales admin reasons and Critical the sailbooking reasons; for
                // any other priority PriorityReasons is left unchanged.
                if (SelectedOrderPriority.Value == PurchaseOrderPriority.Urgent)
                {
                    PriorityReasons = new SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail>(NavigationContext, _priorityReasonsData.Where(x => x.LookupCode == PurchAttributeLookupCode.SALES_ADMIN_PRIORITY_JUSTIFICATION_REASON.GetKeyValue()));
                }
                else if (SelectedOrderPriority.Value == PurchaseOrderPriority.Critical)
                {
                    PriorityReasons = new SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail>(NavigationContext, _priorityReasonsData.Where(x => x.LookupCode == PurchAttributeLookupCode.SAILBOOKING_PRIORITY_JUSTIFICATOIN_REASON.GetKeyValue()));
                }
            }
            else
            {
                // With no reasons loaded the list is set empty, so the view still binds to a
                // collection.
                PriorityReasons = new SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail>(NavigationContext);
            }
        }

        /// <summary>
        /// Urgent and Critical require a reason; other priorities clear any reason and
        /// justification so stale ones are not saved.
        /// </summary>
        private void OnSelectedOrderPriorityChanged()
        {
            if (SelectedOrderPriority.HasValue)
            {
                _showPriorityReason = (SelectedOrderPriority.Value == PurchaseOrderPriority.Urgent || SelectedOrderPriority.Value == PurchaseOrderPriority.Critical);
                RaisePropertyChanged(() => ShowPriorityReason);
                if (_showPriorityReason)
                {
                    // Fire-and-forget; reasons and messages arrive after the setter returns.
                    _ = GetOrderPriorityReasonsAndMessages();
                }
                else
                {
                    SharedData.PatIdPriorityReason = null;
                    SharedData.PriorityJustification = null;
                    PriorityReasons = new SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Loads reasons and alert messages in parallel under one token, keeping the step busy
        /// until both finish.
        /// </summary>
        private async Task GetOrderPriorityReasonsAndMessages()
        {
            AddIsBusy();
            var token = CreateCurrentCancelationToken();

            try
            {
                await Task.WhenAll(GetPriorityReasons(token), GetOrderPriorityMessages(token));
            }
            finally { RemoveIsBusy(); }
        }
        /// <summary>
        /// Loads the priority alert messages once, then shows the text for Urgent or Critical.
        /// </summary>
        private async Task GetOrderPriorityMessages(CancellationToken token)
        {
            if (_orderPriorityMessages == null)
            {
                var lookupCodeList = new List<MaintenanceAttributeLookupCode>()
                {
                    MaintenanceAttributeLookupCode.ADD_ORDER_PRIORITY_ALERT,
                };
                try
                {
                    if (lookupCodeList != null && lookupCodeList.Any())
                    {
                        _orderPriorityMessages = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodeList, token);
                    }
                }
                catch (OperationCanceledException) { }
            }
            if (_orderPriorityMessages != null && _orderPriorityMessages.Any())
            {
                // For other priorities the previous message is kept.
                if (SelectedOrderPriority.Value == PurchaseOrderPriority.Urgent)
                {
                    _orderPriorityMessage = _orderPriorityMessages.FirstOrDefault(x => x.AttributeId == OrderPriorityAlertMessage.URGENT_ORDER_PRIORITY_MESSAGE.GetKeyValue()).MlaParams;
                }
                else if (SelectedOrderPriority.Value == PurchaseOrderPriority.Critical)
                {
                    _orderPriorityMessage = _orderPriorityMessages.FirstOrDefault(x => x.AttributeId == OrderPriorityAlertMessage.CRITICAL_ORDER_PRIORITY_MESSAGE.GetKeyValue()).MlaParams;
                }
            }
            else
            {
                // With no messages loaded the text is cleared.
                _orderPriorityMessage = null;
            }
            // Raised in every case, since the field is set directly.
            RaisePropertyChanged(() => OrderPriorityMessage);
        }

        public RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Created on first use; it has no can-execute check.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand
                 ?? (_navigateComponentDetailCommand = new RelayCommand(
                            NavigateComponentDetail));
            }
        }

        private RelayCommand _navigateBrowseServiceCommand;

        /// <summary>
        /// Opens the service browser; CanNavigateBrowseService always allows it.
        /// </summary>
        public RelayCommand NavigateBrowseServiceCommand
        {
            get
            {
                return _navigateBrowseServiceCommand
                    ?? (_navigateBrowseServiceCommand = new RelayCommand(
                                          NavigateBrowseService,
                                          CanNavigateBrowseService));
            }
        }

        private bool CanNavigateBrowseService()
        {
            return true;
        }


        /// <summary>
        /// Fills the shared parameters with the vessel, the service order type, the selection
        /// callback and the component, then opens the service tree view with them.
        /// </summary>
        private void NavigateBrowseService()
        {
            if (_orderLineParameters != null)
            {
                _orderLineParameters.VesselId = SharedData.VesselId;
                _orderLineParameters.VesselName = SharedData.VesselName;
                _orderLineParameters.OrderType = PurchaseOrderType.ServiceOrder;
                // The service browser calls OnServiceSelected with the chosen service.
                _orderLineParameters.ServiceSelectionChanged = OnServiceSelected;
                if (SharedData.ComponentDetails != null)
                {
                    _orderLineParameters.ParentComponentId = SharedData.ComponentDetails == null || string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId) ? null : SharedData.ComponentDetails.ComponentId;
                    _orderLineParameters.ComponentName = SharedData.ComponentDetails == null || string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentName) ? null : SharedData.ComponentDetails.ComponentName;
                }
            }
            // Navigation happens even when the parameters are null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselServiceListingTreeView(NavigationContext, _orderLineParameters);
        }


        /// <summary>
        /// A null service is ignored; otherwise the description and component are taken from it and
        /// the full service details are fetched.
        /// </summary>
        private void OnServiceSelected(ServicesForOrderResponseViewModel service)
        {
            if (service != null)
            {
                _selectedService = service;
                ServiceDescription = _selectedService.Description;
                _orderLineParameters.ComponentId = service.ComponentId;
                _orderLineParameters.ComponentName = service.ComponentName;
                SharedData.SelectedServiceComponent = service;
                _ = GetServiceDetails();
            }
        }

        /// <summary>
        /// Fetches the header details for the chosen service in service orders when the service has
        /// an inventory id; a null or cancelled result keeps the existing
        /// SharedData.ServiceDetails.
        /// </summary>
        private async Task GetServiceDetails()
        {
            var cancelToken = CreateCurrentCancelationToken();
            if (SharedData != null && SharedData.OrderType == PurchaseOrderType.ServiceOrder && _selectedService != null && !string.IsNullOrWhiteSpace(_selectedService.VesInventoryId))
            {
                AddIsBusy();
                try
                {
                    var request = new GetServiceHeaderDetailByVivIdRequest()
                    {
                        VesselInventoryId = _selectedService.VesInventoryId,
                        ComponentId = _selectedService.ComponentId
                    };

                    _serviceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceHeaderDetailByVivId(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (_serviceDetails != null)
                {
                    SharedData.ServiceDetails = _serviceDetails;
                }
            }
        }

        /// <summary>
        /// Asks the marketplace whether offers exist for a port, fetching an access token first
        /// when none is stored; on cancellation it returns false.
        /// </summary>
        private async Task<bool> CheckAnyMarketPlaceOfferAvailableForSelectedPort(string selectedPortId)
        {
            bool hasAnyMarketPlaceOffersAvailableOnSelectedPort = false;
            // When no accounting company is set, the company id comes from the vessel header.
            var request = new BelvitoApiRequest()
            {
                CoyId = SharedData.AccountingCompanyId ?? SharedData.VesselHeaderDetail.VesselDetail.CoyId,
                VesselId = SharedData.VesselId,
                PortCode = selectedPortId,
                OrderId = SharedData.OrderId,
            };

            if (_orderLineParameters != null)
            {
                // The token is fetched once and kept on the shared parameters; without a token the
                // request goes out with no access token or base URL.
                if (_orderLineParameters.BelvitoToken == null)
                {
                    await GetBelvitoToken();
                }

                if (_orderLineParameters.BelvitoToken != null)
                {
                    request.AccessToken = _orderLineParameters.BelvitoToken.AccessToken;
                    request.BaseUrl = _orderLineParameters.BelvitoToken.BaseUrl;
                }
            }

            using (var apiHelper = new EvraTo.Framework.Common.Module.Helper.MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    hasAnyMarketPlaceOffersAvailableOnSelectedPort = await apiHelper.CheckAvailableMarketPlaceOffersForPort(request);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
            return hasAnyMarketPlaceOffersAvailableOnSelectedPort;
        }

        /// <summary>
        /// Loads the vessel's default home ports from its procurement setup.
        /// </summary>
        private async Task GetDefaultHomePortAsync(CancellationToken token)
        {
            List<DefaultHomePortResponse> response = null;

            try
            {
                AddIsBusy();

                if (this.SharedData != null && !string.IsNullOrWhiteSpace(this.SharedData.AccountingCompanyId) && !string.IsNullOrWhiteSpace(this.SharedData.AccountingCompanyId))
                {
                    var result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesProcurementSetupForRequisition(this.SharedData.AccountingCompanyId, this.SharedData.VesselId, CreateCurrentCancelationToken());
                    if (result != null)
                    {
                        response = result.DefaultHomePortResponse;
                    }
                }

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A missing or cancelled result gives an empty list rather than null, so
            // FillDropdownsAsync can call Any on it.
            if (response != null)
            {
                DefaultHomePortList = new List<DefaultHomePortResponseViewModel>(response.Select(x => new DefaultHomePortResponseViewModel(x, NavigationContext, false)));
            }
            else
            {
                DefaultHomePortList = new List<DefaultHomePortResponseViewModel>();
            }
        }

        /// <summary>
        /// Depends on GetPermissions, which raises CanExecuteChanged once the permission is known.
        /// </summary>
        private bool CanAddNewPort()
        {
            return _hasCreatePortCallPermission;
        }

        private RelayCommand _addNewPortCommand;

        public RelayCommand AddNewPortCommand
        {
            get
            {
                if (_addNewPortCommand == null)
                    _addNewPortCommand = new RelayCommand(AddNewPort, CanAddNewPort);
                return _addNewPortCommand;
            }
        }

        /// <summary>
        /// Opens the add-port-call view for the vessel, starting from the delivery date;
        /// OnPortCallSelected receives the new port call.
        /// </summary>
        private void AddNewPort()
        {
            if (SharedData != null)
            {
                var navigationTransfer = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter()
                {
                    VesselId = SharedData.VesselId,
                    ParentId = ID,
                    FromDate = DeliveryDate,
                    OnPortCallSelected = OnPortCallSelected,
                };

                // The view is opened in the parent navigation context when there is one, otherwise
                // in this step's context.
                var navigationContext = (NavigationContext != null && NavigationContext.ParentNavigationContext != null) ? NavigationContext.ParentNavigationContext : NavigationContext;
                VMService.ModuleNavigationService.Common.NavigateAddPortCallView(navigationContext, navigationTransfer);
            }
        }

        /// <summary>
        /// A null port call means nothing was chosen, and nothing happens.
        /// </summary>
        private void OnPortCallSelected(PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                _ = OnPortCallSelectedAsync(selectedPortCall);
            }
        }

        /// <summary>
        /// Only in position mode: the list is reloaded so the new port call is present, then
        /// selected by PosId; a port call outside the delivery date window stays unselected.
        /// </summary>
        private async Task OnPortCallSelectedAsync(PortPlanningReport selectedPortCall)
        {
            if (_positionSelected)
            {
                await GetPositionListAsync();
                if (VesselPositionList != null && VesselPositionList.Any(x => x.PosId == selectedPortCall.PosId))
                {
                    SelectedPort = VesselPositionList.FirstOrDefault(x => x.PosId == selectedPortCall.PosId);
                }
            }
        }

        /// <summary>
        /// Runs on every IsPortSelected change: refreshes the port header, writes the current port
        /// into SharedData and refreshes the marketplace port text.
        /// </summary>
        public async Task OnSelectedPortChanged()
        {
            // The header load can set IsPortSelected to true again, which starts this method once
            // more.
            await GetPortHeaderDetails();

            // Same order as in GoNext: a position port call first, then a home port, otherwise all
            // port fields are cleared.
            if (SelectedPort != null)
            {
                SharedData.ExpectedPortId = SelectedPort.PortId;
                SharedData.PosId = SelectedPort.PosId;
                SharedData.SelectedPortUnCode = SelectedPort.UNLocode;
                SharedData.PortName = SelectedPort.Port;
            }
            else if (SelectedHomePort != null)
            {
                SharedData.ExpectedPortId = SelectedHomePort.PortId;
                SharedData.PosId = null;
                SharedData.SelectedPortUnCode = SelectedHomePort.PortUnCode;
                SharedData.PortName = SelectedHomePort.PortName;
            }
            else
            {
                SharedData.ExpectedPortId = null;
                SharedData.PosId = null;
                SharedData.SelectedPortUnCode = null;
                SharedData.PortName = null;
            }

            if (SharedData != null)
            {
                // The text is cleared when the marketplace catalogue is not available or there are
                // no texts; with texts but no matching id it keeps its last value.
                if (SharedData.IsMarketPlaceCatalogAvailable == true && _orderLineParameters.MarketPlaceTexts != null && _orderLineParameters.MarketPlaceTexts.Any())
                {
                    var marketPlacePortSelectionMandatoryMessage = _orderLineParameters.MarketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.CHECK_MARKETPLACE_ORDER_ID.GetKeyValue());

                    if (marketPlacePortSelectionMandatoryMessage != null)
                    {
                        _marketPlacePortSelectionText = marketPlacePortSelectionMandatoryMessage.VlkDescription;
                    }
                }
                else
                {
                    _marketPlacePortSelectionText = null;
                }

                RaisePropertyChanged(() => MarketPlacePortSelectionText);

            }


        }

        /// <summary>
        /// Gets a marketplace token for the vessel and stores it on both the shared parameters and
        /// SharedData; with no vessel or on cancellation both receive null.
        /// </summary>
        public async Task GetBelvitoToken()
        {
            BelvitoTokenResponse belvitoToken = null;

            using (var apiHelper = new EvraTo.Framework.Common.Module.Helper.MarketPlaceApiMethods())
            {
                AddIsBusy();
                try
                {
                    if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
                    {
                        belvitoToken = await apiHelper.GetMarketPlaceToken(SharedData.VesselId);
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            if (_orderLineParameters != null)
            {
                _orderLineParameters.BelvitoToken = belvitoToken;
            }
            if (SharedData != null)
            {
                SharedData.BelvitoToken = belvitoToken;
            }
        }

        /// <summary>
        /// Loads the planning header of the selected port call; needs a vessel id and a selected
        /// port with a PosId.
        /// </summary>
        private async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            Contracts.Custom.PortPlanning.PortPlanningHeaderDetail result = null;
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId) && SelectedPort != null && !string.IsNullOrWhiteSpace(SelectedPort.PosId))
                {
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(SelectedPort.PosId, SharedData.VesselId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A missing or cancelled result keeps the previous header.
            if (result != null)
            {
                PortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
                IsPortSelected = true;
            }
        }

        /// <summary>
        /// Asks for the control permissions of the voyage reporting screen and looks for one fixed
        /// control id that is granted.
        /// </summary>
        private async Task GetPermissions(CancellationToken token)
        {
            AddIsBusy();
            List<ControlPermission> permissions = null;
            try
            {
                permissions =
                    await
                        ServiceLocator.Current.GetInstance<IDataService>()
                            .SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (permissions != null && permissions.Any())
            {
                // The id is compared in upper case, so the case of the returned Guid text does not
                // matter.
                _hasCreatePortCallPermission =
                    permissions.Any(
                        x =>
                            x.ControlId.ToString().ToUpper() == "291DB740-21C8-46A7-8F1C-309157F7A2EB" &&
                            x.Permission);
            }

            // The command may already be bound before the permission arrives, so its can-execute
            // state is refreshed here.
            if (_addNewPortCommand != null)
            {
                _addNewPortCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// When position mode is switched on, the home port is cleared and the position list
        /// reloaded; switching it off does nothing here.
        /// </summary>
        private async Task OnPositionSelectionChangedAsync()
        {
            if (PositionSelected == true)
            {
                if (_selectedHomePort != null)
                {
                    _selectedHomePort = null;
                    RaisePropertyChanged(() => SelectedHomePort);
                }

                // Without a date, setting today goes through the DeliveryDate setter, which after
                // loading reloads the positions itself; with a date, the reload is called
                // directly.
                if (DeliveryDate.HasValue == false)
                {
                    DeliveryDate = DateTime.Today.Date;
                }
                else
                {
                    await GetPositionListAsync();
                }

                // The selected port is reset so that OnSelectedPortChanged runs for the cleared
                // selection.
                IsPortSelected = false;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases child view models and lists and drops the lazily created commands before the
        /// base cleanup; the properties are null after this.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountLookupControl != null)
            {
                _accountLookupControl.Cleanup();
                _accountLookupControl = null;
            }

            if (_projectLookupControl != null)
            {
                _projectLookupControl.Cleanup();
                _projectLookupControl = null;
            }

            if (_orderPriorityList != null)
            {
                _orderPriorityList.Clear();
                _orderPriorityList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            if (_vesselPositionList != null)
            {
                _vesselPositionList.Cleanup();
                _vesselPositionList = null;
            }

            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            if (_hazardIdentificationList != null)
            {
                _hazardIdentificationList.Clear();
                _hazardIdentificationList = null;
            }

            if (_sparePartTypeList != null)
            {
                _sparePartTypeList.Clear();
                _sparePartTypeList = null;
            }

            if (_selectedSparePartType != null)
            {
                _selectedSparePartType = null;
            }

            if (_priorityReasons != null)
            {
                _priorityReasons.Cleanup();
                _priorityReasons = null;
            }

            if (_priorityReasonsData != null)
            {
                _priorityReasonsData.Clear();
                _priorityReasonsData = null;
            }

            if (_orderPriorityMessages != null)
            {
                _orderPriorityMessages.Clear();
                _orderPriorityMessages = null;
            }

            if (_defaultHomePortList != null)
            {
                _defaultHomePortList.Clear();
                _defaultHomePortList = null;
            }

            if (_selectedHomePort != null)
            {
                _selectedHomePort.Cleanup();
                _selectedHomePort = null;
            }

            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }

            // Only these two commands are dropped; a later property read creates them again.
            _navigateComponentDetailCommand = null;
            _addNewPortCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
