/*
 * Backs the Land Items dialog of a landing form. RefreshAsync reads the navigation parameter,
 * builds the row view models once and loads the landing reasons. Spares are added through the
 * inventory search popup and components through the hierarchy explorer. Both send their picks back
 * through the default Messenger under tokens built from ID, and the handlers registered in the
 * constructor append new rows. Rows are never taken out of the list; removal only sets IsDeleted,
 * and counting, validating and sending all skip those rows. LandSpares sends the remaining rows to
 * the parent, and Cleanup unregisters the handlers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares
{
    /// <summary>
    /// The ViewModel class for managing the Land Items.
    /// </summary>
    internal class LandSparesViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Passed on to added items as VesId and to both search popups so they look at the same
        /// vessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Used only to build the token under which LandSpares sends the finished rows, so the
        /// parent must listen on this id plus "LandSpareOrComponent".
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Initial rows from the navigation parameter; read only by InitialiseSparesToLand, and
        /// only while LandingItems is still null.
        /// </summary>
        private List<LandingFormItemDetail> _selectedSparesToLand;
        /// <summary>
        /// Spares already on the form; GetAddedSpares appends current spare rows to this list and
        /// hands it to the search popup.
        /// </summary>
        private List<LandingFormItemDetail> _addedSparesOrSerialNumber;
        /// <summary>
        /// Components already on the form; GetSelectedComponents appends current component rows to
        /// this list and hands it to the hierarchy explorer.
        /// </summary>
        private List<LandingFormItemDetail> _addedComponents;
        /// <summary>
        /// Compared with LandingForCalibration when each row is created, to force
        /// ReturnBackToVessel to true and lock it.
        /// </summary>
        private string _landingFormTypeId;
        private string _vesselName;
        /// <summary>
        /// Nothing in this class reads or assigns this field apart from the SparesToLand property
        /// itself.
        /// </summary>
        private LandSpareEditableCollection _sparesToLand;
        private List<MaintenanceAttributeLookup> _landingReasons;
        /// <summary>
        /// Also read through the field by Validate, LandSpares and the add handlers; while it is
        /// null, parts and components sent back by the popups are dropped.
        /// </summary>
        private SpecialisedObservableCollection<LandingFormItemDetailViewModel> _landingItems;
        /// <summary>
        /// Always set to the number of rows with IsDeleted false, recounted after each build, add
        /// or remove.
        /// </summary>
        private int _itemCount;
        #endregion


        #region Public Fields
        /// <summary>
        /// Property that represents the list of spares and serial numbers added to land.
        /// </summary>
        public LandSpareEditableCollection SparesToLand
        {
            get { return _sparesToLand; }
            set { Set(() => SparesToLand, ref _sparesToLand, value); }
        }
        /// <summary>
        /// Property that represents the list of Reasons for Landing.
        /// </summary>
        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get { return _landingReasons; }
            set { Set(() => LandingReasons, ref _landingReasons, value); }
        }
        /// <summary>
        /// Property that represents the list of Items to land.
        /// </summary>
        public SpecialisedObservableCollection<LandingFormItemDetailViewModel> LandingItems
        {
            get { return _landingItems; }
            set { Set(() => LandingItems, ref _landingItems, value); }
        }
        /// <summary>
        /// Property that represents the count of items to land.
        /// </summary>
        public int ItemCount
        {
            get { return _itemCount; }
            set { Set(() => ItemCount, ref _itemCount, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Created on first access; Cleanup sets it back to null, so a later access builds a fresh
        /// command.
        /// </summary>
        private RelayCommand _landSpareCommand;
        /// <summary>
        /// Command that is triggered to land the selected spares.
        /// </summary>
        public RelayCommand LandSpareCommand
        {
            // CanLandSpares is re-checked whenever RaiseCommandChanges runs, which every row
            // triggers through its SelectionChanged callback.
            get { return _landSpareCommand ?? (_landSpareCommand = new RelayCommand(LandSpares, CanLandSpares)); }
        }

        private RelayCommand _removeItemCommand;
        /// <summary>
        /// Command that is triggered to remove an item from the list.
        /// </summary>
        public RelayCommand RemoveItemCommand
        {
            // CanRemoveItem follows row selection, because each row's SelectionChanged calls
            // RaiseCommandChanges.
            get { return _removeItemCommand ?? (_removeItemCommand = new RelayCommand(RemoveItem, CanRemoveItem)); }
        }

        private RelayCommand _searchSpareCommand;
        /// <summary>
        /// Command that represents the command to search spare.
        /// </summary>
        public RelayCommand SearchSpareCommand
        {
            get { return _searchSpareCommand ?? (_searchSpareCommand = new RelayCommand(SearchSpare)); }
        }

        private RelayCommand _searchComponentCommand;
        /// <summary>
        /// Command that represents the command to search and add an additional component.
        /// </summary>
        public RelayCommand SearchComponentCommand
        {
            get { return _searchComponentCommand ?? (_searchComponentCommand = new RelayCommand(SearchComponent)); }
        }
        #endregion 
        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public LandSparesViewModel()
            : base("Land Items", "Land Items")
        {
            // assign the add created spare part to this instance of popup.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);

            //Register to add additional component to land
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Component), AddComponents);
        }
        #endregion

        #region Public Override Methods
        /// <summary>
        /// Refresh the data on navigation
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the next step reads _selectedSparesToLand and
            // _landingFormTypeId, which are set here.
            ExtractNavigationParameters(parameter);
            // Has no effect on a repeated refresh while LandingItems already exists, so rows added
            // or deleted earlier are kept.
            InitialiseSparesToLand();
            // The earlier token is released before a new one is made, and only the new token is
            // handed to the reasons load.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            await GetReasonsForLanding(token);
        }
        /// <summary>
        /// Used to raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (LandSpareCommand != null)
            {
                // Re-evaluates CanLandSpares so the land button tracks whether any rows exist.
                LandSpareCommand.RaiseCanExecuteChanged();
            }
            if (RemoveItemCommand != null)
            {
                RemoveItemCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Validate the current view
        /// </summary>
        public override bool Validate()
        {
            // Starts as true, so an empty or null list passes here and the result rests on
            // base.Validate alone.
            bool isValid = true;
            if (_landingItems != null && _landingItems.Any())
            {
                // Iterates a snapshot copy of the collection rather than the live collection.
                var items = _landingItems.ToList();
                items.ForEach(dg =>
                {
                    if (!dg.IsDeleted)
                    {
                        // dg.Validate() is placed before isValid so every row is still validated
                        // after a failure; e.g. with rows A invalid and B valid, isValid turns
                        // false at A and B still shows its own result.
                        isValid = dg.Validate() && isValid;
                    }
                });
            }
            // Row validation has already run, so row errors are shown even when base.Validate
            // returns false.
            return base.Validate() && isValid;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Get the Navigation Parameter
        /// </summary>
        /// <param name="parameter">Object Type parameter to extract the values.</param>
        private void ExtractNavigationParameters(object parameter)
        {
            // Any other type, or null, leaves all fields as they were.
            var param = parameter as LandingFormNavigationParameter;
            if (param != null)
            {
                // Each value is copied straight from the parameter, so a null list in the
                // parameter gives a null field.
                _vesselId = param.VesselId;
                _parentId = param.ParentId;
                _selectedSparesToLand = param.LandingItems;
                _addedSparesOrSerialNumber = param.AddedSpares ;
                _addedComponents = param.AddedComponents;
                _landingFormTypeId = param.LandingTypeId;
                _vesselName = param.VesselName;
            }
        }

        /// <summary>
        /// Initialise all the items by converting into view models.
        /// </summary>
        private void InitialiseSparesToLand()
        {
            // Builds the rows only once; _selectedSparesToLand must not be null here, because
            // Enumerable.Select throws ArgumentNullException on a null source.
            if (LandingItems == null)
            {
                // ItemType is "Spare" for stock or serial-numbered sources and "Component" for the
                // component source, and null otherwise. ReturnBackToVessel is true and locked for
                // calibration landings, and null otherwise.
                LandingItems = new SpecialisedObservableCollection<LandingFormItemDetailViewModel>(_selectedSparesToLand.Select(x =>
                  new LandingFormItemDetailViewModel(x, NavigationContext)
                  {
                      ItemType = x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.VesselStockStandard) ||
                      x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.WithSerialNumber) ? "Spare" : x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.Component) ? "Component" : null,
                      ReturnBackToVessel = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration) ? true : null,
                      IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration),
                      SelectionChanged =RaiseCommandChanges
                  }));
                ItemCount = LandingItems.Where(x => !x.IsDeleted).Count();
            }
        }

        /// <summary>
        /// Gets the Reasons for Landing for the vessel landing form from Work Order.
        /// </summary>
        private async Task GetReasonsForLanding(System.Threading.CancellationToken cancelToken)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // cleared even on errors.
            AddIsBusy();
            // Asks for the PmsLandingItemType lookup, filtered by the landing form type passed as
            // MlaParam2.
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest { LookupCode = MaintenanceAttributeLookupCode.PmsLandingItemType, MlaParam2 = _landingFormTypeId };
            try
            {
                // On cancellation LandingReasons keeps its earlier value; any other exception
                // reaches the RefreshAsync caller once the busy state is removed.
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (System.OperationCanceledException)
            {
                // Do nothing 
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Used to validate the land spares command
        /// </summary>
        /// <returns>True/False depending upon if we can execute the command</returns>
        private bool CanLandSpares()
        {
            // Counts deleted rows too, so if every row is deleted the command stays enabled, and
            // LandSpares then sends nothing but still closes.
            return LandingItems != null && LandingItems.Any();
        }
        /// <summary>
        /// Function to land spares
        /// </summary>
        private void LandSpares()
        {
            // If validation fails nothing else happens and the dialog stays open showing the
            // errors.
            if (Validate())
            {
                if (_landingItems != null && _landingItems.Any(x => !x.IsDeleted))
                {
                    // Stock and serial-numbered spares need a LocationId, while component rows are
                    // not checked; one spare without a location blocks the whole landing.
                    if (_landingItems.Any(x => !x.IsDeleted &&(
                        x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue
                        (EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.VesselStockStandard)
                        || x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.WithSerialNumber)) 
                        && string.IsNullOrWhiteSpace(x.LocationId)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Spares without location cannot be added to the list for landing.");
                        // Returns before CloseAfterSave, so the user can fix the locations and try
                        // again.
                        return;
                    }
                    // Sends a List of LandingFormItemDetailViewModel holding only the rows that
                    // are not deleted; the receiver must register for that exact type and token.
                    Messenger.Default.Send(_landingItems.Where(x => !x.IsDeleted).ToList(), _parentId + "LandSpareOrComponent");
                }
                // Also reached when there are no rows left to send, so the dialog closes without
                // sending a message.
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Function to keep a track on the delete spare command
        /// </summary>
        /// <returns>True if item is selected</returns>
        private bool CanRemoveItem()
        {
            // Rows that are already deleted but still selected also enable the command.
            return LandingItems != null && LandingItems.Any(x => x.IsSelected);
        }
        /// <summary>
        /// Function to remove item from the list
        /// </summary>
        private void RemoveItem()
        {
            // A soft delete: rows stay in the collection, so deleted rows are hidden from the
            // count, validation, sending and the search popups.
            LandingItems.ForEach(x =>
            {
                if (x.IsSelected)
                {
                    x.IsDeleted = true;
                }
            });
            ItemCount = LandingItems.Where(x => !x.IsDeleted).Count();
        }

        /// <summary>
        /// Navigate to add spare dialog
        /// </summary>
        private void SearchSpare()
        {
            // navigation context
            PMSNavigationParameter pmsParameters = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                SparesList = GetAddedSpares(),
                VesselName = _vesselName,
                OpenAddNewSparePopupAction = OpenAddNewSpareView,
                PopupOrigin = VesselModules.None
            };
            // ID is passed as ParentId, the same token the constructor registered
            // AddAddtionalParts under for the search results.
            VMService.ModuleNavigationService.Common.NavigateToSearchInventoryWithSerialNumberView(NavigationContext, pmsParameters);

        }

        /// <summary>
        /// Adds every non-deleted spare row whose VivId is not yet in _addedSparesOrSerialNumber,
        /// then maps the spare entries for the popup. For example, stock row A and serial row B
        /// sharing VivId 1 give one entry, because B finds A's VivId already there. Entries stay in
        /// the list after their row is deleted.
        /// </summary>
        private object GetAddedSpares()
        {
            if (_addedSparesOrSerialNumber == null)
            {
                // Created here so the Any lookups below never run on null; this list then holds
                // spares across repeated searches.
                _addedSparesOrSerialNumber = new List<LandingFormItemDetail>();
            }
            if (_addedSparesOrSerialNumber != null)
            {
                // Quick check so the ForEach below runs only when at least one non-deleted row has
                // a VivId that is not yet listed.
                if (LandingItems != null && LandingItems.Any(x => !x.IsDeleted && !_addedSparesOrSerialNumber.Any(y => y.VivId == x.VivId)))
                {
                    LandingItems.ForEach(x =>
                    {
                    if (!_addedSparesOrSerialNumber.Any(y => y.VivId == x.VivId) && (x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.VesselStockStandard)
                        || x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.WithSerialNumber)) && !x.IsDeleted)
                        {
                            _addedSparesOrSerialNumber.Add(x.Entity);
                        }
                    });
                }
            }

            // Returned even when nothing matches, so the popup gets an empty list rather than
            // null.
            List<SearchPartResponseViewModel> searchPartResponseViewModels = new List<SearchPartResponseViewModel>();

            if (_addedSparesOrSerialNumber != null && _addedSparesOrSerialNumber.Any(x => x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.VesselStockStandard)
                        || x.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.WithSerialNumber)))
            {
                foreach (LandingFormItemDetail landingFormItemDetail in _addedSparesOrSerialNumber)
                {
                    if (landingFormItemDetail.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.VesselStockStandard)
                        || landingFormItemDetail.MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.LandingItemSource.WithSerialNumber))
                    {
                        // ConditionId goes into MlaId, the reverse of AddAddtionalParts, which
                        // stores part.MlaId as ConditionId.
                        searchPartResponseViewModels.Add(new SearchPartResponseViewModel(new SearchPartResponse()
                        {
                            VesselInventoryId = landingFormItemDetail.VivId,
                            PartName = landingFormItemDetail.ItemName,
                            LocationId = landingFormItemDetail.LocationId,
                            PilId = landingFormItemDetail.PilId,
                            MlaId = landingFormItemDetail.ConditionId
                        }, NavigationContext));
                    }
                }
            }
                // Returned as object, so it can be assigned to the SparesList property of the
                // navigation parameter.
                return searchPartResponseViewModels;
        }


        ///<summary>
        ///Opening view to select filter and order line type
        ///</summary>
        private void OpenAddNewSpareView(object orderLineParameter)
        {
            // Any other argument type is ignored and no dialog opens.
            if (orderLineParameter is OrderLineParameters)
            {
                OrderLineParameters param = orderLineParameter as OrderLineParameters;
                //navigate to Maintain Spare by Map view for landing vessel
                VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, param);
            }
        }
        /// <summary>
        /// Register to add list of new added parts
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Turns the parts chosen in the search popup into new spare rows; a null message, null
            // entity or empty list adds nothing.
            List<LandingFormItemDetail> _selectedParts = null;

            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                _selectedParts = new List<LandingFormItemDetail>();

                foreach (var part in partsList.Entity)
                {
                    LandingFormItemDetail itemDetailed = new LandingFormItemDetail
                    {
                        VesId = _vesselId,
                        VivId = part.VesselInventoryId,
                        ItemName = part.PartName,
                        MakerReferenceNumber = part.MakerReferenceNumber,
                        DrawingPosition = part.DrawingPosition,
                        MeasurementUnit = part.MeasurUnit,
                        IsDangerousGoods = part.IsDangerousGoods.GetValueOrDefault(),
                        ComponentName = part.ComponentName,
                        PtrId = part.ComponentId,
                        PilId = part.PilId,
                        Location = part.Location,
                        LocationId = part.LocationId,
                        Condition = part.Condition,
                        ConditionId = part.MlaId,
                        AvailableStock = part.AvailableStock,
                        SsnId = part.SsnId,
                        SerialNumber = part.SerialNumber,
                    };
                    // A serial number takes precedence: a part with both SsnId and
                    // VesselInventoryId becomes a serial-numbered item whose SourceId is the
                    // SsnId.
                    if (!string.IsNullOrWhiteSpace(part.SsnId))
                    {
                        // Add spare Logic if serial number is present for the part.
                        itemDetailed.SourceId = part.SsnId;
                        itemDetailed.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.WithSerialNumber);
                        itemDetailed.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.WithSerialNumber);
                    }
                    else if (!string.IsNullOrWhiteSpace(part.VesselInventoryId))
                    {
                        //Add spare logic
                        itemDetailed.SourceId = part.VesselInventoryId;
                        // Used only when SsnId is blank; a part with neither value keeps no source
                        // type, yet is still added below as a "Spare" row.
                        itemDetailed.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.VesselStockStandard);
                        itemDetailed.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.VesselStockStandard);
                    }
                    _selectedParts.Add(itemDetailed);
                }
                //Add parts to Land
                if (_landingItems != null)
                {
                    // No duplicate check is made here, so a part that is picked again gets a
                    // second row.
                    LandingItems.AddRange(_selectedParts.Select(x =>
                  new LandingFormItemDetailViewModel(x, NavigationContext)
                  {
                      ItemType = "Spare",
                      ReturnBackToVessel = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration) ? true : null,
                      IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration),
                      SelectionChanged = RaiseCommandChanges
                  }));
                    // Recounted because the new rows are not deleted and add to the visible total.
                    ItemCount = LandingItems.Where(x => !x.IsDeleted).Count();
                }
            }
        }

        /// <summary>
        /// Opens the hierarchy explorer in component mode; the chosen components come back to
        /// AddComponents through the token ID plus the Component description.
        /// </summary>
        private void SearchComponent()
        {
            // Navigation parameter for hierarchy explorer view
            HierarchyExplorerParameter hierarchyExplorerParameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Component)
            {
                IsDisableComponent = true,
                ShowSelectedComponent = true,
                SelectedComponents = GetSelectedComponents(),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.LandingForm),
            };

            // Navigate to Hierarchy Explorer                
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, hierarchyExplorerParameter);
        }

        /// <summary>
        /// Adds every non-deleted component row whose PtrId is not yet in _addedComponents, then
        /// maps each entry whose entity is not marked deleted. It returns null rather than an empty
        /// list when there are no components.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            if (_addedComponents == null)
            {
                _addedComponents = new List<LandingFormItemDetail>();
            }
            if (_addedComponents != null)
            {
                // Quick check so the ForEach runs only when some non-deleted row has a PtrId that
                // is not yet listed.
                if (LandingItems != null && LandingItems.Any(x => !x.IsDeleted && !_addedComponents.Any(y => y.PtrId == x.PtrId)))
                {
                    LandingItems.ForEach(x =>
                    {
                        if (!_addedComponents.Any(y => y.PtrId == x.PtrId)
                        && x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.Component) && !x.IsDeleted)
                        {
                            _addedComponents.Add(x.Entity);
                        }
                    });
                }
            }

            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;
            if (_addedComponents.Any())
            {
                if (selectedComponents == null)
                {
                    selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();
                }
                // The entity's own IsDeleted is checked here, not the row view model's flag that
                // RemoveItem sets.
                _addedComponents.Where(x => !x.IsDeleted).ToList().ForEach(component => selectedComponents
                .Add(new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail { PtrId = component.PtrId, Maker = component.ComponentMaker }, NavigationContext)));
            }
            return selectedComponents;
        }
        /// <summary>
        /// Receives object because of how it is registered; anything that is not a List of
        /// HierarchyExplorerMappingDetailViewModel is ignored.
        /// </summary>
        private void AddComponents(object selectedComponentList)
        {
            if (selectedComponentList != null && selectedComponentList is List<HierarchyExplorerMappingDetailViewModel>)
            {
                List<HierarchyExplorerMappingDetailViewModel> swList = selectedComponentList as List<HierarchyExplorerMappingDetailViewModel>;
                List<LandingFormItemDetail> _selectedList = null;
                if (swList != null && swList.Any())
                {
                    _selectedList = new List<LandingFormItemDetail>();
                    foreach (HierarchyExplorerMappingDetailViewModel swModel in swList)
                    {
                        // Entries with a blank ComponentName are skipped, so a selection of only
                        // unnamed entries adds no rows.
                        if (!string.IsNullOrWhiteSpace(swModel.ComponentName))
                        {
                            // A component is always landed as a single unit, identified by its
                            // PtrId, which also becomes the SourceId.
                            LandingFormItemDetail itemDetailed = new LandingFormItemDetail
                            {
                                VesId = _vesselId,
                                ItemName = swModel.ComponentName,
                                ComponentName = swModel.ComponentName,
                                PtrId = swModel.PtrId,
                                LandingQuantity = 1
                                
                            };
                            //Add Component logic
                            itemDetailed.SourceId = swModel.PtrId;
                            itemDetailed.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.Component);
                            itemDetailed.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Component);
                            _selectedList.Add(itemDetailed);
                        }
                    }
                    //Add  components to Land
                    if (_landingItems != null)
                    {
                        // Rows are added only after a refresh has created the collection;
                        // otherwise the selection is dropped.
                        LandingItems.AddRange(_selectedList.Select(x =>
                      new LandingFormItemDetailViewModel(x, NavigationContext)
                      {
                          ItemType = "Component",
                          ReturnBackToVessel = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration) ? true : null,
                          IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration),
                          SelectionChanged = RaiseCommandChanges
                      }));
                        // Recounted so ItemCount includes the new component rows.
                        ItemCount = LandingItems.Where(x => !x.IsDeleted).Count();
                    }
                }
            }
        }
        #endregion
        #region Cleaning Methods
        /// <summary>
        /// Method to cleanup the object while unloading.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same tokens and handlers as the constructor, so messages sent to those
            // tokens no longer reach this instance.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Component), AddComponents);
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                // Set to null, so InitialiseSparesToLand builds the rows again if the view is
                // refreshed after cleanup.
                _landingItems = null;
            }
            if (_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }
            // Each command getter creates a new RelayCommand on its next access.
            _landSpareCommand = null;
            _removeItemCommand = null;
            _searchComponentCommand = null;
            _searchSpareCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
