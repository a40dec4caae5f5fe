/*
 * Backs a tab for entering a new spare or consumable part on an order line. Refresh builds a fresh
 * part entity and its stock-location rows, then loads unit, dangerous-goods and currency lookups
 * in parallel. The running total of opened and sealed stock is written into the part's
 * RemainingOnBoard, and the host is told through ValueChanged. SetSave or SaveStockDetails copy
 * the new location rows and component mapping into the part entity, then Save persists it.
 * Parameters is shared by every step, so it must be set, as the runtime constructor does, before
 * Refresh runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// Holds a part being added, its stock rows and lookups, with Cleanup detaching the stock list
    /// events subscribed in InitialiseStockDetailList.
    /// </summary>
    public class HdmAddNewPartDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Public delegate field, raised through RaiseValueChanged each time CalculateTotalNewROB
        /// writes a new RemainingOnBoard, so the host can react to the total changing.
        /// </summary>
        public Action ValueChanged;

        #region Properties
        /// <summary>
        /// Gets or sets the part details.
        /// </summary>
        /// <value>The part details.</value>
        private EvraTo.Framework.Common.Module.ViewModelBase.VesselInventoryViewModel _partDetails;
        public EvraTo.Framework.Common.Module.ViewModelBase.VesselInventoryViewModel PartDetails
        {
            get { return _partDetails; }
            // Replaced by InitialisePartDetails on every Refresh, so a reference held from an
            // earlier Refresh points at a discarded part.
            set { Set(() => PartDetails, ref _partDetails, value); }
        }
        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            // Filled from the vessel account company info in GetVesselCurrencyCode; stays
            // unchanged if that lookup returns nothing.
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        private List<Lookup> _dangerousGoods;
        /// <summary>
        /// Gets or sets the dangerous goods list.
        /// </summary>
        /// <value>The dangerous goods.</value>
        public List<Lookup> DangerousGoods
        {
            get { return _dangerousGoods; }
            set { Set(() => DangerousGoods, ref _dangerousGoods, value); }
        }
        private List<Lookup> _unitList;
        /// <summary>
        /// Gets or sets the measurement unit list.
        /// </summary>
        /// <value>The measurement units.</value>
        public List<Lookup> UnitList
        {
            get { return _unitList; }
            set { Set(() => UnitList, ref _unitList, value); }
        }
        private AdjustStockCollectionViewModel _stockDetailList;
        /// <summary>
        /// Gets or sets the stock detail list.
        /// </summary>
        /// <value>The stock detail list.</value>
        public AdjustStockCollectionViewModel StockDetailList
        {
            get { return _stockDetailList; }
            set { Set(() => StockDetailList, ref _stockDetailList, value); }
        }

        /// <summary>
        /// The order context passed to the runtime constructor; it supplies the vessel, order type,
        /// edit mode and component id used throughout.
        /// </summary>
        private OrderLineParameters _parameters;
        /// <summary>
        /// Gets or sets the OrderLineparameters.
        /// </summary>
        /// <value>The OrderLineparameters.</value>
        public OrderLineParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }

        /// <summary>
        /// Set to true only by the runtime constructor, for a new line whose parameters carry
        /// component details.
        /// </summary>
        private bool _isMappedComponentVisible;
        public bool IsMappedComponentVisible
        {
            get { return _isMappedComponentVisible; }
            set { Set(() => IsMappedComponentVisible, ref _isMappedComponentVisible, value); }
        }

        /// <summary>
        /// The runtime constructor takes this straight from Parameters.ComponentDetailList;
        /// otherwise it stays null at runtime.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _componentList;
        public SpecialisedObservableCollection<Lookup> ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        private Lookup _selectedComponent;
        public Lookup SelectedComponent
        {
            get { return _selectedComponent; }
            set { Set(() => SelectedComponent, ref _selectedComponent, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _addLocationCommand;
        public RelayCommand AddLocationCommand
        {
            // Created on first read, so the getter always returns the same command; it can run
            // only while Parameters has a non-blank VesselId.
            get { return _addLocationCommand ?? (_addLocationCommand = new RelayCommand(NavigateAddLocation, CanNavigateAddLocation)); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="HdmAddNewPartDetailsViewModel"/> class.
        /// </summary>
        public HdmAddNewPartDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Nullable locals that feed the sample part's HarmonizedWeight and EstimatedCost
            // below.
            decimal? costHw = 56;
            decimal? estimateCost = 35;

            // Sample data is built only for the designer; at runtime this constructor leaves every
            // property unset.
            if (IsInDesignMode)
            {
                Parameters = new OrderLineParameters();
                UnitList = new List<Lookup>();
                UnitList.Add(new Lookup() { Identifier = "GLAS00000001", Description = "Pieces" });
                DangerousGoods = new List<Lookup>();
                DangerousGoods.Add(new Lookup() { Identifier = "GLAS00000001", Description = "Explosives" });
                PartDetails = new EvraTo.Framework.Common.Module.ViewModelBase.VesselInventoryViewModel(new VesselInventory
                {
                    VivId = "GLAS00084658",
                    IsConsumable = false,
                    VesselInventoryName = "Exhaust valve stud",
                    MakerReferenceNumber = "A1242605400123156489",
                    PlateSheetNumber = " P90101-0181-125",
                    DrawingPosition = " P90101-0181-125",
                    Comments = "Spare part",
                    HarmonizedNumber = "HN-154",
                    HarmonizedWeight = costHw,
                    EstimatedCost = estimateCost,
                    MeasurementUnit = "GLAS00000001",
                    IsCritical = true,
                    RemainingOnBoard = 1,
                    IsCertificateRequired = true,
                    CertificateName = "Certificate",
                    IsDangerousGoods = true,
                    DangerousGoods = "Flammable",
                    DglId = "GLAS00000001",
                    TechnicalMinimumStock = 5,
                    OperationalMinimumStock = 4,
                    MinimumStock = 5,
                    MinimumReorderLevel = 5,
                    RecommendedROB = 6,
                    MappedComponents = new List<VesselInventoryEquip>()
                    {new VesselInventoryEquip
                    {ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                        ComponentType = "BO 0 510 525 006",
                        ComponentPosition = "ER",
                        NumberFitted = 4,
                        SystemAreaName = "Main Propulsion Engine"} },
                    VesselInventoryLocationDetails= new List<VesselInventoryLocation>
                    {
                        new VesselInventoryLocation
                        {
                            MlaId = "1",
                           Quantity=1,
                           PltId="CPSS00000145",
                           VivId="1"

                        },
                        new VesselInventoryLocation
                        {
                            MlaId = "2",
                            Quantity=2,
                            PltId="CPSS00000144",
                            VivId="2"
                        }
                    },
                      AlternativePartNumberDetails=new List<AlternativePartNumber>
                      {
                          new AlternativePartNumber
                          {
                              MlaId ="1",
                              ApnValue="11"
                          },
                          new AlternativePartNumber
                          {
                              MlaId="2",
                              ApnValue="11"
                          }
                      }

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    // QuantityRequired is set on the wrapping view model, not on the
                    // VesselInventory entity.
                    QuantityRequired = 5
                };
                StockDetailList = new AdjustStockCollectionViewModel();
                ComponentList = new SpecialisedObservableCollection<Lookup>();
                ComponentList.Add(new Lookup() { Description = "Main Engine", Identifier = "1" });
                // Picks the single sample component so the designer shows a selection.
                SelectedComponent = ComponentList.FirstOrDefault();
            }
        }

        public HdmAddNewPartDetailsViewModel(INavigationContext context, OrderLineParameters componentDetails)
          : base(context)
        {
            Parameters = componentDetails;
            // The component picker is shown only for a new line (not edit mode) that has component
            // details; in every other case ComponentList stays null, so Refresh adds no component
            // rule and SetSave maps Parameters.ComponentId instead.
            if (componentDetails != null && componentDetails.ComponentDetails != null && !componentDetails.IsEditMode)
            {
                IsMappedComponentVisible = true;
                ComponentList = componentDetails.ComponentDetailList;
            }
        }
        #endregion

        #region Methods
        #region public
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
        public override bool Validate()
        {
            // Starts as valid so a missing PartDetails only fails if the base validation does.
            bool isValid = true;
            if (PartDetails != null)
            {
                isValid = PartDetails.Validate();
                if (_stockDetailList != null && _stockDetailList.Any())
                {
                    // stock.Validate() is evaluated before the && so every row runs its validation
                    // even after an earlier row failed; with rows valid, invalid, valid the flag
                    // ends false and all three rows were checked.
                    _stockDetailList.ToList().ForEach(stock => { isValid = stock.Validate() && isValid; });
                }
            }
            // base.Validate() runs first, which covers rules such as the component rule from
            // AddValidationRules; the result is true only if both it and the part and stock checks
            // pass.
            return base.Validate() && isValid;
        }
        /// <summary>
        /// Saves the stock details.
        /// </summary>
        public void SaveStockDetails()
        {
            // Does nothing until Refresh has created PartDetails with an entity.
            if (PartDetails != null && PartDetails.Entity != null)
            {
                if (PartDetails.Entity.VesselInventoryLocationDetails == null)
                {
                    // Creates the list so the AddRange below has a target.
                    PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                }

                if (PartDetails.Entity.VesselInventoryLocationDetails != null && StockDetailList != null && StockDetailList.Any())
                {
                    // Only rows with a blank PilId that are not in the location list yet are
                    // appended, so a repeated Save does not add them twice.
                    PartDetails.Entity.VesselInventoryLocationDetails.AddRange(StockDetailList.Where(stock =>
                                                                      string.IsNullOrWhiteSpace(stock.PilId) && !PartDetails.Entity.VesselInventoryLocationDetails.Contains(stock.Entity)).Select(
                                                                      stock => stock.Entity).ToList());
                }
            }
        }
        /// <summary>
        /// Generic save
        /// </summary>
        public async Task Save()
        {
            // The busy mark is removed in the finally block, so it is cleared even when the save
            // is cancelled or throws.
            AddIsBusy();
            try
            {
                if (_partDetails != null)
                {
                    // Cancellation is swallowed below, so a cancelled save completes without
                    // error; other exceptions reach the caller.
                    await PartDetails.Save();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion public

        #region private
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Makes the view ask CanNavigateAddLocation again, since Parameters may have changed
            // since the command was created.
            if (AddLocationCommand != null)
            {
                AddLocationCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Gets the vessel currency code to replace currency value.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetVesselCurrencyCode(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Declared outside the try so the currency can be applied after the busy mark is
            // removed; it stays null on cancellation or when Parameters is null.
            AccountCompanyInfo companyInfo = null;
            try
            {
                if (_parameters != null)
                {
                    // Looked up by the vessel id from Parameters, using the token shared with the
                    // other lookups started in Refresh.
                    companyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_parameters.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a result that was actually returned changes VesselCurrency, so a cancelled or
            // skipped lookup keeps the previous value.
            if (companyInfo != null)
            {
                VesselCurrency = companyInfo.CUR_ID;
            }
        }
        /// <summary>
        /// Determines whether this instance can navigate add location.
        /// </summary>
        /// <returns><c>true</c> if this instance can navigate add location; otherwise, <c>false</c>.</returns>
        private bool CanNavigateAddLocation()
        {
            // Same test as NavigateAddLocation uses, so the button is disabled exactly when
            // navigation would do nothing.
            return Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId);
        }
        /// <summary>
        /// Navigates the add location.
        /// </summary>
        private void NavigateAddLocation()
        {
            if (Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId))
            {
                // Opens the add inventory location screen for this vessel with the current
                // navigation context.
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddInventoryLocation(NavigationContext, Parameters.VesselId, null);
            }
        }
        /// <summary>
        /// Refreshes the tab.
        /// </summary>
        public async Task Refresh()
        {
            // The part is rebuilt first because the stock list built next reads the part entity's
            // location details.
            InitialisePartDetails();

            InitialiseStockDetailList();

            //Get Lookup Data
            ReleaseCurrentCancelationToken();
            // The earlier token is released before a new one is made, so lookups still running
            // from a previous Refresh are cancelled rather than overwriting the new results.
            var cancelToken = CreateCurrentCancelationToken();
            // The three lookups run at once; each catches its own cancellation and clears its own
            // busy mark, so WhenAll finishes even when the token is cancelled.
            await Task.WhenAll(GetMeasurementUnits(cancelToken), GetDangerousGoods(cancelToken), GetVesselCurrencyCode(cancelToken));

            // Marked after the lookups finish, so values set while loading are not counted as user
            // edits.
            if (PartDetails != null)
            {
                //Clears the Changes Made
                PartDetails.SetStartMarkDirty();
            }
            // The component-required rule is added only for spare orders that offer components;
            // consumable lines or an empty component list get no such rule.
            if (Parameters.OrderType == PurchaseOrderType.Spare && ComponentList != null && ComponentList.Any())
            {
                AddValidationRules();
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Initialises the part details.
        /// </summary>
        private void InitialisePartDetails()
        {
            // The new entity is consumable when the order type is Consumable and carries the
            // vessel id; the two true flags are passed through to the VesselInventoryViewModel
            // constructor.
            PartDetails = new VesselInventoryViewModel(new VesselInventory
            {
                IsConsumable = Parameters.OrderType == PurchaseOrderType.Consumable,
                VesId = Parameters != null ? Parameters.VesselId : null
            }, NavigationContext, true, true);
        }
        /// <summary>
        /// Initialises the stock detail list.
        /// </summary>
        private void InitialiseStockDetailList()
        {
            // Built for the vessel and inventory id in Parameters, seeded with the location
            // details of the part just created, or null if there is no entity.
            StockDetailList = new AdjustStockCollectionViewModel(NavigationContext, Parameters.VesselId, Parameters.VesselInventoryId,
                                      PartDetails != null && PartDetails.Entity != null ? PartDetails.Entity.VesselInventoryLocationDetails : null);
            // Both value edits and row additions or removals recompute the total, so
            // RemainingOnBoard follows the grid; Cleanup removes both handlers.
            StockDetailList.OnValueChanged += CalculateTotalNewROB;
            StockDetailList.CollectionChanged += StockDetailList_CollectionChanged;
        }
        /// <summary>
        /// Handles the CollectionChanged event of the StockDetailList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void StockDetailList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // Adding or removing a stock row changes the total, so it is recomputed here as for a
            // value edit.
            CalculateTotalNewROB();
        }
        /// <summary>
        /// Gets the dangerous goods.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetDangerousGoods(CancellationToken cancelToken)
        {
            // Busy marks are paired in try and finally, so all three parallel lookups release
            // theirs whether they succeed or are cancelled.
            AddIsBusy();
            try
            {
                // On cancellation the assignment is skipped and the previous list, if any, is
                // kept.
                DangerousGoods = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsType(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Gets the measurement units.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                // The null first argument is passed through unchanged to GetMeasurementUnitList.
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            //Remove Services 
            if (UnitList != null && UnitList.Any())
            {
                // Removes only the first entry whose Identifier is "serv"; if none matches,
                // FirstOrDefault gives null and Remove finds nothing to take out.
                UnitList.Remove(UnitList.FirstOrDefault(x => x.Identifier == "serv"));
            }
        }
        /// <summary>
        /// Calculates the total new rob.
        /// </summary>
        private void CalculateTotalNewROB()
        {
            // With no stock rows the total is left unchanged rather than reset to zero, and
            // ValueChanged is not raised.
            if (StockDetailList != null && StockDetailList.Any())
            {
                //Total New ROB
                PartDetails.RemainingOnBoard = StockDetailList.Where(x => (x.MlaId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Opened) || x.MlaId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Sealed)) && x.Quantity.HasValue).Sum(x => x.Quantity);
                RaiseValueChanged();
            }
        }
        /// <summary>
        /// Sets the save.
        /// </summary>
        public void SetSave()
        {
            // Like SaveStockDetails this needs PartDetails and its entity, but it also fills in
            // the component mapping and alternative part numbers.
            if (PartDetails != null && PartDetails.Entity != null)
            {
                if (PartDetails.Entity.VesselInventoryLocationDetails == null)
                {
                    PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                }

                if (StockDetailList != null && StockDetailList.Any())
                {
                    // Rows with a blank PilId are the ones appended to the entity's location list
                    // here.
                    PartDetails.Entity.VesselInventoryLocationDetails.AddRange(StockDetailList.Where(x =>
                                                                      string.IsNullOrWhiteSpace(x.PilId)).Select(
                                                                      x => x.Entity).ToList());
                }

                if (PartDetails.Entity.MappedComponents == null)
                {
                    // Creates the list so the mapping steps below can add to it.
                    PartDetails.Entity.MappedComponents = new List<VesselInventoryEquip>();
                }

                if (Parameters != null && !Parameters.IsEditMode)
                {
                    // With a picked component the mapping list is cleared first so only that one
                    // component is mapped, and its id is written back to Parameters for the
                    // caller.
                    if (ComponentList != null && SelectedComponent != null)
                    {
                        PartDetails.Entity.MappedComponents.Clear();
                        PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip() { PtrId = SelectedComponent.Identifier, Deleted = false });
                        Parameters.ComponentId = SelectedComponent.Identifier;
                    }
                    else
                    {
                        // Without a picker, the component id already in Parameters is added to the
                        // list that is already there.
                        PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip() { PtrId = Parameters.ComponentId, Deleted = false });
                    }
                }

                if (Parameters != null && Parameters.IsEditMode)
                {
                    // In edit mode only the alternative part number list is made non-null; the
                    // component mapping is left as loaded.
                    if (PartDetails.Entity.AlternativePartNumberDetails == null)
                    {
                        PartDetails.Entity.AlternativePartNumberDetails = new List<AlternativePartNumber>();
                    }
                }
            }
        }
        /// <summary>
        /// Raises the value changed.
        /// </summary>
        private void RaiseValueChanged()
        {
            // The delegate may be unset, or cleared by Cleanup, so it is checked before calling.
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // An empty string means valid; the message is shown while no component is selected.
            AddPropertyValidation(() => SelectedComponent, () => SelectedComponent == null ? "Component cannot be blank." : string.Empty);
        }
        #endregion private
        #endregion Methods
        #region override
        /// <summary>
        /// Clean up method for the current view
        /// </summary>
        public override void Cleanup()
        {
            if (_partDetails != null)
            {
                // Each owned child is cleaned up before the field is nulled, so its resources are
                // released rather than just dropped.
                _partDetails.Cleanup();
                _partDetails = null;
            }
            if (_dangerousGoods != null)
            {
                _dangerousGoods.Clear();
                _dangerousGoods = null;
            }
            if (_stockDetailList != null)
            {
                // Handlers are removed before the list's own Cleanup, so nothing it raises while
                // shutting down reaches this instance.
                _stockDetailList.CollectionChanged -= StockDetailList_CollectionChanged;
                _stockDetailList.OnValueChanged -= CalculateTotalNewROB;
                _stockDetailList.Cleanup();
                _stockDetailList = null;
            }
            if (_unitList != null)
            {
                _unitList.Clear();
                _unitList = null;
            }
            if (_parameters != null)
            {
                // Parameters is the same object handed to the runtime constructor, so this Cleanup
                // also affects the caller's instance.
                _parameters.Cleanup();
                _parameters = null;
            }
            if (ValueChanged != null)
            {
                // Drops the host's handler so it no longer receives total updates.
                ValueChanged = null;
            }
            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }
            if (_selectedComponent != null)
            {
                _selectedComponent = null;
            }
            // The command is recreated lazily if AddLocationCommand is read again after cleanup.
            _addLocationCommand = null;
            base.Cleanup();
        }
        #endregion override
    }
}
