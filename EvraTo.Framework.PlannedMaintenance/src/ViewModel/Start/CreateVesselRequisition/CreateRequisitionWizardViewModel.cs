/*
 * Drives a multi-step wizard that creates, edits or copies a vessel purchase requisition and then
 * saves it along with its links and attachments. RefreshAsync reads the OrderLineParameters passed
 * in and loads component, company, hierarchy, vessel, service, accessory-work and user data in
 * parallel. It then builds the requisition wrapper and the steps that fit the order type. SetNext
 * validates each step and loads marketplace, catalogue or default suppliers, and Finish opens the
 * confirmation view. That view answers through Messenger, and the handlers set the order stage,
 * status and supplier statuses before saving. The wrapper's SaveExecuted event then triggers the
 * link, document and notification saves, and finally the wizard closes.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Contracts.DtoClasses;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Wizard whose shared model is a CreateRequisitionRequestViewModelWrapper. The constructor
    /// registers two Messenger handlers and Cleanup unregisters both, so Cleanup must run for the
    /// instance to stop receiving messages.
    /// </summary>
    public class CreateRequisitionWizardViewModel : WizardViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Fields

        /// <summary>
        /// Taken from the parameter's OnAfterSave in RefreshAsync. It is invoked with the saved
        /// entity once the work-order and certificate links are saved and before the documents are
        /// saved.
        /// </summary>
        private Action<CreateRequisitionRequest> _onAfterSaveAction;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Component header for the parameter's ComponentId. It stays untouched when no ComponentId
        /// is given. An empty MakerName, or a null value, makes RefreshAsync flag the requisition
        /// as having missing details.
        /// </summary>
        private ComponentSearchResponse _componentDetails;
        /// <summary>
        /// The vessel's accounting company. A non-blank COY_ID gates the whole build in
        /// RefreshAsync, and CUR_ID becomes the wrapper's CurrencyName.
        /// </summary>
        private AccountCompanyInfo _companyAccountDetails;
        /// <summary>
        /// Hierarchy path for the component or system area. Each builder turns it into view models
        /// ordered by Index, highest first.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private string _vesselName;
        /// <summary>
        /// Navigation parameter for this run. It is also written to: IsBelvitoCatalogAvailable and
        /// MarketPlaceTexts are set on it here, and later steps read them back from it.
        /// </summary>
        private OrderLineParameters _createRequisitionParameter;
        private Lookup _componentAccountCode;
        private VesselServiceRequest _serviceDetails;
        /// <summary>
        /// After GetAccessoryWork finishes normally this holds a collection, possibly an empty one,
        /// and never null.
        /// </summary>
        private SpecialisedObservableCollection<AccessoryWorkViewModel> _accessoryWorkList;
        private User _currentUser;
        private List<MarketPlaceTextResponse> _marketPlaceTexts;
        /// <summary>
        /// The supplier step built in CreateItems. It starts hidden, and only ShowSupplierStep
        /// changes its visibility.
        /// </summary>
        private AddSupplierDetailsWizardStepViewModel _supplierQuoteStep;
        /// <summary>
        /// Holds marketplace offers, but GetDefaultSuppliersForOrder also fills it with converted
        /// default suppliers. ShowSupplierStep therefore shows default suppliers through the
        /// marketplace path.
        /// </summary>
        private List<BelvitoSupplierDetail> _marketPlaceSuppliers;
        private CatalogueHeaderDetail _catalogHeaderDetail;
        private List<CatalogSupplierResponse> _catalogSuppliers;
        /// <summary>
        /// Kept by SetRequisitionStatus so that the delivery-location callbacks, which receive no
        /// response, can authorise with it later.
        /// </summary>
        private OrderConfirmationResponse _orderConfirmationResponse;
        private List<SuppliersForRequisitionResponse> _defaultSuppliers;
        /// <summary>
        /// Supplier view models built by SetMarketPlaceSuppliers, SetCatalogSuppliers or
        /// SetDefaultSuppliers. GetSuppliersAndSaveRequisition turns them back into entities on
        /// RequisitionDetails.Entity.
        /// </summary>
        private List<BelvitoSupplierDetailViewModel> _suppliers;
        #endregion

        #region Properties

        /// <summary>
        /// The model shared by every step. Each step gets this instance in CreateItems, so a new
        /// wrapper only reaches the steps when the steps are rebuilt.
        /// </summary>
        private CreateRequisitionRequestViewModelWrapper _requisitionDetails;
        public CreateRequisitionRequestViewModelWrapper RequisitionDetails
        {
            get
            {
                return _requisitionDetails;
            }
            set
            {
                // MvvmLight's Set assigns the value and raises PropertyChanged only when the new
                // value differs from the old one.
                Set(() => RequisitionDetails, ref _requisitionDetails, value);
            }
        }

        private string _marketPlaceItemMappedText;
        /// <summary>
        /// Read-only, so RefreshAsync writes the backing field and raises PropertyChanged for it by
        /// hand.
        /// </summary>
        public string MarketPlaceItemMappedText
        {
            get { return _marketPlaceItemMappedText; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Starts with the create title and icon. RefreshAsync swaps them for the edit or copy
        /// mode.
        /// </summary>
        public CreateRequisitionWizardViewModel() : base("Create Requisition", "Create Requisition", new ResourceIcon("RequisitionGeometry"))
        {
            // Steps send a bool under this token to move the wizard: false moves forward and true
            // moves back.
            Messenger.Default.Register<bool>(this, "NavigateToWizardStep", NavigateToWizardStep);
            // The token is this wizard's ID, and Finish passes the same ID to the confirmation
            // view. Only a confirmation opened by this wizard reaches SetRequisitionStatus.
            Messenger.Default.Register<OrderConfirmationResponse>(this, ID, SetRequisitionStatus);

            // The designer gets an empty wrapper and parameter so that CreateItems, which needs
            // both to be non-null, yields steps to render.
            if (IsInDesignMode)
            {
                RequisitionDetails = new CreateRequisitionRequestViewModelWrapper();
                _createRequisitionParameter = new OrderLineParameters();

                Steps.AddRange(CreateItems(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                CurrentStep = Steps.FirstOrDefault();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the wizard from scratch for each parameter. If the parameter is not an
        /// OrderLineParameters, only the steps are cleared and the wizard has no steps.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // Steps are cleared before any awaits, so the old steps are gone while the new data
            // loads.
            Steps.Clear();

            _createRequisitionParameter = parameter as OrderLineParameters;

            if (_createRequisitionParameter != null)
            {
                _onAfterSaveAction = _createRequisitionParameter.OnAfterSave;
                // Edit mode is checked before copy mode, so a parameter with both flags set gets
                // the edit title.
                if (_createRequisitionParameter.IsEditMode)
                {
                    Title = "Edit Requisition";
                    Description = "Edit Requisition";
                }
                else if (_createRequisitionParameter.IsCopyOrder)
                {
                    Title = "Copy Order";
                    Description = "Copy Order";
                    Icon = new ResourceIcon("CopyGeometry");
                }
                else
                {
                    Title = "Create Requisition";
                    Description = "Create Requisition";
                }

                // A fresh token is made for this round of loads and passed to the loaders that
                // accept one.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // The seven loads run at once and each writes its own field, so they do not depend
                // on each other's results. Loaders that catch OperationCanceledException leave
                // their field as it was.
                await Task.WhenAll(
                    GetCompomponentDetails(cancelToken),
                    GetCompanyAccount(_createRequisitionParameter.VesselId, cancelToken),
                    GetComponentAreaHierarcyPath(cancelToken),
                    GetVesselHeaderDetail(_createRequisitionParameter.VesselId),
                    GetServiceDetails(cancelToken),
                    GetAccessoryWork(cancelToken),
                    GetCurrentUser());

                // Runs after the parallel loads because it needs the company id from
                // GetCompanyAccount. It is skipped when the caller already set
                // IsBelvitoCatalogAvailable to true.
                await GetMarketPlaceFlagForVessel();

                // Without a company id no wrapper is built and CreateItems is never called, so the
                // wizard shows no steps.
                if (_companyAccountDetails != null && !string.IsNullOrWhiteSpace(_companyAccountDetails.COY_ID))
                {
                    // For edit or copy, service details are reloaded by company and order number.
                    // Inside the method this happens only for SubVessel orders, and the result
                    // replaces what GetServiceDetails loaded.
                    if (_createRequisitionParameter.IsEditMode || _createRequisitionParameter.IsCopyOrder)
                    {
                        await GetServiceDetailsByCoyIdOrderNumber();
                    }

                    // Edit mode reloads the saved requisition, copy mode reads the source order
                    // into the current company, and any other mode builds a new request from the
                    // parameter.
                    if (_companyAccountDetails != null && _createRequisitionParameter.IsEditMode)
                    {
                        await GetRequisitionDetails();
                    }
                    else if (_createRequisitionParameter.IsCopyOrder && _companyAccountDetails != null)
                    {
                        await GetRequisitionDetailsForCopyOrder();
                    }
                    else
                    {
                        // Needs the company id loaded above, so it cannot join the parallel loads.
                        await GetComponentAccountCode();

                        // A new requisition takes its vessel, component and certificate log ids
                        // from the parameter. The account id and code come from the system area's
                        // account lookup when it was found.
                        var orderLine = new CreateRequisitionRequest
                        {
                            AccountingCompanyId = _companyAccountDetails != null ? _companyAccountDetails.COY_ID : null,
                            EquipmentId = _createRequisitionParameter.ComponentId,
                            AccountId = _componentAccountCode != null ? _componentAccountCode.Identifier : null,
                            AccountCode = _componentAccountCode != null ? _componentAccountCode.Description : null,
                            VesselId = _createRequisitionParameter.VesselId,
                            VesselCertificateLogId = _createRequisitionParameter.VesselCertificateLogId,
                        };

                        // The hierarchy is turned into view models and sorted by Index descending.
                        // For example, Index values 0, 1 and 2 are listed as 2, 1, 0.
                        RequisitionDetails = new CreateRequisitionRequestViewModelWrapper(orderLine, NavigationContext, false)
                        {
                            CurrencyName = _companyAccountDetails != null ? _companyAccountDetails.CUR_ID : null,
                            ComponentDetails = _componentDetails,
                            OrderType = _createRequisitionParameter.OrderType,
                            VesselHeaderDetail = _vesselHeaderDetail,
                            VesselName = _vesselName,
                            ComponentDetailList = new SpecialisedObservableCollection<Lookup>(),
                            SystemAreaHierarchyList = _componentHierarchy != null ?
                            new List<ComponentHierarchyResponseViewModel>(_componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)))
                                                                                  .OrderByDescending(x => x.Index)
                                                                                  .ToList() : null,
                            ServiceDetails = _serviceDetails,
                            AccessoryWorkList = _accessoryWorkList,
                            IsFromCheckSpares = _createRequisitionParameter.IsFromCheckSpares,
                            CatalogId = _createRequisitionParameter.CatalogueId,
                            IsCataloguePreSelected = _createRequisitionParameter.IsCataloguePreSelected
                        };

                        // Coming from check spares or with a preselected catalogue, the basket
                        // starts with the parameter's DefectSparesList. Each part is wrapped with
                        // the third argument set to true.
                        if (_createRequisitionParameter.IsFromCheckSpares || _createRequisitionParameter.IsCataloguePreSelected)
                        {
                            RequisitionDetails.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(NavigationContext,
                                _createRequisitionParameter.DefectSparesList.Select(part => new VesselInventoryResponseWrapper(part, NavigationContext, true)));
                        }
                    }

                    // RequisitionDetails can still be null here when the edit or copy fetch
                    // returned nothing. In that case no steps are built.
                    if (RequisitionDetails != null)
                    {
                        // Prefers the catalogue id of the wrapper, which for edit or copy comes
                        // from the loaded order, over the parameter's id.
                        var catalogId = _createRequisitionParameter.CatalogueId;
                        if (RequisitionDetails != null)
                        {
                            catalogId = RequisitionDetails.CatalogId;
                        }

                        // The catalogue header is read before the marketplace check below because
                        // it can overwrite IsBelvitoCatalogAvailable with the catalogue's own
                        // marketplace flag.
                        await GetCatalogHeaderDetail(catalogId);

                        // Marketplace texts are fetched only once and cached on the parameter. The
                        // summary step later receives the same list from the parameter.
                        if (_createRequisitionParameter != null
                            && _createRequisitionParameter.IsBelvitoCatalogAvailable)
                        {
                            if (_createRequisitionParameter.MarketPlaceTexts == null)
                            {
                                await GetMarketPlaceTexts();
                            }
                            _marketPlaceTexts = _createRequisitionParameter.MarketPlaceTexts;
                        }

                        // Copies the flag after the catalogue header may have overwritten it, so a
                        // catalogue's marketplace setting takes precedence over the vessel flag.
                        RequisitionDetails.IsMarketPlaceCatalogAvailable = _createRequisitionParameter.IsBelvitoCatalogAvailable;

                        // Picks two texts by their VlkId: the tag text shown on the wrapper and
                        // the item-mapped text exposed by MarketPlaceItemMappedText. A text that
                        // is missing leaves its target unchanged.
                        if (_marketPlaceTexts != null && _marketPlaceTexts.Any())
                        {
                            var marketPlaceEnabledTag = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceEnabledTag.GetKeyValue());
                            if (marketPlaceEnabledTag != null)
                            {
                                RequisitionDetails.SetMarketPlaceTagText(marketPlaceEnabledTag.VlkDescription);
                            }

                            var marketPlaceItemMappedText = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceItemMapped.GetKeyValue());
                            if (marketPlaceItemMappedText != null)
                            {
                                _marketPlaceItemMappedText = marketPlaceItemMappedText.VlkDescription;
                                RaisePropertyChanged(() => MarketPlaceItemMappedText);
                            }
                        }

                        // Details count as missing when no component was loaded or when its maker
                        // name is blank.
                        RequisitionDetails.SetMissingDetails(_componentDetails == null || String.IsNullOrWhiteSpace(_componentDetails.MakerName));

                        // CreateItems reads RequisitionDetails and the parameter, so it must run
                        // after both are final.
                        Steps.AddRange(CreateItems(NavigationContext));

                        RaisePropertyChanged(() => Steps);

                        // NavigateToOrderLine selects the step whose Title is exactly "Order
                        // Lines". A step with any other title is not matched.
                        if (!_createRequisitionParameter.NavigateToOrderLine)
                        {
                            CurrentStep = Steps.FirstOrDefault();
                        }
                        else
                        {
                            CurrentStep = Steps.Where(x => x.Title == "Order Lines").FirstOrDefault();
                        }

                        CurrentStep.IsSelected = true;

                        // The purchase-basket flag is read by SaveOrderDocuments to decide whether
                        // the basket entries that fed this order get deleted.
                        RequisitionDetails.IsFromPurchaseBasket = _createRequisitionParameter.IsFormPurchaseBasket;

                        // Each new wrapper is subscribed here, and Cleanup unsubscribes the
                        // current one. The handler starts the follow-up saves once the requisition
                        // itself is saved.
                        RequisitionDetails.SaveExecuted += RequisitionDetails_SaveExecuted;
                    }

                    if (RequisitionDetails != null)
                    {
                        // Any property change on the wrapper re-evaluates the wizard commands, for
                        // example enabling Next once a required field is filled.
                        RequisitionDetails.PropertyChanged += (sender, eventArgs) => RaiseCommandChanges();
                    }
                }

                // The component header is shown whenever the parameter names a component, whatever
                // the company lookup returned.
                if (RequisitionDetails != null && _createRequisitionParameter != null && !string.IsNullOrWhiteSpace(_createRequisitionParameter.ComponentId))
                {
                    RequisitionDetails.ShowComponentHeader = true;
                }
            }
        }

        #region WizardViewModel Members
        protected override IEnumerable<WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>> CreateItems(INavigationContext navigationContext)
        {
            var steps = new List<WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>>();

            if (RequisitionDetails != null && _createRequisitionParameter != null)
            {
                steps.Add(new RequisitionDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter, 1));

                // Only SubVessel orders get the services step. It is seeded with the vessel
                // inventory id from the loaded service details, or null when none were loaded.
                if (_createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel)
                {
                    var vesselInventoryId = RequisitionDetails.ServiceDetails != null ? RequisitionDetails.ServiceDetails.VesselInventoryId : null;
                    steps.Add(new AddServicesWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, vesselInventoryId, _createRequisitionParameter, _createRequisitionParameter.IsNewService, 2));
                }

                // At most one order-line step is added, chosen by order type. In the Spare and
                // Consumable branches the SubVessel test is false, so their number is 2.
                if (_createRequisitionParameter.OrderType == PurchaseOrderType.Spare)
                {
                    steps.Add(new AddSparesOrderLinesWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 3 : 2));
                }
                else if (_createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel)
                {
                    steps.Add(new AddServicesOrderLinesWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 3 : 2));
                }
                else if (_createRequisitionParameter.OrderType == PurchaseOrderType.Consumable)
                {
                    steps.Add(new AddConsumablesOrderLinesWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 3 : 2));
                }

                // The supplier step is always added but hidden. It becomes visible only when
                // ShowSupplierStep finds marketplace, default or catalogue suppliers.
                _supplierQuoteStep = new AddSupplierDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 4 : 3) { IsVisible = false };
                steps.Add(_supplierQuoteStep);

                // The notes and attachments step is later found by its type in SaveOrderDocuments
                // to upload its documents.
                steps.Add(new RequisitionNotesAttachmentsWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 5 : 4, _createRequisitionParameter != null ? _createRequisitionParameter.VesselId : null));
                // Receives the marketplace texts that RefreshAsync cached on the parameter before
                // this method ran.
                steps.Add(new RequisitionSummaryWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _createRequisitionParameter.CatalogueIds, _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel ? 6 : 5, _createRequisitionParameter.MarketPlaceTexts));
            }

            return steps;
        }

        /// <summary>
        /// Nothing is saved here. Finish opens the confirmation view under this wizard's ID, and
        /// the answer comes back through Messenger to SetRequisitionStatus, which saves.
        /// </summary>
        protected override Task Finish()
        {
            if (RequisitionDetails != null)
            {
                // A copied order drops the source order's number and id, so the save does not
                // carry the source order's identifiers.
                if (_createRequisitionParameter.IsCopyOrder)
                {
                    RequisitionDetails.OrderNumber = null;
                    RequisitionDetails.OrderId = null;
                }
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselOrderConfirmationView(NavigationContext, true, ID);

            // Returns an already-completed task with a null result, so the base wizard does not
            // wait on the confirmation view.
            return Task.FromResult(default(CreateRequisitionRequestViewModelWrapper));
        }

        /// <summary>
        /// Clears dirty state on the wizard and the navigation context so cancelling closes without
        /// unsaved-change prompts.
        /// </summary>
        public override void PrepareCancel()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Replaces the base Next with the per-step checks in SetNext. It starts SetNext without
        /// awaiting, so Next returns before validation and supplier loading finish.
        /// </summary>
        protected override void Next()
        {
            var task = this.SetNext();
        }

        #endregion

        /// <summary>
        /// Handles the answer from the confirmation view. An authorisation without an expected port
        /// first asks for a delivery location. An authorisation with a port goes straight to
        /// AuthoriseOrder without a new supplier lookup. Any other answer, null included, is saved
        /// as a draft.
        /// </summary>
        private void SetRequisitionStatus(OrderConfirmationResponse response)
        {
            _orderConfirmationResponse = response;
            if (response != null && response.IsAuthoriseRequisition)
            {
                if (RequisitionDetails != null && String.IsNullOrWhiteSpace(RequisitionDetails.ExpectedPortId))
                {
                    // The location view calls back either with a chosen location or with a choice
                    // to proceed without one. Both callbacks use the response stored above.
                    var parameter = new ConfirmRequisitionLocationParameter()
                    {
                        VesselId = RequisitionDetails.VesselId,
                        DeliveryDate = RequisitionDetails.ExpectedDeliveryDate,
                        OnLocationSelected = OnExpectedDeliveryLocationSelected,
                        OnProceedWithoutLocation = OnProceedWithoutLocation
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateConfirmOrderDeliveryLocationView(NavigationContext, parameter);
                }
                else
                {
                    var task = AuthoriseOrder(_orderConfirmationResponse);
                }
            }
            else
            {
                var task = SaveRequisitionInDraft(response);
            }
        }

        /// <summary>
        /// The bool is not read. Authorisation goes ahead with the stored response and no supplier
        /// lookup.
        /// </summary>
        private void OnProceedWithoutLocation(bool proceedWithoutLocation)
        {
            var task = AuthoriseOrder(_orderConfirmationResponse);
        }

        /// <summary>
        /// Copies the chosen port's id, position id, name and UN code onto the requisition before
        /// the supplier lookup. The marketplace offers need the UN code as their port code, and the
        /// catalogue query needs the port id.
        /// </summary>
        private void OnExpectedDeliveryLocationSelected(object requistionDetail)
        {
            var requisition = requistionDetail as CreateRequisitionRequestViewModelWrapper;
            if (requisition != null && RequisitionDetails != null)
            {
                RequisitionDetails.ExpectedPortId = requisition.ExpectedPortId;
                RequisitionDetails.PosId = requisition.PosId;
                RequisitionDetails.PortName = requisition.PortName;
                RequisitionDetails.SelectedPortUnCode = requisition.SelectedPortUnCode;
            }

            // Started without awaiting, so this callback returns while the suppliers load and the
            // save runs.
            var task = GetSuppliersAndSaveRequisition(_orderConfirmationResponse);
        }

        /// <summary>
        /// Loads suppliers for the chosen port, stores them on the entity, and then authorises and
        /// saves. The marketplace and supplier view-model lists are cleared first, so results from
        /// earlier steps never leak into this save.
        /// </summary>
        private async Task GetSuppliersAndSaveRequisition(OrderConfirmationResponse response)
        {
            _marketPlaceSuppliers = null;
            _suppliers = null;

            AddIsBusy();
            try
            {
                // Marketplace orders use only marketplace offers. Other orders try catalogue
                // suppliers when a catalogue id is set and fall back to the defaults for the
                // order.
                if (RequisitionDetails.IsMarketPlaceCatalogAvailable)
                {
                    await GetMarketPlaceSuppliersForSelectedProducts();

                    if (_marketPlaceSuppliers != null && _marketPlaceSuppliers.Any())
                    {
                        SetMarketPlaceSuppliers(_marketPlaceSuppliers);
                    }
                }
                else
                {
                    if (RequisitionDetails != null && !string.IsNullOrWhiteSpace(RequisitionDetails.CatalogId))
                    {
                        await GetCatalogSuppliersQuotation();
                        if (_catalogSuppliers != null && _catalogSuppliers.Any())
                        {
                            SetCatalogSuppliers(_catalogSuppliers);
                        }
                    }

                    // Default suppliers are fetched only when the catalogue gave none. This
                    // includes the case where no catalogue query was made and the list is still
                    // null.
                    if (_catalogSuppliers == null || (_catalogSuppliers != null && !_catalogSuppliers.Any()))
                    {
                        await GetDefaultSuppliersForOrder();
                        if (_defaultSuppliers != null && _defaultSuppliers.Any())
                        {
                            SetDefaultSuppliers(_defaultSuppliers);
                        }
                    }
                }

                // Supplier view models are turned back into entities for the save. TotalCost goes
                // into SupplierLocalCurrencyTotalCost. If no source produced suppliers, any
                // BelvitoSuppliers already on the entity are left as they are.
                if (_suppliers != null && _suppliers.Any())
                {
                    RequisitionDetails.Entity.BelvitoSuppliers = _suppliers.Select(x => new BelvitoSupplierDetail
                    {
                        SupplierId = x.SupplierId,
                        BelvitoMerchantId = x.BelvitoMerchantId,
                        SupplierCurrency = x.SupplierCurrency,
                        IsCompleteQuote = x.IsCompleteQuote,
                        SupplierLocalCurrencyTotalCost = x.TotalCost,
                        SparePartTypeId = x.SparePartTypeId,
                        ExWorksCountryCode = x.ExWorksCountryCode,
                        IsHazardous = x.IsHazardous,
                        LeadTime = x.LeadTime,
                        PortId = x.PortId,
                        PreferredSupplier = x.PreferredSupplier,
                        PreferredSupplierReason = x.PreferredSupplierReason,
                        IsMarketPlaceSupplier = x.IsMarketPlaceSupplier,
                        IsCatalogSupplier = x.IsCatalogSupplier,
                        IsDefaultSupplier = x.IsDefaultSupplier,
                        NumberOfItemsQuoted = x.NumberOfItemsQuoted,
                        SupplierProductQuote = x.ProductQuotes.Select(y => new BelvitoProductSupplierQuote
                        {
                            VivId = y.VivId,
                            BelvitoProductId = y.BelvitoProductId,
                            SupplierLocalCurrencyUnitCost = y.SupplierLocalCurrencyUnitCost,
                            CatalogItemId = y.CatalogItemId

                        }).ToList()
                    }).ToList();
                }

                // Awaited inside the try, so the busy indicator stays on until authorisation and
                // the save have finished.
                await AuthoriseOrder(_orderConfirmationResponse);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sets the stage, status and supplier statuses for an authorised order and then saves it.
        /// The order stage and status come from the marketplace order-status attributes when the
        /// needed attribute exists, and from fixed defaults otherwise.
        /// </summary>
        private async Task AuthoriseOrder(OrderConfirmationResponse response)
        {
            // Read before any decision. A null list, for example after cancellation, makes both
            // branches below fall back to their fixed stage and status.
            var marketPlaceOrderStatuses = await GetMarketPlaceOrderConfirmationStatuses();

            // A blank comment leaves any existing authorisation comment on the requisition as it
            // was.
            if (!String.IsNullOrWhiteSpace(response.AuthorisationComment))
            {
                RequisitionDetails.AuthorisationComment = response.AuthorisationComment;
            }

            // Any one of the three conditions takes the supplier path. The BelvitoSuppliers list is
            // read directly inside, so it is expected to be filled whenever the flags are set.
            if ((RequisitionDetails.IsMarketPlaceCatalogAvailable && RequisitionDetails.HasMarketPlaceSuppliers)
                || (!String.IsNullOrWhiteSpace(RequisitionDetails.CatalogId) && RequisitionDetails.HasCatalogSuppliers)
                || (RequisitionDetails.Entity.BelvitoSuppliers != null && RequisitionDetails.Entity.BelvitoSuppliers.Any()))
            {
                // IsCompleteQuote is compared with true, so a null value counts as not complete.
                // Example: one supplier with true and one with null take this branch. The order
                // becomes PendingConfirmation, and the two suppliers become PendingConfirmation
                // and QuotesReceived.
                if (RequisitionDetails.Entity.BelvitoSuppliers.Any(x => x.IsCompleteQuote == true))
                {

                    MaintenanceAttributeLookup allOrderLinesMarketPlaceQuotationAttribute = null;
                    // Looks up the AllOrderLinesPriced attribute. Its MlaParam2 holds the stage
                    // key and its MlaParams holds the status key.
                    if (marketPlaceOrderStatuses != null && marketPlaceOrderStatuses.Any(x => x.AttributeId == MarketPlaceOrderStatus.AllOrderLinesPriced.GetKeyValue()))
                        allOrderLinesMarketPlaceQuotationAttribute = marketPlaceOrderStatuses.FirstOrDefault(x => x.AttributeId == MarketPlaceOrderStatus.AllOrderLinesPriced.GetKeyValue());

                    if (allOrderLinesMarketPlaceQuotationAttribute != null)
                    {
                        // Each key is turned into an enum item name by EnumsHelper and parsed with
                        // Enum.Parse. A key that matches no item makes the parse throw.
                        RequisitionDetails.OrderStage = (PurchaseOrderStage)Enum.Parse(typeof(PurchaseOrderStage), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStage), allOrderLinesMarketPlaceQuotationAttribute.MlaParam2));
                        RequisitionDetails.OrderStatus = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), allOrderLinesMarketPlaceQuotationAttribute.MlaParams));
                    }
                    else
                    {
                        RequisitionDetails.OrderStage = PurchaseOrderStage.Enquiry;
                        RequisitionDetails.OrderStatus = PurchaseOrderStatus.PendingConfirmation;
                    }

                    // Suppliers with a complete quote await confirmation, and the others are
                    // marked as having quoted.
                    foreach (var marketPlaceSupplier in RequisitionDetails.Entity.BelvitoSuppliers)
                    {
                        marketPlaceSupplier.SupplierStatus = marketPlaceSupplier.IsCompleteQuote == true ?
                                                        PurchaseOrderStatus.PendingConfirmation :
                                                        PurchaseOrderStatus.QuotesReceived;
                    }
                }
                else
                {
                    // No supplier has a complete quote, so the PartialQuotaionReceived attribute
                    // decides stage and status. Without that attribute the order becomes an
                    // Enquiry with a requested quote.
                    MaintenanceAttributeLookup partialOrderLinesMarketPlaceQuotationAttribute = null;
                    if (marketPlaceOrderStatuses != null && marketPlaceOrderStatuses.Any(x => x.AttributeId == MarketPlaceOrderStatus.PartialQuotaionReceived.GetKeyValue()))
                        partialOrderLinesMarketPlaceQuotationAttribute = marketPlaceOrderStatuses.FirstOrDefault(x => x.AttributeId == MarketPlaceOrderStatus.PartialQuotaionReceived.GetKeyValue());

                    if (partialOrderLinesMarketPlaceQuotationAttribute != null)
                    {
                        RequisitionDetails.OrderStage = (PurchaseOrderStage)Enum.Parse(typeof(PurchaseOrderStage), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStage), partialOrderLinesMarketPlaceQuotationAttribute.MlaParam2));
                        RequisitionDetails.OrderStatus = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), partialOrderLinesMarketPlaceQuotationAttribute.MlaParams));
                    }
                    else
                    {
                        RequisitionDetails.OrderStage = PurchaseOrderStage.Enquiry;
                        RequisitionDetails.OrderStatus = PurchaseOrderStatus.RequestedQuote;
                    }

                    // Every supplier is marked QuotesReceived in this branch.
                    RequisitionDetails.Entity.BelvitoSuppliers.ForEach(x => x.SupplierStatus = PurchaseOrderStatus.QuotesReceived);
                }
            }
            else
            {
                // Without suppliers the order stays a draft with the status chosen in the
                // confirmation view.
                RequisitionDetails.OrderStatus = response.OrderStatus;
                RequisitionDetails.OrderStage = PurchaseOrderStage.Draft;
            }

            await SaveRequisition();
        }

        /// <summary>
        /// Saves a non-authorised answer as a draft with the chosen status. A null response or
        /// wrapper skips the status change but still saves.
        /// </summary>
        private async Task SaveRequisitionInDraft(OrderConfirmationResponse response)
        {
            AddIsBusy();
            try
            {
                if (response != null && RequisitionDetails != null)
                {
                    RequisitionDetails.OrderStatus = response.OrderStatus;
                    RequisitionDetails.OrderStage = PurchaseOrderStage.Draft;

                    // A rejected requisition is saved without suppliers.
                    if (response.OrderStatus == PurchaseOrderStatus.Rejected)
                    {
                        RequisitionDetails.Entity.BelvitoSuppliers = null;
                    }
                }

                await SaveRequisition();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Catalogue orders first map catalogue items to vessel inventory. That mapping rebuilds
        /// the order lines and gives supplier quotes their inventory ids before the create call
        /// sends them.
        /// </summary>
        private async Task SaveRequisition()
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(RequisitionDetails.CatalogId))
                {
                    await MapCatalogueItemAndInventory();
                }

                await CreateRequisition();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the attributes under the marketplace order-status lookup code. Returns null when
        /// the call is cancelled.
        /// </summary>
        private async Task<List<MaintenanceAttributeLookup>> GetMarketPlaceOrderConfirmationStatuses()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string> { MaintenanceAttributeLookupCode.MarketPlaceOrderStatus.GetKeyValue() }
            };

            List<MaintenanceAttributeLookup> response = null;
            try
            {
                // The request is built just above with one code, so this check always passes.
                if (request != null && request.LookupCodes != null && request.LookupCodes.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Handles step-driven navigation from Messenger. Moving forward calls base.Next directly,
        /// so the checks in SetNext are skipped.
        /// </summary>
        private void NavigateToWizardStep(bool isBack)
        {
            if (!isBack)
            {
                base.Next();
            }
            else
            {
                Back();
            }
        }

        /// <summary>
        /// Needs a vessel id. A component id is used before a system area id, and with neither the
        /// hierarchy field is left unchanged.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            if (_createRequisitionParameter != null && !String.IsNullOrWhiteSpace(_createRequisitionParameter.VesselId))
            {
                AddIsBusy();
                try
                {
                    if (!String.IsNullOrWhiteSpace(_createRequisitionParameter.ComponentId))
                    {
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _createRequisitionParameter.VesselId, ComponentId = _createRequisitionParameter.ComponentId, SystemAreaId = null },
                            cancelToken);
                    }
                    else if (!String.IsNullOrWhiteSpace(_createRequisitionParameter.SystemAreaId))
                    {
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _createRequisitionParameter.VesselId, ComponentId = null, SystemAreaId = _createRequisitionParameter.SystemAreaId },
                            cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Loads the component header for the parameter's component and normalises it.
        /// </summary>
        private async Task GetCompomponentDetails(CancellationToken cancelToken)
        {
            if (_createRequisitionParameter != null && !String.IsNullOrWhiteSpace(_createRequisitionParameter.ComponentId))
            {
                AddIsBusy();
                try
                {
                    _componentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_createRequisitionParameter.ComponentId,
                        cancelToken);

                    // Surrounding whitespace is trimmed from the serial number before it is shown.
                    if(_componentDetails != null && !string.IsNullOrWhiteSpace(_componentDetails.SerialNo))
                    {
                        _componentDetails.SerialNo = _componentDetails.SerialNo.Trim();
                    }

                    if(_componentDetails != null)
                    {
                        // The component id is stamped onto the header because
                        // GetServiceDetailsByCoyIdOrderNumber reads it from this object.
                        _componentDetails.ComponentId = _createRequisitionParameter.ComponentId;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Fills the company id and currency that every later branch of RefreshAsync needs.
        /// </summary>
        private async Task GetCompanyAccount(string vesselId, CancellationToken cancelToken)
        {
            if (!String.IsNullOrWhiteSpace(vesselId))
            {
                AddIsBusy();
                try
                {
                    _companyAccountDetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(vesselId,
                        cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Finalises the order lines and equipment, then saves through the wrapper. The wrapper's
        /// SaveExecuted event, subscribed in RefreshAsync, drives the link and document saves that
        /// follow.
        /// </summary>
        private async Task CreateRequisition()
        {
            AddIsBusy();

            if (RequisitionDetails != null && _createRequisitionParameter != null)
            {
                // A SubVessel order with mapped components gets one service line per component
                // whose state changed.
                if (_createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel
                     && RequisitionDetails.MappedComponentList != null
                     && RequisitionDetails.MappedComponentList.Any())
                {
                    if (RequisitionDetails.Entity.OrderLineDetails == null)
                    {
                        RequisitionDetails.Entity.OrderLineDetails = new List<CreateRequisitionLineDetails>();
                    }

                    // Only toggled components are sent. Example: new and kept (OrderId null, not
                    // deleted) is added as a new line; saved and removed (OrderId set, deleted) is
                    // sent with IsDeleted. Saved and kept, or new and removed, is skipped. Each
                    // line is one unit of "serv", and a copy sends no line ids.
                    RequisitionDetails.Entity.OrderLineDetails
                            .AddRange(RequisitionDetails.MappedComponentList.Where(x => (x.OrderId != null && x.IsDeleted) || x.OrderId == null && !x.IsDeleted).Select(x => new CreateRequisitionLineDetails
                            {
                                EquipmentId = x.ComponentId,
                                VesselInventoryId = RequisitionDetails.ServiceDetails != null ? RequisitionDetails.ServiceDetails.VesselInventoryId : null,
                                OrderNumber = _createRequisitionParameter.OrderNumber,
                                AccountId = _createRequisitionParameter.AccountingCompanyId,
                                OrderLineId = _createRequisitionParameter.IsCopyOrder ? null : x.OrderId,
                                IsDeleted = x.IsDeleted,
                                QuantityRequired = 1,
                                Unit = "serv"
                            }).ToList());

                    // For these service orders the header equipment is the parameter's component.
                    RequisitionDetails.EquipmentId = _createRequisitionParameter.ComponentId;
                }

                // With no equipment yet, the top parent of the first line's equipment becomes the
                // header equipment. When no lines exist the equipment stays blank.
                if (string.IsNullOrWhiteSpace(RequisitionDetails.EquipmentId))
                {
                    if (RequisitionDetails.Entity.OrderLineDetails != null && RequisitionDetails.Entity.OrderLineDetails.Any())
                    {
                        // Only the first line is used, so lines from different component trees
                        // still resolve to the first line's top parent.
                        var componentId = RequisitionDetails.Entity.OrderLineDetails.FirstOrDefault().EquipmentId;
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        AddIsBusy();

                        string topParentId = null;
                        try
                        {
                            if (_createRequisitionParameter != null && !String.IsNullOrWhiteSpace(_createRequisitionParameter.VesselId))
                            {
                                topParentId = await VMService.DataService.VesselServiceCoreAPI.GetTopParentComponent(new GetTopParentComponentRequest()
                                {
                                    VesselId = _createRequisitionParameter.VesselId,
                                    ComponentId = componentId,
                                }, token);
                            }
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // Set even when the lookup was skipped or cancelled, in which case the
                        // equipment becomes null.
                        RequisitionDetails.EquipmentId = topParentId;
                    }
                }

                // The order lines built above and in MapCatalogueItemAndInventory are saved
                // together with the header.
                await RequisitionDetails.Save();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Creates vessel inventory for catalogue parts that have none, then writes the resulting
        /// ids back onto the parts and the supplier quotes and rebuilds the order lines. When every
        /// part already has an inventory id, or every such part has zero quantity, nothing here
        /// runs and the existing order lines are kept.
        /// </summary>
        private async Task MapCatalogueItemAndInventory()
        {
            UpdateResponse<List<ValidateCatalogueResponse>> result = null;
            List<ValidateCatalogueResponse> parts = new List<ValidateCatalogueResponse>();

            // A part qualifies when it has no inventory id and a positive quantity. Removed parts
            // with zero quantity are never sent.
            if (RequisitionDetails.PartList != null && RequisitionDetails.PartList.Any(x => string.IsNullOrWhiteSpace(x.VesselInventoryId)
                                                            && x.QuantityRequired > 0))
            {
                parts.AddRange(RequisitionDetails.PartList.Where(x => string.IsNullOrWhiteSpace(x.VesselInventoryId)
                                                            && x.QuantityRequired > 0)
                    .Select(y => new ValidateCatalogueResponse
                    {
                        CatalogueDrawingPosition = y.DrawingPosition,
                        CatalogueItemId = y.CatalogueItemId,
                        CatalogueItemName = y.PartName,
                        CatalogueMakerReference = y.MakerReferenceNumber,
                        CatalogueMeasurementUnitId = y.MeasurUnit,
                        CataloguePlateSheetNumber = y.PlateSheetNumber,
                        MeasurementUnitId = y.MeasurUnit,
                        VivName = y.PartName,
                        CatalogItemSourceId = y.CatalogItemSourceId,
                        VlkIdCatalogSource = y.VlkIdCatalogSource,
                    }));

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                if (parts != null && parts.Any())
                {
                    // Each part gets a type taken from the catalogue header's type. With no
                    // header, or a type that matches none of the three descriptions, PartTypeId is
                    // left unset.
                    parts.ForEach(p =>
                    {
                        if (_catalogHeaderDetail != null)
                        {
                            if (_catalogHeaderDetail.CatType == EnumsHelper.GetDescription(PurchaseOrderType.Consumable))
                            {
                                p.PartTypeId = PartType.Spare.GetKeyValue();
                            }
                            else if (_catalogHeaderDetail.CatType == EnumsHelper.GetDescription(PurchaseOrderType.SubVessel))
                            {
                                p.PartTypeId = PartType.Consumable.GetKeyValue();
                            }
                            else if (_catalogHeaderDetail.CatType == EnumsHelper.GetDescription(PurchaseOrderType.Spare))
                            {
                                p.PartTypeId = PartType.Normal.GetKeyValue();
                            }
                        }
                    });
                    AddIsBusy();
                    try
                    {
                        // One call maps every qualifying part. The result is null after
                        // cancellation, which leaves parts and order lines unchanged.
                        result = await VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(new MapCatalogueItemAndInventoryRequest
                        {
                            VesselId = _createRequisitionParameter.VesselId,
                            ComponentId = RequisitionDetails.EquipmentId,
                            Request = parts,
                        }, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Parts are matched to the response by catalogue item id. A part with no match
                    // keeps its blank inventory id.
                    if (result != null)
                    {
                        RequisitionDetails.PartList.Where(x => string.IsNullOrWhiteSpace(x.VesselInventoryId) && x.QuantityRequired > 0).ToList().ForEach(x =>
                        {
                            // Unmatched parts keep their current component id. The component id
                            // for a matched part prefers the requisition's equipment over the
                            // parameter's component.
                            if (result.Result.Any(y => y.CatalogueItemId == x.CatalogueItemId))
                            {
                                x.VesselInventoryId = result.Result.FirstOrDefault(y => y.CatalogueItemId == x.CatalogueItemId).VivId;
                                x.ComponentId = !string.IsNullOrWhiteSpace(RequisitionDetails.EquipmentId) ? RequisitionDetails.EquipmentId : _createRequisitionParameter != null ? _createRequisitionParameter.ComponentId : null;
                                x.ComponentName = result.Result.FirstOrDefault(y => y.CatalogueItemId == x.CatalogueItemId).ComponentName;
                            }
                        });

                        // Supplier quotes get the new inventory ids so that the saved quotes point
                        // at the same items as the order lines.
                        if (RequisitionDetails.Entity.BelvitoSuppliers != null && RequisitionDetails.Entity.BelvitoSuppliers.Any())
                        {
                            var supplierProducts = RequisitionDetails.Entity.BelvitoSuppliers.Where(y => y.SupplierProductQuote != null && y.SupplierProductQuote.Any()).SelectMany(x => x.SupplierProductQuote);

                            if (supplierProducts != null && supplierProducts.Any())
                            {
                                foreach (var supplierProductQuote in supplierProducts)
                                {
                                    // A quote matches a part by marketplace product id, compared
                                    // as text with CatalogItemSourceId, or by catalogue item id.
                                    // The first matching part wins.
                                    var part = RequisitionDetails.PartList.FirstOrDefault(y => y.CatalogItemSourceId == supplierProductQuote.BelvitoProductId.ToString() || y.CatalogueItemId == supplierProductQuote.CatalogItemId);
                                    if (part != null)
                                    {
                                        supplierProductQuote.VivId = part.VesselInventoryId;
                                    }
                                }
                            }
                        }

                        // Rebuilds the lines from the whole basket. Saved lines are included only
                        // when edited or removed, and new lines only when not removed. Example: L1
                        // edited is included, L2 unchanged is left out, and a new part becomes a
                        // new line.
                        RequisitionDetails.Entity.OrderLineDetails = RequisitionDetails.PartList.Where(x => (!String.IsNullOrWhiteSpace(x.OrderLineId) && (x.IsDirty || x.IsDeleted)) || (x.OrderLineId == null && !x.IsDeleted))
                            .Select(x => new CreateRequisitionLineDetails
                            {
                                AccountId = RequisitionDetails.AccountId,
                                EquipmentId = x.ComponentId,
                                QuantityRemainingOnBoard = x.QuantityROB.GetValueOrDefault(),
                                OrderLineId = RequisitionDetails.IsCopyOrder ? null : x.OrderLineId,
                                QuantityRequired = Convert.ToInt32(x.QuantityRequired),
                                VesselInventoryId = x.VesselInventoryId,
                                IsDeleted = Convert.ToBoolean(x.IsDeleted),
                                Unit = x.MeasurUnit,
                                IsItemNotValidatedWithMarketPlace = x.IsItemNotValidatedWithMarketPlace,
                                ItemNotFoundInMarketPlace = x.ItemNotFoundInMarketPlace
                            }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the vessel header that the wrapper displays and reads the vessel name from it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused by later refreshes, with only its
            // vessel id changed.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            // Falls back to an empty name when the vessel detail is missing.
            _vesselName = (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null) ? _vesselHeaderDetail.VesselDetail.Name : "";
        }

        /// <summary>
        /// Only SubVessel orders with a vessel inventory id load service details here. Edit and
        /// copy may replace the result later.
        /// </summary>
        private async Task GetServiceDetails(CancellationToken cancelToken)
        {
            if (_createRequisitionParameter != null && _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel && !String.IsNullOrWhiteSpace(_createRequisitionParameter.VesselInventoryId))
            {
                AddIsBusy();
                try
                {
                    var request = new GetServiceHeaderDetailByVivIdRequest { VesselInventoryId = _createRequisitionParameter.VesselInventoryId, ComponentId = _createRequisitionParameter.ComponentId };
                    _serviceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceHeaderDetailByVivId(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Reloads service details for an existing SubVessel order by company and order number. It
        /// uses a default token, so the call cannot be cancelled.
        /// </summary>
        private async Task GetServiceDetailsByCoyIdOrderNumber()
        {
            if (_createRequisitionParameter != null && _createRequisitionParameter.OrderType == PurchaseOrderType.SubVessel && !String.IsNullOrWhiteSpace(_createRequisitionParameter.OrderNumber) && !string.IsNullOrWhiteSpace(_companyAccountDetails.COY_ID))
            {
                AddIsBusy();
                CancellationToken cancelToken = default(CancellationToken);
                try
                {
                    var request = new GetServiceDetailByCoyIdOrderNoRequest { CoyId = _companyAccountDetails.COY_ID, OrderNo = _createRequisitionParameter.OrderNumber, ComponentId = _componentDetails.ComponentId };
                    _serviceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceDetailByCoyIdOrderNo(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Loads a saved requisition and its order header for edit mode, then replaces
        /// RequisitionDetails with a wrapper built from them.
        /// </summary>
        private async Task GetRequisitionDetails()
        {
            OrderPreviewViewModel orderHeaderDetails = null;

            OrderPreview orderHeaderDetail = null;

            CreateRequisitionRequest requisitionDetail = null;

            CancellationToken token = default(CancellationToken);

            AddIsBusy();
            try
            {
                var request = new GetVesselRequisitionForEditRequest { CoyId = _companyAccountDetails.COY_ID, OrderNumber = _createRequisitionParameter.OrderNumber };
                // The header is fetched only after the requisition is found, using the company and
                // order number that the requisition returned.
                requisitionDetail = await VMService.DataService.PurchasingDataserviceAPI.GetVesselRequisitionForEdit(request, token);

                // Both calls use a default token, so they run to completion even if the wizard
                // refreshes again.
                if (requisitionDetail != null)
                {
                    orderHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest { AccountingCompanyId = requisitionDetail.AccountingCompanyId, OrderNumber = requisitionDetail.OrderNumber }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (orderHeaderDetail != null)
            {
                orderHeaderDetails = new OrderPreviewViewModel(orderHeaderDetail, NavigationContext);
            }

            if (requisitionDetail != null)
            {
                // Nullable dry-dock and defect flags default to false. The order type comes from
                // the stored order, not from the parameter.
                RequisitionDetails = new CreateRequisitionRequestViewModelWrapper(requisitionDetail, NavigationContext, false)
                {
                    IsApplicableForDryDock = requisitionDetail.ApplicableForDryDock.GetValueOrDefault(),
                    IsDefectWorkOrderLinked = requisitionDetail.DefectWorkOrderLinked.GetValueOrDefault(),
                    IsCopyOrder = _createRequisitionParameter.IsCopyOrder,
                    CurrencyName = _companyAccountDetails.CUR_ID,
                    ComponentDetails = _componentDetails,
                    VesselName = _vesselName,
                    VesselHeaderDetail = _vesselHeaderDetail,
                    OrderType = requisitionDetail.OrderType,
                    ComponentDetailList = new SpecialisedObservableCollection<Lookup>(),
                    SystemAreaHierarchyList = _componentHierarchy != null ? new List<ComponentHierarchyResponseViewModel>(_componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext))).OrderByDescending(x => x.Index).ToList() : null,
                    ServiceDetails = _serviceDetails,
                    AccessoryWorkList = _accessoryWorkList,
                };
                // Set after the initializer together with the header preview, which stays null
                // when the header was not found.
                RequisitionDetails.IsEditMode = true;
                RequisitionDetails.OrderHeaderDetail = orderHeaderDetails;
            }
        }

        /// <summary>
        /// Runs when the wrapper reports a save. It starts the follow-up work only for a wrapper
        /// with an entity and while a parameter is still held.
        /// </summary>
        private void RequisitionDetails_SaveExecuted(object sender, EventArgs<bool> eventArg)
        {
            var result = sender as CreateRequisitionRequestViewModelWrapper;
            if (result != null
                && result.Entity != null
                && _createRequisitionParameter != null)
            {
                var task = OnSaveExecutedAsync(result);
            }
        }

        /// <summary>
        /// Saves the work-order and certificate links at the same time, then runs the caller's
        /// callback, then saves documents. Saving the documents closes the wizard.
        /// </summary>
        private async Task OnSaveExecutedAsync(CreateRequisitionRequestViewModelWrapper result)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The two link saves build separate requests and run in parallel.
            await Task.WhenAll(SaveWorkOrders(result, token), SaveCertificates(result, token));

            if (result != null)
            {
                // The caller's callback runs before documents are saved, so it sees the entity
                // before attachments are uploaded.
                AfterSaveExectution(result.Entity);
            }

            // SaveOrderDocuments ends with CloseAfterSave, so nothing may follow this call.
            await SaveOrderDocuments(result, token);
        }

        private void AfterSaveExectution(CreateRequisitionRequest orderDetail)
        {
            if (_onAfterSaveAction != null)
            {
                _onAfterSaveAction(orderDetail);
            }
        }

        /// <summary>
        /// Builds link rows only for certificates whose link state changed. Returns null when there
        /// are none, and then no call is made.
        /// </summary>
        private VesselModuleAssociationRequest GetCertificateVesselModuleAssociationRequest(CreateRequisitionRequestViewModelWrapper result)
        {
            if (result.CertificateList != null && result.CertificateList.Any())
            {
                // Same toggle rule as the order lines: unlinked and kept becomes a new link, and
                // linked and removed becomes a delete. A null IsDeleted counts as false.
                var certificates = result.CertificateList.Where(x => (String.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted.GetValueOrDefault())
                                                                        || (!String.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted.GetValueOrDefault()));

                if (certificates != null && certificates.Any())
                {
                    // Each row links the certificate log record, as the source, to this order, as
                    // the related record, with the NotAssociated type.
                    var linkRequest = new VesselModuleAssociationRequest { ModuleAssociations = new List<VesModuleAssociationDetail>() };

                    foreach (var certificate in certificates)
                    {
                        linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                        {
                            VmaId = certificate.VmaId,
                            CoyId = result.AccountingCompanyId,
                            VesId = result.VesselId,
                            OrderNo = result.OrderNumber,
                            RelatedId = result.OrderId,
                            SourceId = certificate.VesselCertificateLogId,
                            SourceName = VesselModuleAssociationTable.VesselCertificateRecord.GetKeyValue(),
                            RelatedTo = VesselModuleAssociationTable.Orders.GetKeyValue(),
                            AssociationTypeId = VesselModuleAssociationType.NotAssociated.GetKeyValue(),
                            IsDeleted = certificate.IsDeleted.GetValueOrDefault(),
                        });
                    }
                    return linkRequest;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends certificate links only when at least one changed. The response is not read.
        /// </summary>
        private async Task SaveCertificates(CreateRequisitionRequestViewModelWrapper result, CancellationToken token)
        {
            var linkRequest = GetCertificateVesselModuleAssociationRequest(result);

            AddIsBusy();
            UpdateResponse<bool> response = null;
            try
            {
                // A null request from the builder means there is nothing to send.
                if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same flow as SaveCertificates, for the work-order links.
        /// </summary>
        private async Task SaveWorkOrders(CreateRequisitionRequestViewModelWrapper result, CancellationToken token)
        {
            var linkRequest = GetWorkOrderVesselModuleAssociationRequest(result);

            AddIsBusy();
            UpdateResponse<bool> response = null;
            try
            {
                if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds link rows for work orders whose link state changed, with the same new-or-removed
        /// rule as certificates. The direction of each link depends on the order type.
        /// </summary>
        private VesselModuleAssociationRequest GetWorkOrderVesselModuleAssociationRequest(CreateRequisitionRequestViewModelWrapper result)
        {
            if (result.WorkOrderList != null && result.WorkOrderList.Any())
            {
                var workOrders = result.WorkOrderList.Where(x => (string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted == false)
                                                                        || (!String.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted == true));
                // For SubVessel orders the work order is the source and the order the related
                // record, with the SubVessels type. For other orders the two are swapped and the
                // type is Spares. Example: a Spare order gives SourceId = OrderId and RelatedId =
                // WorkOrderId.
                bool isPartOrder = result.OrderType == PurchaseOrderType.SubVessel;
                if (workOrders != null && workOrders.Any())
                {
                    var linkRequest = new VesselModuleAssociationRequest { ModuleAssociations = new List<VesModuleAssociationDetail>() };

                    foreach (var workOrder in workOrders)
                    {
                        linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                        {
                            VmaId = workOrder.VmaId,
                            CoyId = result.AccountingCompanyId,
                            VesId = result.VesselId,
                            OrderNo = result.OrderNumber,
                            RelatedId = isPartOrder ? result.OrderId : workOrder.WorkOrderId,
                            SourceId = isPartOrder ? workOrder.WorkOrderId : result.OrderId,
                            SourceName = isPartOrder ? VesselModuleAssociationTable.WorkOrder.GetKeyValue() : VesselModuleAssociationTable.Orders.GetKeyValue(),
                            RelatedTo = isPartOrder ? VesselModuleAssociationTable.Orders.GetKeyValue() : VesselModuleAssociationTable.WorkOrder.GetKeyValue(),
                            AssociationTypeId = isPartOrder ? VesselModuleAssociationType.SubVessels.GetKeyValue() : VesselModuleAssociationType.Spares.GetKeyValue(),
                            IsDeleted = workOrder.IsDeleted,
                        });
                    }
                    return linkRequest;
                }
            }
            return null;
        }

        /// <summary>
        /// Final save stage. It deletes purchase-basket entries, saves and uploads attachments,
        /// notifies whoever opened the wizard, then clears busy and dirty state and closes. The
        /// clean-up and close run even when result is null.
        /// </summary>
        private async Task SaveOrderDocuments(CreateRequisitionRequestViewModelWrapper result, CancellationToken cancellationToken)
        {
            if (result != null)
            {
                // Basket entries are removed only when the order started from the purchase basket.
                if (RequisitionDetails != null && RequisitionDetails.IsFromPurchaseBasket)
                {
                    await DeletePurchaseBasketEntries();
                }

                // Attachments and notifications need an order number, so a save that produced none
                // skips both but still closes.
                if (!string.IsNullOrWhiteSpace(result.OrderNumber))
                {
                    // Finds the attachments step by exact type, not by its position in the step
                    // list.
                    var attachmentStep = (RequisitionNotesAttachmentsWizardStepViewModel)Steps
                                                                                            .Where(x => x.GetType() == typeof(RequisitionNotesAttachmentsWizardStepViewModel))
                                                                                            .FirstOrDefault();

                    if (attachmentStep != null)
                    {
                        AddIsBusy();
                        try
                        {
                            var documents = new List<DocumentDetail>();
                            foreach (var item in attachmentStep.Items)
                            {
                                // Only new documents (no DocId) or edited ones are saved.
                                // Unchanged saved documents are skipped.
                                if (item.IsDirty == true || string.IsNullOrWhiteSpace(item.DocId))
                                {
                                    // The item's entity is stamped with this order's number and
                                    // company before the request reads the item's fields.
                                    item.Entity.Title = item.DocumentTitle;
                                    item.Entity.OrderNo = result.OrderNumber;
                                    item.Entity.CoyId = result.AccountingCompanyId;

                                    // RefetchAfterSave asks for the saved document back, so the
                                    // new DocId can be read from the result.
                                    var request = new TechnicalDocumentEntityDetail
                                    {
                                        DocId = item.DocId,
                                        CloudStatus = item.CloudStatus,
                                        Comment = item.Comment,
                                        CoyId = item.CoyId,
                                        DctId = item.DctId,
                                        Source = item.Source,
                                        SourceId = item.SourceId,
                                        TdcId = item.TdcId,
                                        Title = item.Title,
                                        FileData = item.FileData,
                                        FileSize = item.FileSize,
                                        FileType = item.FileType,
                                        OrderNo = item.OrderNo,
                                        DatRequiredToSync = item.DatRequiredToSync,
                                        RefetchAfterSave = true
                                    };

                                    // Each document is saved one after another. Task.Run moves the
                                    // call off the calling thread.
                                    var savedTechnicalDocument = await Task.Run(() => VMService.DataService.PurchasingDataserviceAPI.SaveTechnicalDocument(request, cancellationToken));

                                    // Only documents that were new get a cloud upload entry,
                                    // linked by the DocId the save returned. Edited documents are
                                    // only re-saved.
                                    if (item.DocId == null && savedTechnicalDocument != null)
                                    {
                                        documents.Add(new DocumentDetail
                                        {
                                            EtxId = "GLAS00000013",
                                            VesId = result.VesselId,
                                            SourceId = savedTechnicalDocument.Result.DocId,
                                            FilePath = item.FileName,
                                            IsDeleted = item.IsDeleted,
                                            Title = Path.GetFileName(item.FileName),
                                            RequiredToSync = item.DatRequiredToSync.GetValueOrDefault()
                                        });
                                    }
                                }
                            }

                            // New documents are uploaded in one batch as linked documents, with
                            // the given success messages.
                            if (documents != null && documents.Any())
                            {
                                await attachmentStep.Items.UploadCloudDocuments(documents, "Document(s) uploaded successfully.", "Document deleted successfully.", DocumentCategory.LinkedDocument);
                            }
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // The notification depends on where the wizard was opened. A
                        // defect-manager caller gets [OrderId, OrderNumber], a hotel-defect caller
                        // gets [AccountingCompanyId, OrderNumber], a certificate caller gets an
                        // empty string under its ParentId token, and any other caller gets the
                        // order number.
                        if (_createRequisitionParameter != null && _createRequisitionParameter.IsFromDefectManager)
                        {
                            var detail = new System.Collections.Generic.List<string>();
                            detail.Add(result.OrderId);
                            detail.Add(result.OrderNumber);
                            Messenger.Default.Send<System.Collections.Generic.List<string>>(detail, "Create Requisition");
                        }
                        else if (_createRequisitionParameter != null && _createRequisitionParameter.IsFromHotelDefect)
                        {
                            var detail = new System.Collections.Generic.List<string>();
                            detail.Add(result.AccountingCompanyId);
                            detail.Add(result.OrderNumber);
                            Messenger.Default.Send<System.Collections.Generic.List<string>>(detail, "Create Requisition");
                        }
                        else if (_createRequisitionParameter != null && _createRequisitionParameter.IsFromCertificate)
                        {
                            Messenger.Default.Send("", _createRequisitionParameter.ParentId);
                        }
                        else
                        {
                            // Messenger matches by message type and token, so the string and
                            // List<string> receivers on "Create Requisition" are distinct.
                            Messenger.Default.Send<string>(result.OrderNumber, "Create Requisition");
                        }
                    }
                }
            }

            // Resets busy and dirty state completely before closing, whatever state the steps
            // above left.
            ClearIsBusy();
            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            CloseAfterSave();
        }

        /// <summary>
        /// Removes the purchase-basket entries behind this order's lines, then asks listeners to
        /// refresh the basket count.
        /// </summary>
        private async Task DeletePurchaseBasketEntries()
        {
            CancellationToken token = default(CancellationToken);
            UpdateResponse<bool> result = null;

            List<string> pbtIds = null;
            // Gathers basket ids from every order line. With no lines pbtIds stays null, but the
            // request is still sent with the vessel and equipment.
            if (RequisitionDetails != null && RequisitionDetails.Entity != null && RequisitionDetails.Entity.OrderLineDetails != null && RequisitionDetails.Entity.OrderLineDetails.Any())
                pbtIds = RequisitionDetails
                                .Entity
                                .OrderLineDetails.Where(x => x.PurchaseBasketIds != null && x.PurchaseBasketIds.Any())
                                .SelectMany(x => x.PurchaseBasketIds)
                                .ToList();

            var request = new DeletePurchaseBasketInventoryRequest
            {
                VesselId = RequisitionDetails.VesselId,
                PtrIdMain = RequisitionDetails.EquipmentId,
                PbtIds = pbtIds
            };

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.DeletePurchaseBasketInventory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The count refresh is sent only when the delete reports success.
            if (result != null && result.Result == true)
            {
                Messenger.Default.Send<bool>(true, "RefreshPurchaseBasketCountToken");
            }
        }

        /// <summary>
        /// The source order is read with the caller's company id and copied into the vessel's
        /// current company. OrderCopiedFromCoyId is set to the source company id.
        /// </summary>
        private async Task GetRequisitionDetailsForCopyOrder()
        {
            // A default token is used, so the copy fetch cannot be cancelled.
            CreateRequisitionRequest requisitionDetail = null;

            CancellationToken token = default(CancellationToken);

            AddIsBusy();
            try
            {
                // NewCoyId is the vessel's current company, so the returned request is prepared
                // for that company.
                var request = new GetVesselRequisitionForCopyRequest { CoyId = _createRequisitionParameter.CoyId, OrderNumber = _createRequisitionParameter.OrderNumber, NewCoyId = _companyAccountDetails.COY_ID };
                requisitionDetail = await VMService.DataService.PurchasingDataserviceAPI.GetVesselRequisitionForCopy(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The wrapper keeps the source order number for now. Finish clears OrderNumber and
            // OrderId for copies before the confirmation view opens.
            if (requisitionDetail != null)
            {
                RequisitionDetails = new CreateRequisitionRequestViewModelWrapper(requisitionDetail, NavigationContext, false)
                {
                    AccountingCompanyId = _companyAccountDetails.COY_ID,
                    IsEditMode = _createRequisitionParameter.IsEditMode,
                    IsCopyOrder = _createRequisitionParameter.IsCopyOrder,
                    OrderNumber = _createRequisitionParameter.OrderNumber,
                    CurrencyName = _companyAccountDetails.CUR_ID,
                    ComponentDetails = _componentDetails,
                    VesselHeaderDetail = _vesselHeaderDetail,
                    VesselName = _vesselName,
                    OrderType = requisitionDetail.OrderType,
                    ComponentDetailList = new SpecialisedObservableCollection<Lookup>(),
                    SystemAreaHierarchyList = _componentHierarchy != null ? new List<ComponentHierarchyResponseViewModel>(_componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext))).OrderByDescending(x => x.Index).ToList() : null,
                    ServiceDetails = _serviceDetails,
                    AccessoryWorkList = _accessoryWorkList,
                    OrderCopiedFromCoyId = _createRequisitionParameter.CoyId,
                    OrderCopiedFromOrderNumber = _createRequisitionParameter.OrderNumber,
                };
            }
        }

        /// <summary>
        /// Looks up the account for the parameter's system area in the vessel's company. With no
        /// system area or no company the field stays as it was.
        /// </summary>
        private async Task GetComponentAccountCode()
        {
            if (_createRequisitionParameter != null && _companyAccountDetails != null && !String.IsNullOrWhiteSpace(_companyAccountDetails.COY_ID) && !string.IsNullOrWhiteSpace(_createRequisitionParameter.SystemAreaId))
            {
                CancellationToken token = default(CancellationToken);
                AddIsBusy();
                try
                {
                    var request = new GetComponentAccountCodeRequest { PgrId = _createRequisitionParameter.SystemAreaId, CoyId = _companyAccountDetails.COY_ID };
                    _componentAccountCode = await VMService.DataService.PurchasingDataserviceAPI.GetComponentAccountCode(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Loads the accessory-work attribute table by name into view models.
        /// </summary>
        private async Task GetAccessoryWork(CancellationToken token)
        {
            List<TableAttribute> accessoryWorks = null;

            AddIsBusy();
            try
            {
                accessoryWorks = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("AccessoryWork", token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or failed load still leaves an empty collection, so the steps always get a
            // list.
            if (accessoryWorks != null && accessoryWorks.Any())
            {
                _accessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>(NavigationContext, accessoryWorks.Select(x => new AccessoryWorkViewModel(x, NavigationContext, false)).ToList());
            }
            else
            {
                _accessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the signed-in user as part of the parallel loads.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            try
            {
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets a marketplace access token for the requisition's vessel. Returns null when there is
        /// no vessel id or the call is cancelled.
        /// </summary>
        private async Task<BelvitoTokenResponse> GetBelvitoToken()
        {
            BelvitoTokenResponse belvitoToken = null;

            if (RequisitionDetails != null
                && !string.IsNullOrWhiteSpace(RequisitionDetails.VesselId))
            {
                // The helper is disposed after the single call.
                using (var apiHelper = new MarketPlaceApiMethods())
                {
                    AddIsBusy();
                    try
                    {
                        belvitoToken = await apiHelper.GetMarketPlaceToken(RequisitionDetails.VesselId);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }

            return belvitoToken;
        }

        /// <summary>
        /// Asks the marketplace for offers on the basket's products at the selected port and
        /// records on the wrapper whether any came back. Needs a basket and loaded vessel details,
        /// and otherwise does nothing. Both callers set _marketPlaceSuppliers to null first, so a
        /// skipped call leaves it null.
        /// </summary>
        private async Task GetMarketPlaceSuppliersForSelectedProducts()
        {
            if (RequisitionDetails != null
                && RequisitionDetails.PartList != null
                && RequisitionDetails.PartList.Any()
                && RequisitionDetails.VesselHeaderDetail != null
                && RequisitionDetails.VesselHeaderDetail.VesselDetail != null)
            {
                // The company falls back to the vessel's company when the requisition has none. A
                // blank port code becomes null.
                var request = new BelvitoApiRequest
                {
                    CoyId = RequisitionDetails.AccountingCompanyId ?? RequisitionDetails.VesselHeaderDetail.VesselDetail.CoyId,
                    VesselId = RequisitionDetails.VesselId,
                    OrderId = RequisitionDetails.OrderId,
                    PortCode = !string.IsNullOrWhiteSpace(RequisitionDetails.SelectedPortUnCode) ? RequisitionDetails.SelectedPortUnCode : null,
                };

                // The token and base URL are attached only when a token was obtained.
                var belvitoToken = await GetBelvitoToken();
                if (belvitoToken != null)
                {
                    request.AccessToken = belvitoToken.AccessToken;
                    request.BaseUrl = belvitoToken.BaseUrl;
                }

                // Only parts that are not removed and have a marketplace product id are asked
                // about. Example: three parts, one without a source id and one removed, send one
                // product id.
                if ((RequisitionDetails.PartList.Any(x => !string.IsNullOrWhiteSpace(x.CatalogItemSourceId))))
                {
                    request.ProductIds = RequisitionDetails.PartList.Where(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.CatalogItemSourceId)).Select(y => y.CatalogItemSourceId).ToList();
                }

                using (var apiHelper = new MarketPlaceApiMethods())
                {
                    try
                    {
                        // Offers are requested only with at least one product id and a port code.
                        // Without a selected port the offers stay null.
                        if (request.ProductIds != null && request.ProductIds.Any() && !string.IsNullOrWhiteSpace(request.PortCode))
                        {
                            _marketPlaceSuppliers = await apiHelper.GetMarketPlaceOffers(request);
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // The flags and offer count shown on the wrapper follow the offers list. With no
                // offers the catalogue source is cleared and the count is 0.
                if (RequisitionDetails != null)
                {
                    if (_marketPlaceSuppliers != null && _marketPlaceSuppliers.Any())
                    {
                        RequisitionDetails.HasMarketPlaceSuppliers = true;
                        RequisitionDetails.CatalogueSource = CatalogSource.MarketPlace.GetKeyValue(); // For Marketplace suppliers
                        RequisitionDetails.NumberOfMarketPlaceOfferAvailable = _marketPlaceSuppliers.Count;
                    }
                    else
                    {
                        RequisitionDetails.HasMarketPlaceSuppliers = false;
                        RequisitionDetails.CatalogueSource = null; // For Non Marketplace suppliers
                        RequisitionDetails.NumberOfMarketPlaceOfferAvailable = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the supplier step with whichever list has entries, marketplace first and catalogue
        /// second, and hides it when neither has any.
        /// </summary>
        private void ShowSupplierStep()
        {
            // This list may hold default suppliers converted by GetDefaultSuppliersForOrder, so
            // defaults also show here.
            if (_marketPlaceSuppliers != null && _marketPlaceSuppliers.Any())
            {
                _supplierQuoteStep.SetMarketPlaceSuppliers(_marketPlaceSuppliers);
                _supplierQuoteStep.IsVisible = true;
            }
            else if (_catalogSuppliers != null && _catalogSuppliers.Any())
            {
                _supplierQuoteStep.SetCatalogSuppliers(_catalogSuppliers);
                _supplierQuoteStep.IsVisible = true;
            }
            else
            {
                _supplierQuoteStep.IsVisible = false;
            }
        }

        /// <summary>
        /// Asks whether the vessel uses the marketplace and stores the answer on the parameter.
        /// </summary>
        private async Task GetMarketPlaceFlagForVessel()
        {
            if (_createRequisitionParameter != null && _createRequisitionParameter.IsBelvitoCatalogAvailable)
            {
                return;
            }

            bool? result = null;

            AddIsBusy();
            CancellationToken token = default(CancellationToken);
            var coyId = _companyAccountDetails != null ? _companyAccountDetails.COY_ID : null;
            var vesselId = _createRequisitionParameter != null ? _createRequisitionParameter.VesselId : null;

            try
            {
                if (!String.IsNullOrWhiteSpace(vesselId))
                {
                    result = await VMService.DataService.SSMarinePMSOrdersAPI.GetMarketPlaceFlagForVessel(coyId, vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null answer, from a missing vessel id or a cancelled call, becomes false.
            _createRequisitionParameter.IsBelvitoCatalogAvailable = result.GetValueOrDefault();
        }

        /// <summary>
        /// Fetches the marketplace texts into the parameter, where RefreshAsync and the summary
        /// step read them. A cancelled call leaves the previous value.
        /// </summary>
        private async Task GetMarketPlaceTexts()
        {
            CancellationToken token = default(CancellationToken);
            try
            {
                _createRequisitionParameter.MarketPlaceTexts = await VMService.DataService.SSMarineAPI.GetMarketPlaceText(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Forward navigation with per-step checks, chosen by the current step's exact type. Steps
        /// without their own branch just move forward.
        /// </summary>
        private async Task SetNext()
        {
            // The details step moves on only when it validates and either a position port or the
            // home port is selected. Otherwise an alert asks for one.
            if (CurrentStep != null && CurrentStep.GetType() == typeof(RequisitionDetailsWizardStepViewModel))
            {
                var currentStep = CurrentStep as RequisitionDetailsWizardStepViewModel;
                if (currentStep != null && currentStep.Validate())
                {
                    if (currentStep.SelectedPort == null && currentStep.SelectedHomePort == null)
                    {
                        var dialogParameters = new DialogParameters
                        {
                            Content = "Please, Select the expected delivery port from the Position list or Default home port."
                        };
                        VMService.DialogService.Alert(dialogParameters);
                    }
                    else
                    {
                        base.Next();
                    }
                }
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(AddSparesOrderLinesWizardStepViewModel))
            {
                var currentStep = CurrentStep as AddSparesOrderLinesWizardStepViewModel;
                // The basket is checked before the step itself, so its alert is shown even when
                // the step's own validation would also fail.
                bool orderLinesValid = ValidateOrderLines();
                if (currentStep != null && orderLinesValid && currentStep.Validate())
                {
                    await currentStep.SetGoNext();

                    // With marketplace on and at least one part that is neither matched to the
                    // marketplace nor marked as not found, the user chooses between validating
                    // first and continuing.
                    if (RequisitionDetails.IsMarketPlaceCatalogAvailable
                        && RequisitionDetails.PartList != null
                        && RequisitionDetails.PartList.Any(x => string.IsNullOrWhiteSpace(x.CatalogItemSourceId) && !x.ItemNotFoundInMarketPlace))
                    {
                        //Display dialog to proceed now with Validate button or Next button
                        var dialogParameters = new DialogParameters
                        {
                            Content = "It is recommended to validate basket items with Marketplace to view offers in the next step.",
                            OkButtonContent = "Proceed to Validate",
                            CancelButtonContent = "Proceed Without Validation",
                            Closed = async value =>
                            {
                                // "Proceed to Validate" keeps the user on this step. Any result
                                // that converts to false, null included, loads suppliers and moves
                                // on.
                                if (!Convert.ToBoolean(value))
                                {
                                    await GetDefaultSuppliers();

                                    RequisitionDetails.ShowHeaderOrderLinesDropdown = false;

                                    base.Next();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        await GetDefaultSuppliers();

                        RequisitionDetails.ShowHeaderOrderLinesDropdown = false;

                        base.Next();
                    }
                }
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(AddConsumablesOrderLinesWizardStepViewModel))
            {
                // Same flow as the spares step, for consumable order lines.
                var currentStep = CurrentStep as AddConsumablesOrderLinesWizardStepViewModel;
                bool orderLinesValid = ValidateOrderLines();
                if (currentStep != null && orderLinesValid && currentStep.Validate())
                {
                    await currentStep.SetGoNext();

                    if (RequisitionDetails.IsMarketPlaceCatalogAvailable
                        && RequisitionDetails.PartList != null
                        && RequisitionDetails.PartList.Any(x => string.IsNullOrWhiteSpace(x.CatalogItemSourceId) && !x.ItemNotFoundInMarketPlace))
                    {
                        //Display dialog to proceed now with Validate button or Next button
                        var dialogParameters = new DialogParameters
                        {
                            Content = "It is recommended to validate basket items with Marketplace to view offers in the next step.",
                            OkButtonContent = "Proceed to Validate",
                            CancelButtonContent = "Proceed Without Validation",
                            Closed = async value =>
                            {
                                if (!Convert.ToBoolean(value))
                                {
                                    await GetDefaultSuppliers();

                                    RequisitionDetails.ShowHeaderOrderLinesDropdown = false;

                                    base.Next();
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        await GetDefaultSuppliers();

                        RequisitionDetails.ShowHeaderOrderLinesDropdown = false;
                        base.Next();
                    }
                }
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(AddServicesOrderLinesWizardStepViewModel))
            {
                // Service order lines have no validation here. Suppliers are loaded and the wizard
                // moves on.
                await GetDefaultSuppliers();
                base.Next();
            }

            else if (CurrentStep != null && CurrentStep.GetType() == typeof(AddSupplierDetailsWizardStepViewModel))
            {
                // The supplier step blocks moving on while a preferred supplier has no reason.
                var step = (AddSupplierDetailsWizardStepViewModel)CurrentStep;

                if (!(step.CheckPreferredSupplier()))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Reason is mandatory for preferred supplier");
                }
                else
                {
                    base.Next();
                }
            }
            else
            {
                // Notes and any other steps move on without checks.
                base.Next();
            }
        }

        /// <summary>
        /// The basket passes when it has at least one item that is not removed and no such item has
        /// zero quantity. Each failure shows its own warning.
        /// </summary>
        private bool ValidateOrderLines()
        {
            bool isValidOrderList = true;

            // Example: a basket of two removed items counts zero live items, so it fails with "No
            // items added in basket.".
            if (RequisitionDetails.SelectedItemBasket == null || (RequisitionDetails.SelectedItemBasket != null && RequisitionDetails.SelectedItemBasket.Count(x => x.IsDeleted == false) == 0))
            {
                isValidOrderList = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No items added in basket.");
            }
            else if (RequisitionDetails.SelectedItemBasket.Any(x => x.IsDeleted == false && x.QuantityRequired == 0))
            {
                isValidOrderList = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Some of the items added in basket has no quantity added.");
            }

            return isValidOrderList;
        }

        /// <summary>
        /// Loads suppliers for the supplier step during navigation, then shows or hides that step.
        /// Unlike GetSuppliersAndSaveRequisition it builds no supplier view models for saving.
        /// </summary>
        private async Task GetDefaultSuppliers()
        {
            _marketPlaceSuppliers = null;

            // Marketplace orders ask only the marketplace. Other orders try the catalogue and fall
            // back to default suppliers when the catalogue returns none.
            if (RequisitionDetails.IsMarketPlaceCatalogAvailable)
            {
                await GetMarketPlaceSuppliersForSelectedProducts();
            }
            else
            {
                if (RequisitionDetails != null && !string.IsNullOrWhiteSpace(RequisitionDetails.CatalogId))
                {
                    await GetCatalogSuppliersQuotation();
                }

                if (_catalogSuppliers == null || (_catalogSuppliers != null && !_catalogSuppliers.Any()))
                {
                    await GetDefaultSuppliersForOrder();
                }
            }

            // Runs even when every lookup came back empty, so the supplier step is hidden again.
            ShowSupplierStep();
        }

        /// <summary>
        /// Queries catalogue supplier offers for the live catalogue items at the expected port and
        /// delivery date, then records the result on the wrapper. It uses a default token, so the
        /// call is not cancellable.
        /// </summary>
        private async Task GetCatalogSuppliersQuotation()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = default(CancellationToken);

            // Only parts that are not removed and have a catalogue item id are quoted.
            var request = new CatalogSupplierRequest
            {
                CoyId = RequisitionDetails.AccountingCompanyId,
                CatId = RequisitionDetails.CatalogId,
                VesselId = RequisitionDetails.VesselId,
                PortId = RequisitionDetails.ExpectedPortId,
                OrderExpectedDeliveryDate = RequisitionDetails.ExpectedDeliveryDate,
                CatalogItemIds = RequisitionDetails.PartList.Where(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.CatalogueItemId)).Select(y => y.CatalogueItemId).ToList()
            };

            try
            {
                _catalogSuppliers = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogSuppliersOfferForOrder(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Catalogue suppliers are not marketplace suppliers, so the catalogue source is
            // cleared and the source id becomes the catalogue id.
            if (RequisitionDetails != null)
            {
                RequisitionDetails.HasCatalogSuppliers = _catalogSuppliers != null && _catalogSuppliers.Any();
                RequisitionDetails.CatalogueSource = null; // For Non Marketplace suppliers
                RequisitionDetails.CatalogueSourceId = RequisitionDetails.CatalogId;
            }
        }

        /// <summary>
        /// Fetches the default suppliers for the order type, account, vessel and equipment. They
        /// are also copied into the marketplace list so the supplier step can show them.
        /// </summary>
        private async Task GetDefaultSuppliersForOrder()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            var request = new DefaultSuppliersForOrderRequest
            {
                OrderType = RequisitionDetails.OrderType,
                AccId = RequisitionDetails.AccountId,
                VesId = RequisitionDetails.VesselId,
                PtrId = RequisitionDetails.EquipmentId
            };

            try
            {
                _defaultSuppliers = await VMService.DataService.SSMarinePMSOrdersAPI.GetDefaultSuppliersForOrder(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A non-empty result replaces the marketplace list, and an empty one leaves it null.
            if (_defaultSuppliers != null && _defaultSuppliers.Any())
            {
                _marketPlaceSuppliers = new List<BelvitoSupplierDetail>();

                // The rating is the enum description parsed as a number, with 0 for none or Blank.
                // Each supplier gets one quote per basket part carrying only its inventory id.
                _marketPlaceSuppliers.AddRange(_defaultSuppliers.Select(x => new BelvitoSupplierDetail
                {
                    SupplierId = x.SupplierId,
                    SupplierCurrency = x.SupplierCurrency,
                    SupplierName = x.SupplierName,
                    SupplierRating = x.SupplierRating != null && x.SupplierRating != SupplierRating.Blank ? Convert.ToInt32(x.SupplierRating.Value.GetDescription()) : 0,
                    IsDefaultSupplier = true,
                    SupplierProductQuote = RequisitionDetails.PartList != null && RequisitionDetails.PartList.Any() ? RequisitionDetails.PartList.Select(p => new BelvitoProductSupplierQuote { VivId = p.VesselInventoryId }).ToList() : new List<BelvitoProductSupplierQuote>()
                }));
            }
            else
            {
                _marketPlaceSuppliers = null;
            }

            // Records whether any default suppliers were found.
            if (RequisitionDetails != null)
            {
                RequisitionDetails.HasDefaultSuppliers = _defaultSuppliers != null && _defaultSuppliers.Any();
            }
        }

        /// <summary>
        /// Loads the catalogue header for the given id and updates the wrapper and the marketplace
        /// flag from it. A blank id or a cancelled call leaves the header null, and the catalogue
        /// panel is hidden.
        /// </summary>
        private async Task GetCatalogHeaderDetail(string catalogId)
        {
            CancellationToken cancellationToken = default(CancellationToken);
            _catalogHeaderDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(catalogId))
                {
                    _catalogHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailById(new GetCatalogueDetailByIdRequest() { CatalogueId = catalogId },
                        cancellationToken);
                }
            }
            catch (OperationCanceledException) { }

            if (_catalogHeaderDetail != null)
            {
                RequisitionDetails.ShowCatalogHeaderDetail = true;
                // The catalogue's own marketplace setting replaces the vessel flag. A null value
                // becomes false.
                _createRequisitionParameter.IsBelvitoCatalogAvailable = _catalogHeaderDetail.CatGoToMarketPlace.GetValueOrDefault();

                if (RequisitionDetails != null)
                {
                    RequisitionDetails.CatalogHeaderDetail = new CatalogueHeaderDetailViewModel(_catalogHeaderDetail, NavigationContext);
                }
            }
            else
            {
                RequisitionDetails.ShowCatalogHeaderDetail = false;
            }
        }

        /// <summary>
        /// Turns marketplace offers into supplier view models, with one product quote per live
        /// basket part, and computes their totals.
        /// </summary>
        public void SetMarketPlaceSuppliers(List<BelvitoSupplierDetail> marketPlaceSupplierList)
        {
            // The filter is deferred, so each supplier re-reads the current basket when it is
            // enumerated.
            var items = RequisitionDetails.PartList.Where(x => !x.IsDeleted);

            if (marketPlaceSupplierList != null && marketPlaceSupplierList.Any())
            {
                _suppliers = new List<BelvitoSupplierDetailViewModel>();
                foreach (var supplier in marketPlaceSupplierList)
                {
                    // Each supplier carries the requisition's expected port.
                    var supplierDetail = new BelvitoSupplierDetailViewModel(supplier, NavigationContext, false)
                    {
                        PortName = RequisitionDetails.PortName,
                        PortId = RequisitionDetails.ExpectedPortId
                    };

                    _suppliers.Add(supplierDetail);

                    if (supplier.SupplierProductQuote != null && items != null)
                    {
                        supplierDetail.ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext);
                        foreach (var part in items)
                        {
                            // Convert.ToInt32 turns a null source id into 0 and throws on
                            // non-numeric text.
                            var supplierQuote = new BelvitoProductSupplierQuoteViewModel(NavigationContext)
                            {
                                VivId = part.VesselInventoryId,
                                SequenceNumber = part.OrderLineNumber,
                                OrderLineQuantity = part.QuantityRequired,
                                CatalogItemId = part.CatalogueItemId,
                                BelvitoProductId = Convert.ToInt32(part.CatalogItemSourceId)
                            };

                            // An offer matches a part when its product id, as text, equals the
                            // part's source id. Parts without a match keep no unit costs.
                            var productQuote = supplier.SupplierProductQuote.FirstOrDefault(x => x.BelvitoProductId.ToString() == part.CatalogItemSourceId);
                            if (productQuote != null)
                            {
                                supplierQuote.BaseCurrencyUnitCost = productQuote.BaseCurrencyUnitCost;
                                supplierQuote.SupplierLocalCurrencyUnitCost = productQuote.SupplierLocalCurrencyUnitCost;
                            }

                            RaisePropertyChanged(() => supplierQuote.HasQuoted);

                            // Lead time is per supplier, so every quote of a supplier gets the
                            // same value.
                            supplierQuote.LeadTime = supplier.LeadTime;

                            supplierDetail.ProductQuotes.Add(supplierQuote);
                        }
                    }

                    // The not-quoted flags and counts are set before the totals, once all quotes
                    // for the supplier exist.
                    supplierDetail.IsMarketPlaceSupplier = true;
                    supplierDetail.SetIsItemsNotQuoted();
                    supplierDetail.SetNotQuotedItemsCount();
                    supplierDetail.CalculateBaseTotalCost();
                    supplierDetail.CalculateTotalCost();
                }
            }

            // A sole supplier is made the preferred one with a fixed reason, which satisfies the
            // preferred-reason check in SetNext.
            if (_suppliers != null && _suppliers.Count == 1)
            {
                var supplier = _suppliers.FirstOrDefault();
                if (supplier != null)
                {
                    supplier.PreferredSupplier = true;
                    supplier.PreferredSupplierReason = "Marketplace Supplier";
                }
            }
        }

        /// <summary>
        /// Turns catalogue offers into supplier view models with one quote per live basket part,
        /// matched by catalogue item id, and computes their totals.
        /// </summary>
        public void SetCatalogSuppliers(List<CatalogSupplierResponse> catalogSuppliers)
        {
            var items = RequisitionDetails.PartList.Where(x => !x.IsDeleted);

            if (catalogSuppliers != null && catalogSuppliers.Any())
            {
                _suppliers = new List<BelvitoSupplierDetailViewModel>();
                foreach (var supplier in catalogSuppliers)
                {
                    // A missing lead time becomes "1".
                    var supplierDetail = new BelvitoSupplierDetail
                    {
                        SupplierId = supplier.SupplierId,
                        SupplierName = supplier.SupplierName,
                        SupplierCurrency = supplier.SupplierCurrency,
                        SupplierRating = supplier.SupplierRating != null && supplier.SupplierRating != SupplierRating.Blank ? Convert.ToInt32(supplier.SupplierRating.Value.GetDescription()) : 0,
                        ExWorksCountryCode = supplier.ExWorksCountryCode,
                        ExWorksCountry = supplier.ExWorksCountry,
                        BaseCurrency = supplier.BaseCurrency,
                        PortId = supplier.PortId,
                        PortName = supplier.PortName,
                        LeadTime = supplier.LeadTime ?? "1",
                        QualityStandard = supplier.QualityDescription,
                        IsCatalogSupplier = true,
                    };

                    var supplierView = new BelvitoSupplierDetailViewModel(supplierDetail, NavigationContext, false);

                    _suppliers.Add(supplierView);

                    if (supplier.CatalogItemQuoteDetail != null && items != null)
                    {
                        supplierView.ProductQuotes = new SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel>(NavigationContext);
                        foreach (var part in items)
                        {
                            // Each quote starts with the part's inventory and catalogue ids.
                            var supplierQuote = new BelvitoProductSupplierQuoteViewModel(new BelvitoProductSupplierQuote { VivId = part.VesselInventoryId, CatalogItemId = part.CatalogueItemId }, NavigationContext)
                            {
                                SequenceNumber = part.OrderLineNumber,
                                OrderLineQuantity = part.QuantityRequired
                            };

                            // A catalogue quote matches when its CidId equals the part's catalogue
                            // item id. A match supplies the lead time from ExWorks and the unit
                            // costs in base and supplier currency.
                            var quote = supplier.CatalogItemQuoteDetail.FirstOrDefault(x => x.CidId == part.CatalogueItemId);
                            if (quote != null)
                            {
                                supplierQuote.LeadTime = Convert.ToString(quote.ExWorks);
                                supplierQuote.BaseCurrencyUnitCost = quote.BaseCurrencyUnitCost;
                                supplierQuote.SupplierLocalCurrencyUnitCost = quote.SupplierCurrencyUnitCost;
                            }

                            RaisePropertyChanged(() => supplierQuote.HasQuoted);

                            supplierView.ProductQuotes.Add(supplierQuote);
                        }
                    }

                    supplierView.SetIsItemsNotQuoted();
                    supplierView.SetNotQuotedItemsCount();
                    supplierView.CalculateBaseTotalCost();
                    supplierView.CalculateTotalCost();
                }
            }

            // As with marketplace offers, a sole catalogue supplier becomes preferred with a fixed
            // reason.
            if (_suppliers != null && _suppliers.Count == 1)
            {
                var supplier = _suppliers.FirstOrDefault();
                if (supplier != null)
                {
                    supplier.PreferredSupplier = true;
                    supplier.PreferredSupplierReason = "Catalog Supplier";
                }
            }
        }

        /// <summary>
        /// Turns default suppliers into view models. No product quote view models are built, so
        /// totals are not calculated here.
        /// </summary>
        public void SetDefaultSuppliers(List<SuppliersForRequisitionResponse> defaultSuppliers)
        {
            if (defaultSuppliers != null && defaultSuppliers.Any())
            {
                _suppliers = new List<BelvitoSupplierDetailViewModel>();
                foreach (var supplier in defaultSuppliers)
                {
                    // Rating and quotes are built as in GetDefaultSuppliersForOrder: one
                    // inventory-id-only quote per basket part.
                    var supplierDetail = new BelvitoSupplierDetail
                    {
                        SupplierId = supplier.SupplierId,
                        SupplierCurrency = supplier.SupplierCurrency,
                        SupplierName = supplier.SupplierName,
                        SupplierRating = supplier.SupplierRating != null && supplier.SupplierRating != SupplierRating.Blank ? Convert.ToInt32(supplier.SupplierRating.Value.GetDescription()) : 0,
                        IsDefaultSupplier = true,
                        SupplierProductQuote = RequisitionDetails.PartList != null && RequisitionDetails.PartList.Any() ? RequisitionDetails.PartList.Select(p => new BelvitoProductSupplierQuote { VivId = p.VesselInventoryId }).ToList() : new List<BelvitoProductSupplierQuote>()
                    };

                    var supplierDetailView = new BelvitoSupplierDetailViewModel(supplierDetail, NavigationContext, false);

                    _suppliers.Add(supplierDetailView);
                }
            }

            // A sole default supplier becomes preferred with a fixed reason.
            if (_suppliers != null && _suppliers.Count == 1)
            {
                var supplier = _suppliers.FirstOrDefault();
                if (supplier != null)
                {
                    supplier.PreferredSupplier = true;
                    supplier.PreferredSupplierReason = "Default Supplier";
                }
            }
        }

        #region Cleanup

        /// <summary>
        /// Unregisters both Messenger handlers and releases held data. The current wrapper's save
        /// handler is detached before the wrapper is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering uses the same token as registration (this wizard's ID), so only this
            // wizard's subscription is removed.
            Messenger.Default.Unregister<OrderConfirmationResponse>(this, ID, SetRequisitionStatus);
            Messenger.Default.Unregister<bool>(this, "NavigateToWizardStep", NavigateToWizardStep);

            if (_componentDetails != null)
            {
                _componentDetails = null;
            }

            if (_companyAccountDetails != null)
            {
                _companyAccountDetails = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            // Detaching SaveExecuted before cleanup keeps a late save from starting the follow-up
            // work after this wizard is gone.
            if (_requisitionDetails != null)
            {
                _requisitionDetails.SaveExecuted -= RequisitionDetails_SaveExecuted;
                _requisitionDetails.Cleanup();
                _requisitionDetails = null;
            }

            if (_createRequisitionParameter != null)
            {
                // The parameter came from the caller, and its Cleanup runs here as well.
                _createRequisitionParameter.Cleanup();
                _createRequisitionParameter = null;
            }

            if (_componentAccountCode != null)
            {
                _componentAccountCode = null;
            }

            if (_serviceDetails != null)
            {
                _serviceDetails = null;
            }

            if (_accessoryWorkList != null)
            {
                _accessoryWorkList.Cleanup();
                _accessoryWorkList = null;
            }

            if (_currentUser != null)
            {
                _currentUser = null;
            }

            if (_catalogHeaderDetail != null)
            {
                _catalogHeaderDetail = null;
            }

            if (_marketPlaceSuppliers != null)
            {
                _marketPlaceSuppliers.Clear();
                _marketPlaceSuppliers = null;
            }

            if (_catalogSuppliers != null)
            {
                _catalogSuppliers.Clear();
                _catalogSuppliers = null;
            }

            if (_defaultSuppliers != null)
            {
                _defaultSuppliers.Clear();
                _defaultSuppliers = null;
            }

            if (_suppliers != null)
            {
                _suppliers.Clear();
                _suppliers = null;
            }

            if (_onAfterSaveAction != null)
            {
                _onAfterSaveAction = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
