/*
 * Holds the rows of one inventory landing form as LandingFormItemDetailViewModel items, loads them
 * from the vessel PMS data service, and lets dialogs add, edit or remove rows. The commands open
 * dialogs through the module navigation service, passing ID as ParentId. Results come back through
 * Messenger messages whose tokens start with ID; the constructor registers those handlers and
 * Cleanup unregisters them. Each handler that changes rows then recounts distinct package numbers
 * and invokes ExternalChanges, and most also mark the collection dirty. _vesselId and _lfdId are
 * set by the constructor or SetParameters, and both must be non-blank before Refresh loads
 * anything; _lfdId alone gates the print command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Authentication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.IncorrectItems;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
    /// <summary>
    /// Entity of Inventory Landing from collection
    /// </summary>
    public class LandingItemEntityCollection : BaseEntityCollection<LandingFormItemDetailViewModel>
    {
        /// <summary>
        /// Event triggered on external changes
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Event triggered on package count change
        /// </summary>
        public Action OnPackageCountChanged;

        /// <summary>
        /// Event triggered on refresh complete
        /// </summary>
        public Action OnRefreshComplete;

        #region Fields

        /// <summary>
        /// Vessel id placed in every navigation parameter this class builds; Refresh skips loading
        /// while it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Landing form id; when blank, Refresh loads nothing and CanPrintPackageDetails returns
        /// false.
        /// </summary>
        private string _lfdId;
        /// <summary>
        /// Title forwarded to the edit, damaged goods and incorrect items dialogs.
        /// </summary>
        private string _landingFormTitle;
        /// <summary>
        /// Form type id; Refresh compares it with the LandingForCalibration key to set
        /// IsReturnedToVesselDisabled on each loaded row, and it is forwarded as LandingTypeId or
        /// LandingFormTypeId to dialogs.
        /// </summary>
        private string _landingFormTypeId;
        /// <summary>
        /// Cached result of UpdateDistinctPackageCount; nothing else writes it, so it is only as
        /// fresh as the last call to that method.
        /// </summary>
        private int _distintPackageCount;
        private string _vesselName;
        /// <summary>
        /// Port details handed to the add and edit dialogs; ExecuteEdit checks it for null before
        /// building its parameter.
        /// </summary>
        private PortPlanningHeaderDetailViewModel _landingPortDetails;
        /// <summary>
        /// Agent company id handed to the add and edit dialogs; a blank value makes ExecuteEdit
        /// invoke OnRefreshComplete first.
        /// </summary>
        private string _landingAgentCmpId;
        private string _landingAgentCmpName;
        private ProgressIndicator _progress;

        /// <summary>
        /// Command fields are created on first access by their property getters, so any of them can
        /// still be null, which is why RaiseCommandChanges null-checks them.
        /// </summary>
        private RelayCommand _addNewItemCommand;
        private RelayCommand _returnOfDamagedGoodsCommand;
        private RelayCommand _returnIncorrectItemsCommand;
        private RelayCommand _pickFromBasketCommand;
        private RelayCommand _printPackageDetailsCommand;

        /// <summary>
        /// These three are grouped apart; the land spare and search component commands are built
        /// without a can-execute predicate, so MvvmLight treats them as always executable.
        /// </summary>
        private RelayCommand _landSpareCommand;
        private RelayCommand _searchComponentCommand;
        private RelayCommand _removeItemCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether distnct package count
        /// </summary>
        public int DistinctPackageCount => _distintPackageCount;

        /// <summary>
        /// Gets or sets a value indicating whether vessel name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            // MvvmLight Set assigns the field and raises PropertyChanged only when the new value
            // differs; VesselName is read by SearchComponent, while LandSpares and the land spares
            // parameters read _vesselName directly, which is the same field.
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether landing port details
        /// </summary>
        public PortPlanningHeaderDetailViewModel LandingPortDetails
        {
            get { return _landingPortDetails; }
            // Writing through this property also updates _landingPortDetails, which AddNewItem and
            // ExecuteEdit read when building their parameters.
            set { Set(() => LandingPortDetails, ref _landingPortDetails, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether landing Agent's CmpId
        /// </summary>
        public string LandingAgentCmpId
        {
            get { return _landingAgentCmpId; }
            // Also updates _landingAgentCmpId, the value ExecuteEdit tests for blankness.
            set { Set(() => LandingAgentCmpId, ref _landingAgentCmpId, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether landing Agent's CmpName
        /// </summary>
        public string LandingAgentCmpName
        {
            get { return _landingAgentCmpName; }
            set { Set(() => LandingAgentCmpName, ref _landingAgentCmpName, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether progress
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Gets add new item command
        /// </summary>
        public RelayCommand AddNewItemCommand
        {
            get
            {
                // Created once and cached; CanAddNewItem always returns true, so the command is
                // always enabled.
                return _addNewItemCommand ?? (_addNewItemCommand = new RelayCommand(AddNewItem, CanAddNewItem));
            }
        }

        /// <summary>
        /// Gets return of damaged goods command
        /// </summary>
        public RelayCommand ReturnOfDamagedGoodsCommand
        {
            get
            {
                // Cached after first access; its predicate always returns true.
                return _returnOfDamagedGoodsCommand ?? (_returnOfDamagedGoodsCommand = new RelayCommand(ReturnOfDamagedGoods, CanReturnOfDamagedGoods));
            }
        }

        /// <summary>
        /// Gets return incorrect items
        /// </summary>
        public RelayCommand ReturnIncorrectItemsCommand
        {
            get
            {
                // Cached after first access; its predicate always returns true.
                return _returnIncorrectItemsCommand ?? (_returnIncorrectItemsCommand = new RelayCommand(ReturnIncorrectItems, CanReturnIncorrectItems));
            }
        }

        /// <summary>
        /// Gets pick from basket command
        /// </summary>
        public RelayCommand PickFromBasketCommand
        {
            get
            {
                // Cached after first access; its predicate always returns true.
                return _pickFromBasketCommand ?? (_pickFromBasketCommand = new RelayCommand(PickFromBasket, CanPickFromBasket));
            }
        }
                
        /// <summary>
        /// Gets print package details
        /// </summary>
        public RelayCommand PrintPackageDetailsCommand
        {
            // Enabled only while _lfdId is non-blank; RaiseCommandChanges re-evaluates it,
            // SetParameters does not.
            get { return _printPackageDetailsCommand ?? (_printPackageDetailsCommand = new RelayCommand(PrintPackageDetails, CanPrintPackageDetails)); }
        }

        /// <summary>
        /// Gets land spare command
        /// </summary>
        public RelayCommand LandSpareCommand
        {
            // No predicate is given, so this command is always enabled.
            get { return _landSpareCommand ?? (_landSpareCommand = new RelayCommand(LandSpares)); }
        }

        /// <summary>
        /// Gets search component command
        /// </summary>
        public RelayCommand SearchComponentCommand
        {
            // No predicate is given, so this command is always enabled.
            get { return _searchComponentCommand ?? (_searchComponentCommand = new RelayCommand(SearchComponent)); }
        }

        /// <summary>
        /// Gets remove item command
        /// </summary>
        public RelayCommand RemoveItemCommand
        {
            // Enabled only while SelectedItem is set; RemoveItem clears SelectedItem after acting.
            get { return _removeItemCommand ?? (_removeItemCommand = new RelayCommand(RemoveItem, CanRemoveItem)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingItemEntityCollection" /> class
        /// </summary>
        /// <param name="navigationContext">Holds the context of all service navigation queries</param>
        /// <param name="vesselId">Vessel id</param>
        /// <param name="lfdId">Lfd id</param>
        /// <param name="landingFormTitle">Landing form title</param>
        /// <param name="landingFormTypeId">Landing form type id</param>
        public LandingItemEntityCollection(INavigationContext navigationContext, string vesselId, string lfdId, string landingFormTitle, string landingFormTypeId = null) : base(navigationContext)
        {
            // Every token is ID plus a suffix, so a handler here only receives messages sent with
            // this instance's ID-based token; ParentId in the outgoing navigation parameters
            // carries that same ID.
            Messenger.Default.Register<List<LandingFormItemDetailViewModel>>(this, ID + "AddNewLandingItem", AddNewLandingItems);
            Messenger.Default.Register<List<DamagedGoodLandingItemDetailViewModel>>(this, ID + "AddDamagedGoods", AddDamagedGoods);
            Messenger.Default.Register<LandingFormItemDetailViewModel>(this, ID + "EditLandingItem", UpdateLandingItem);
            Messenger.Default.Register<List<LandingIncorrectItemDetailViewModel>>(this, ID + "AddIncorrectItems", AddIncorrectItems);
            Messenger.Default.Register<List<LandingFormItemDetail>>(this, ID + "AddItemsFromBasket", AddItemsFromBasket);
            Messenger.Default.Register<List<LandingFormItemDetail>>(this, ID + "SearchedSpares", SelectedSpares);
            Messenger.Default.Register<List<LandingFormItemDetailViewModel>>(this, ID + "LandSpareOrComponent", AddSparesOrComponentToLand);
            // The token suffix is the description of HierarchySelection.Component, and the payload
            // is registered as object, so AddComponents checks its runtime type itself.
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Component), AddComponents);
            // This registration uses the bare ID as its token and receives part lists wrapped in
            // EntityChangedMessage.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            // The ids are stored after registration; nothing is loaded here, loading happens in
            // Refresh.
            _vesselId = vesselId;
            _lfdId = lfdId;
            _landingFormTitle = landingFormTitle;
            _landingFormTypeId = landingFormTypeId;
            // Event fields can only be assigned after construction, so OnPackageCountChanged is
            // null at this point and this call only sets the count and raises the property change.
            UpdateDistinctPackageCount();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LandingItemEntityCollection" /> class
        /// </summary>
        public LandingItemEntityCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Parameterless constructor for the designer; it uses a design navigation context and
            // does no registrations, so Cleanup's unregister calls find nothing from this path.
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        #region Refresh

        /// <summary>
        /// Method to refresh data
        /// </summary>
        /// <param name="token">Value of cancelaltion token</param>
        /// <returns>Task</returns>
        protected override async Task Refresh(CancellationToken token)
        {
            // Busy is raised before the call and cleared in finally, so it is cleared on success,
            // cancellation or any other exception.
            AddIsBusy();
            List<LandingFormItemDetail> result = null;
            try
            {
                // Both ids must be non-blank; otherwise result stays null and only the package
                // count is recomputed.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lfdId))
                {
                    // The cancellation token is passed to the service; a cancelled load lands in
                    // the empty catch below and leaves result null, while other exceptions
                    // propagate after finally runs.
                    result = await VMService.DataService.VesselPMSService.GetLandingFormItems(_vesselId, _lfdId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Rows are added and OnRefreshComplete fires only when at least one row came back; an
            // empty or null result skips both.
            if (result != null && result.Any())
            {
                // Each detail is wrapped in a view model; IsReturnedToVesselDisabled is true only
                // when _landingFormTypeId equals the LandingForCalibration key, false for any
                // other value including null.
                AddRange(result.Select(l => new LandingFormItemDetailViewModel(l, NavigationContext) { IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.LandingForCalibration) }));
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
            // Recounted whether or not rows were loaded, so listeners of OnPackageCountChanged
            // hear about every refresh.
            UpdateDistinctPackageCount();
        }
        #endregion

        /// <summary>
        /// Method to raise command changes for all commands
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Only commands already built are re-evaluated; the others pick up the current state
            // when first created.
            if (_addNewItemCommand != null)
            {
                _addNewItemCommand.RaiseCanExecuteChanged();
            }
            if (_removeItemCommand != null)
            {
                _removeItemCommand.RaiseCanExecuteChanged();
            }
            if (_printPackageDetailsCommand != null)
            {
                _printPackageDetailsCommand.RaiseCanExecuteChanged();
            }
            // The base call re-evaluates whatever commands the base class owns.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Method to check if edit is possible
        /// </summary>
        /// <returns>True if edit is possible</returns>
        protected override bool CanEdit()
        {
            // Edit is available whenever a row is selected, with no check on its state.
            return SelectedItem != null;
        }

        /// <summary>
        /// Method to edit item details
        /// </summary>
        /// <param name="item">Selected item</param>
        protected override void ExecuteEdit(LandingFormItemDetailViewModel item)
        {
            // When port details are null or the agent id is blank, OnRefreshComplete runs
            // synchronously first; anything its handler assigns through LandingPortDetails or
            // LandingAgentCmpId is read by the initializer below.
            if (_landingPortDetails == null || string.IsNullOrWhiteSpace(_landingAgentCmpId))
            {
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
            // The dialog gets a copy made by TransFormItem, not the row itself; its reply arrives
            // as an EditLandingItem message handled by UpdateLandingItem, which writes into
            // SelectedItem, so the selection must still be the edited row when the reply comes.
            var parameter = new LandingFormNavigationParameter
            {
                ParentId = ID,
                LandingFormItem = TransFormItem(item),
                LandingFormTitle = _landingFormTitle,
                VesselId = _vesselId,
                LandingTypeId = _landingFormTypeId,
                LandingPortDetails = _landingPortDetails,
                LandingAgentCmpId = _landingAgentCmpId,
                LandingAgentCmpName = _landingAgentCmpName
            };

            // Navigation is fire-and-forget here; the outcome is delivered later by message.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateEditLandingItemDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to trasform item
        /// </summary>
        /// <param name="item">Item view model</param>
        /// <returns>Return landing form item</returns>
        private LandingFormItemDetail TransFormItem(LandingFormItemDetailViewModel item)
        {
            // Null input returns null, so the edit dialog then receives a null LandingFormItem.
            if (item != null)
            {
                // Only the properties listed are copied; others on the view model, such as PtrId
                // or ComponentName, stay at their defaults on the new LandingFormItemDetail.
                return new LandingFormItemDetail()
                {
                    ItemName = item.ItemName,
                    LandingQuantity = item.LandingQuantity,
                    IsDangerousGoods = item.IsDangerousGoods,
                    LandingReason = item.LandingReason,
                    IsDeleted = item.IsDeleted,
                    LfdId = item.LfdId,
                    LfiId = item.LfiId,
                    MlaIdLandingReason = item.MlaIdLandingReason,
                    MlaIdSource = item.MlaIdSource,
                    OrderLineId = item.OrderLineId,
                    PackageNumber = item.PackageNumber,
                    PilId = item.PilId,
                    ReturnBackToVessel = item.ReturnBackToVessel,
                    SourceDescription = item.SourceDescription,
                    SourceId = item.SourceId,
                    StatusId = item.StatusId,
                    StatusShortCode = item.StatusShortCode,
                    StausDescription = item.StausDescription,
                    VesId = item.VesId,
                    Volume = item.Volume,
                    Weight = item.Weight,
                    SerialNumber = item.SerialNumber,
                    VivId = item.VivId,
                    SsnId = item.SsnId,
                    Location = item.Location,
                    LocationId = item.LocationId,
                    ConditionId = item.ConditionId,
                    Condition = item.Condition,
                    AvailableStock = item.AvailableStock,
                    ReceivingAgentCmpId = item.ReceivingAgentCmpId,
                    ReceivingAgentCompanyName = item.ReceivingAgentCompanyName,
                    ReceivingEtaDate = item.ReceivingEtaDate,
                    ReceivingPosId = item.ReceivingPosId,
                    ReceivingPortId = item.ReceivingPortId,
                    ReceivingPortName = item.ReceivingPortName,
                    ReceivingCountryName = item.ReceivingCountryName,
                    ReceivingPortStatus = item.ReceivingPortStatus,
                    ReceivingDateOfArrival = item.ReceivingDateOfArrival
                };
            }
            return null;
        }

        /// <summary>
        /// Counts distinct PackageNumber values across all of Items, for example rows with packages
        /// P1, P1 and P2 give 2. Rows flagged IsDeleted stay in Items and are counted, and all null
        /// package numbers together count as one value.
        /// </summary>
        public void UpdateDistinctPackageCount()
        {
            // Reset first so a null or empty Items leaves the count at 0.
            _distintPackageCount = 0;
            if (Items != null && Items.Any())
            {
                _distintPackageCount = Items.Select(i => i.PackageNumber)
                    .Distinct().Count();
            }
            // The property change is raised and the event invoked on every call, even when the
            // count did not change.
            RaisePropertyChanged(() => DistinctPackageCount);
            if (OnPackageCountChanged != null)
            {
                OnPackageCountChanged();
            }
        }

        /// <summary>
        /// Method to set parameters
        /// </summary>
        /// <param name="vesselId">Value of vessel id</param>
        /// <param name="lfdId">Value of lfd id</param>
        public void SetParameters(string vesselId, string lfdId)
        {
            // Only stores the ids; nothing reloads and the print command is not re-evaluated here,
            // so a new form's rows appear only after the next Refresh.
            _vesselId = vesselId;
            _lfdId = lfdId;
        }

        #region Add new item command

        /// <summary>
        /// Method to verify if add new item can be triggered.
        /// </summary>
        /// <returns>True if the action can be executed; otherwise, false</returns>
        private bool CanAddNewItem()
        {
            // Always true, so the add command is always enabled.
            return true;
        }

        /// <summary>
        /// Method to trigger add new item
        /// </summary>
        private void AddNewItem()
        {
            // The dialog gets the current port and agent values together with ParentId, the same
            // ID that prefixes this instance's message tokens.
            var parameter = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                LandingTypeId = _landingFormTypeId,
                LandingPortDetails = _landingPortDetails,
                LandingAgentCmpId = _landingAgentCmpId,
                LandingAgentCmpName = _landingAgentCmpName
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddNewLandingItem(NavigationContext, parameter);
        }
        #endregion

        #region Damaged Goods command

        /// <summary>
        /// Method to check if return of damaged goods can be triggered
        /// </summary>
        /// <returns>True if action can be executed; otherwise false</returns>
        private bool CanReturnOfDamagedGoods()
        {
            // Always true, so the damaged goods command is always enabled.
            return true;
        }

        /// <summary>
        /// Method to return damaged goods
        /// </summary>
        private void ReturnOfDamagedGoods()
        {
            // Unlike the add dialog, this one receives the form title and LfdId.
            var parameter = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                LandingFormTitle = _landingFormTitle,
                LfdId = _lfdId
            };

            // The parameter is never null at this point; the Any test leaves AddedDamagedGoods at
            // its default when there are no damaged-goods rows with a blank LfiId.
            if (parameter != null && Items != null && Items.Any(x => string.IsNullOrWhiteSpace(x.LfiId) && x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods)))
            {
                // Rows with a blank LfiId and the DamagedGoods source are passed, so the dialog
                // can see what was added to the form without an LfiId; rows that have an LfiId are
                // not included.
                parameter.AddedDamagedGoods = Items.Where(x => string.IsNullOrWhiteSpace(x.LfiId) && x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods)).ToList();
            }
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateReturnOfDamagedGoodsDialog(NavigationContext, parameter);
        }
        #endregion

        #region Return incorrect items command

        /// <summary>
        /// Method to check whether to return incorrect items
        /// </summary>
        /// <returns>True if action can be executed; otherwise false</returns>
        private bool CanReturnIncorrectItems()
        {
            // Always true, so the incorrect items command is always enabled.
            return true;
        }

        /// <summary>
        /// Mirrors ReturnOfDamagedGoods but opens the incorrect items view and filters on the
        /// IncorrectItems source.
        /// </summary>
        private void ReturnIncorrectItems()
        {
            var parameter = new LandingFormNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                LandingFormTitle = _landingFormTitle,
                LfdId = _lfdId
            };

            // AddedIncorrectItems stays at its default when no IncorrectItems rows with a blank
            // LfiId exist.
            if (parameter != null && Items != null && Items.Any(x => string.IsNullOrWhiteSpace(x.LfiId) && x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IncorrectItems)))
            {
                parameter.AddedIncorrectItems = Items.Where(x => string.IsNullOrWhiteSpace(x.LfiId) && x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IncorrectItems)).ToList();
            }
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateReturnIncorrectItemsView(NavigationContext, parameter);
        }
        #endregion

        /// <summary>
        /// Method to add new landing items
        /// </summary>
        /// <param name="landingItems">List of landing item view model</param>
        private void AddNewLandingItems(List<LandingFormItemDetailViewModel> landingItems)
        {
            // A null or empty list adds nothing, but the count, dirty flag and ExternalChanges
            // still run, so the form is marked changed even then.
            if (landingItems != null && landingItems.Any())
            {
                AddRange(landingItems);
            }
            UpdateDistinctPackageCount();
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Method to add damaged goods
        /// </summary>
        /// <param name="dangerousGoods">List of dangerous goods</param>
        private void AddDamagedGoods(List<DamagedGoodLandingItemDetailViewModel> dangerousGoods)
        {
            if (dangerousGoods != null && dangerousGoods.Any())
            {
                foreach (var item in dangerousGoods)
                {
                    // FirstOrDefault takes the first match only; null OrderLineId values match
                    // each other.
                    var oldItem = Items.FirstOrDefault(x => x.OrderLineId == item.OrderLineId);
                    if (oldItem != null)
                    {
                        // Only these six values are copied onto a matched row; its name, source
                        // and other fields stay as they were.
                        oldItem.LandingQuantity = item.LandingQuantity;
                        oldItem.PackageNumber = item.PackageNumber;
                        oldItem.MlaIdLandingReason = item.MlaIdLandingReason;
                        oldItem.SelectedLandingReason = item.SelectedLandingReason;
                        oldItem.Weight = item.Weight;
                        oldItem.Volume = item.Volume;
                    }
                    else
                    {
                        // The incoming item is added as it is, which compiles only because Add
                        // accepts it as a LandingFormItemDetailViewModel.
                        this.Add(item);
                    }
                }
            }
            // Runs even when the list was null or empty.
            UpdateDistinctPackageCount();
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Method to update the landing item
        /// </summary>
        /// <param name="item">Landing item view model</param>
        private void UpdateLandingItem(LandingFormItemDetailViewModel item)
        {
            // Writes into SelectedItem rather than finding the row by id; if nothing is selected
            // the values are dropped, though the count and ExternalChanges still run.
            if (SelectedItem != null && item != null)
            {
                // Seventeen fields are copied back; fields such as IsDangerousGoods or the source
                // are not.
                SelectedItem.ItemName = item.ItemName;
                SelectedItem.LandingQuantity = item.LandingQuantity;
                SelectedItem.LandingReason = item.LandingReason;
                SelectedItem.MlaIdLandingReason = item.MlaIdLandingReason;
                SelectedItem.PackageNumber = item.PackageNumber;
                SelectedItem.ReturnBackToVessel = item.ReturnBackToVessel;
                SelectedItem.Volume = item.Volume;
                SelectedItem.Weight = item.Weight;
                SelectedItem.ReceivingAgentCmpId = item.ReceivingAgentCmpId;
                SelectedItem.ReceivingAgentCompanyName = item.ReceivingAgentCompanyName;
                SelectedItem.ReceivingEtaDate = item.ReceivingEtaDate;
                SelectedItem.ReceivingPosId = item.ReceivingPosId;
                SelectedItem.ReceivingPortId = item.ReceivingPortId;
                SelectedItem.ReceivingPortName = item.ReceivingPortName;
                SelectedItem.ReceivingCountryName = item.ReceivingCountryName;
                SelectedItem.ReceivingPortStatus = item.ReceivingPortStatus;
                SelectedItem.ReceivingDateOfArrival = item.ReceivingDateOfArrival;
            }
            // This handler does not call AddIsDirty itself, unlike the add handlers.
            UpdateDistinctPackageCount();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Method to add incorrect items
        /// </summary>
        /// <param name="incorrectItems">List of incorrect</param>
        private void AddIncorrectItems(List<LandingIncorrectItemDetailViewModel> incorrectItems)
        {
            // Same matching rule as AddDamagedGoods: match by OrderLineId against any existing
            // row, update six values on a match, otherwise add the item.
            if (incorrectItems != null && incorrectItems.Any())
            {
                foreach (var item in incorrectItems)
                {
                    // Matches any existing row with the same OrderLineId, including a
                    // damaged-goods row.
                    var oldItem = Items.FirstOrDefault(x => x.OrderLineId == item.OrderLineId);
                    if (oldItem != null)
                    {
                        oldItem.LandingQuantity = item.LandingQuantity;
                        oldItem.PackageNumber = item.PackageNumber;
                        oldItem.MlaIdLandingReason = item.MlaIdLandingReason;
                        oldItem.SelectedLandingReason = item.SelectedLandingReason;
                        oldItem.Weight = item.Weight;
                        oldItem.Volume = item.Volume;
                    }
                    else
                    {
                        this.Add(item);
                    }
                }
            }
            // Runs even when the list was null or empty.
            UpdateDistinctPackageCount();
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Method to raise external changes
        /// </summary>
        private void RaiseExternalChanges()
        {
            // The null check matters after Cleanup, which sets ExternalChanges to null, so later
            // calls do nothing.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #region Pick from Basket command

        /// <summary>
        /// Method to check if pick from basket can be triggered
        /// </summary>
        /// <returns>True if action can be executed; otherwise false</returns>
        private bool CanPickFromBasket()
        {
            // Always true, so the basket command is always enabled.
            return true;
        }

        /// <summary>
        /// Method to pick from basket
        /// </summary>
        private void PickFromBasket()
        {
            // CreateLandingFormFlag is false when the basket is opened from an existing form; the
            // Added lists that follow tell the basket what the form already holds.
            var parameter = new LandingBasketNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                CreateLandingFormFlag = false,
                LandingFormTypeId = _landingFormTypeId,
            };

            // The parameter is never null; each Added list stays at its default when no row of
            // that source exists.
            if (parameter != null && Items != null)
            {
                // For ReturnedtoVessel rows the identifying value passed is VivId.
                if (Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel)))
                {
                    parameter.AddedVivIds = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel)).Select(y => y.VivId).ToList();
                }

                // For SpareReplaced rows the identifying value passed is SsnId.
                if (Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)))
                {
                    parameter.AddedSerialNumbers = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)).Select(y => y.SsnId).ToList();
                }
                // Damaged goods and incorrect items are identified by OrderLineId; unlike the
                // dialog calls above, rows with an LfiId and rows flagged IsDeleted are included.
                if (Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods)))
                {
                    parameter.AddedDamagedGoodsOrderLines = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods)).Select(y => y.OrderLineId).ToList();
                }
                if (Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IncorrectItems)))
                {
                    parameter.AddedIncorrectItemOrderLines = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IncorrectItems)).Select(y => y.OrderLineId).ToList();
                }
                // Components are identified by PtrId.
                if (Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.AddedComponents)))
                {
                    parameter.AddedComponents = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.AddedComponents)).Select(y => y.PtrId).ToList();
                }
            }
            // Selected basket items come back as an AddItemsFromBasket message handled by
            // AddItemsFromBasket.
            VMService.ModuleNavigationService.Common.NavigateToLandingBasketView(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to add items from cart
        /// </summary>
        /// <param name="items">List of landing form item detail</param>
        private void AddItemsFromBasket(List<LandingFormItemDetail> items)
        {
            // Each detail gets a new view model; IsReturnedToVesselDisabled is not set here,
            // unlike in Refresh.
            if (items != null && items.Any())
            {
                this.AddRange(items.Select(x => new LandingFormItemDetailViewModel(x, this.NavigationContext)));
            }
            // Runs even when the list was null or empty.
            UpdateDistinctPackageCount();
            AddIsDirty();
            RaiseExternalChanges();
        }

        #region Land Spare

        /// <summary>
        /// Method to land spare
        /// </summary>
        private void LandSpares()
        {
            // The search view gets the spares already on the form and a callback it can use to
            // open the map spares dialog through OpenAddNewSpareView.
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                SparesList = GetAddedSpares(),
                VesselName = _vesselName,
                OpenAddNewSparePopupAction = new Action<object>(OpenAddNewSpareView),
                PopupOrigin = VesselModules.None
            };

            // The search view's result can come back either as an ID-token EntityChangedMessage,
            // handled by AddAddtionalParts, or as a SearchedSpares message, handled by
            // SelectedSpares; both then open the land spares view.
            VMService.ModuleNavigationService.Common.NavigateToSearchInventoryWithSerialNumberView(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to get added spares
        /// </summary>
        /// <returns>List of Added spares</returns>
        private object GetAddedSpares()
        {
            // Always returns a list, never null, typed as object for the parameter's SparesList.
            var partsList = new List<SearchPartResponseViewModel>();
            // The Any check only avoids the loop when no spare rows exist; the loop tests the same
            // two sources again per row.
            if (Items != null && Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)))
            {
                foreach (var item in Items)
                {
                    if (item.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || item.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced))
                    {
                        // ConditionId is carried across as MlaId, the name the part response uses
                        // for condition.
                        partsList.Add(new SearchPartResponseViewModel(
                            new SearchPartResponse
                            {
                                VesselInventoryId = item.VivId,
                                PartName = item.ItemName,
                                LocationId = item.LocationId,
                                MlaId = item.ConditionId,
                                PilId = item.PilId
                            }, NavigationContext));
                    }
                }
            }
            return partsList;
        }

        /// <summary>
        /// Method to get the added spares to the view model
        /// </summary>
        /// <param name="partsList">Added parts received from the Map spare view</param>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Turns parts picked in the map spare view into landing details and opens the land
            // spares view; no rows are added here, only when a LandSpareOrComponent message
            // reaches AddSparesOrComponentToLand. A null or empty list does nothing.
            List<LandingFormItemDetail> sparesList = null;
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                sparesList = new List<LandingFormItemDetail>();
                foreach (var part in partsList.Entity)
                {
                    // IsDangerousGoods uses GetValueOrDefault, so a part with no value lands as
                    // not dangerous; condition id comes from MlaId.
                    var landSpareRequest = new LandingFormItemDetail()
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
                        SerialNumber = part.SerialNumber
                    };
                    // Source is chosen by what the part has: a serial id SSN1 gives SourceId SSN1
                    // with SpareReplaced; no serial id but inventory id VIV1 gives SourceId VIV1
                    // with ReturnedtoVessel; a part with neither keeps its source fields unset.
                    if (!string.IsNullOrWhiteSpace(part.SsnId))
                    {
                        landSpareRequest.SourceId = part.SsnId;
                        landSpareRequest.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced);
                        landSpareRequest.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.SpareReplaced);
                    }
                    else if (!string.IsNullOrWhiteSpace(part.VesselInventoryId))
                    {
                        //return back to vessel
                        landSpareRequest.SourceId = part.VesselInventoryId;
                        landSpareRequest.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel);
                        landSpareRequest.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.ReturnedtoVessel);
                    }
                    sparesList.Add(landSpareRequest);
                }
                // The land spares view receives the new details plus, below, the entities of spare
                // rows already on the form.
                var parameter = new LandingFormNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    LandingItems = sparesList,
                    LandingTypeId = _landingFormTypeId,
                    VesselName = _vesselName
                };
                // AddedSpares stays at its default when the form holds no ReturnedtoVessel or
                // SpareReplaced rows.
                if (parameter != null && Items != null && Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)))
                {
                    parameter.AddedSpares = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)).Select(y => y.Entity).ToList();
                }
                VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandSparesView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Method to open the add new order line view
        /// </summary>
        /// <param name="orderLineParameter">Order line parameter</param>
        private void OpenAddNewSpareView(object orderLineParameter)
        {
            // Any argument that is not an OrderLineParameters is ignored.
            if (orderLineParameter is OrderLineParameters)
            {
                var addNewItemParameter = orderLineParameter as OrderLineParameters;
                VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, addNewItemParameter);
            }
        }
        #endregion

        #region Search Component

        /// <summary>
        /// Method to search components
        /// </summary>
        private void SearchComponent()
        {
            // The hierarchy explorer is opened in component mode with the components already on
            // the form preselected; its answer arrives on the token ID plus the Component
            // description, handled by AddComponents.
            var parameter = new HierarchyExplorerParameter(_vesselId, VesselName, ID, HierarchySelection.Component)
            {
                IsDisableComponent = true,
                ShowSelectedComponent = true,
                SelectedComponents = GetSelectedComponents(),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.InventoryLandingForm)
            };

            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to get the added components
        /// </summary>
        /// <returns>List of selected components</returns>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            // Returns null when Items is empty, otherwise a list, possibly empty, built from rows
            // that are components and not flagged IsDeleted, carrying each one's PtrId and maker.
            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;
            if (Items.Any())
            {
                // selectedComponents is always null here, so this always creates a new list.
                selectedComponents = selectedComponents ?? new List<HierarchyExplorerMappingDetailViewModel>();
                Items.Where(x => !x.IsDeleted && x.IsComponent).ToList().ForEach(component => selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail
                {
                    PtrId = component.PtrId,
                    Maker = component.ComponentMaker
                }, NavigationContext)));
            }
            return selectedComponents;
        }

        /// <summary>
        /// Method to add the selected components
        /// </summary>
        /// <param name="selectedComponentList">Selected components</param>
        private void AddComponents(object selectedComponentList)
        {
            // The payload is registered as object; anything other than a List of
            // HierarchyExplorerMappingDetailViewModel is ignored.
            if (selectedComponentList != null && selectedComponentList is List<HierarchyExplorerMappingDetailViewModel>)
            {
                var selectedComponents = selectedComponentList as List<HierarchyExplorerMappingDetailViewModel>;

                List<LandingFormItemDetail> componentsList = null;
                // An empty selection skips both building and navigation.
                if (selectedComponents != null && selectedComponents.Any())
                {
                    componentsList = new List<LandingFormItemDetail>();
                    foreach (var component in selectedComponents)
                    {
                        // Entries without a component name are skipped; if all are skipped, the
                        // land spares view still opens with an empty list.
                        if (!string.IsNullOrWhiteSpace(component.ComponentName))
                        {
                            // A component lands as quantity 1, with its PtrId used as both PtrId
                            // and SourceId and AddedComponents as its source.
                            var addedComponentRequest = new LandingFormItemDetail()
                            {
                                VesId = _vesselId,
                                ItemName = component.ComponentName,
                                ComponentName = component.ComponentName,
                                PtrId = component.PtrId,
                                LandingQuantity = 1
                            };
                            addedComponentRequest.SourceId = component.PtrId;
                            addedComponentRequest.MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.AddedComponents);
                            addedComponentRequest.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.AddedComponents);
                            componentsList.Add(addedComponentRequest);
                        }
                    }
                    var parameter = new LandingFormNavigationParameter
                    {
                        VesselId = _vesselId,
                        ParentId = ID,
                        LandingItems = componentsList,
                        LandingTypeId = _landingFormTypeId,
                        VesselName = _vesselName
                    };
                    // Existing component rows are passed as entities, whereas PickFromBasket
                    // passes only their PtrId values.
                    if (parameter != null && Items != null && Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.AddedComponents)))
                    {
                        parameter.AddedComponents = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.AddedComponents)).Select(y => y.Entity).ToList();
                    }
                    VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandSparesView(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// Method to get the spares to land
        /// </summary>
        /// <param name="searchedSpares">Added spares to land received from the Map spare view</param>
        private void SelectedSpares(List<LandingFormItemDetail> searchedSpares)
        {
            // The searched spares are forwarded unchanged, null included, together with the
            // entities of spare rows already on the form.
            var parameter = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                LandingItems = searchedSpares,
                LandingTypeId = _landingFormTypeId,
                VesselName = _vesselName
            };
            // AddedSpares stays at its default when no ReturnedtoVessel or SpareReplaced row
            // exists.
            if (parameter != null && Items != null && Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)))
            {
                parameter.AddedSpares = Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.ReturnedtoVessel) || x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SpareReplaced)).Select(y => y.Entity).ToList();
            }
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandSparesView(NavigationContext, parameter);
        }

        /// <summary>
        /// Method to add spares to land
        /// </summary>
        /// <param name="sparesOrComponentToLand">List of spares to land</param>
        private void AddSparesOrComponentToLand(List<LandingFormItemDetailViewModel> sparesOrComponentToLand)
        {
            // Final step of the spare and component flows: the confirmed rows are added as they
            // are.
            if (sparesOrComponentToLand != null && sparesOrComponentToLand.Any())
            {
                this.AddRange(sparesOrComponentToLand);
            }
            // Runs even when the list was null or empty.
            UpdateDistinctPackageCount();
            AddIsDirty();
            RaiseExternalChanges();
        }
        #endregion

        #endregion

        #region Remove item command
        /// <summary>
        /// Method to verify if remove item can be triggered.
        /// </summary>
        /// <returns>True if the action can be executed; otherwise, false</returns>
        private bool CanRemoveItem()
        {
            // Removal needs a selection; the row's state is not checked here.
            return SelectedItem != null;
        }

        /// <summary>
        /// Method to trigger remove item.
        /// </summary>
        private void RemoveItem()
        {
            // Nothing happens, not even the recount or event, unless Items has rows and one is
            // selected.
            if (Items != null && Items.Any() && SelectedItem != null)
            {
                // A row with an LfiId stays in Items flagged IsDeleted, still counted by
                // UpdateDistinctPackageCount and still excluded by GetSelectedComponents; a row
                // without one is removed outright.
                if (!string.IsNullOrWhiteSpace(SelectedItem.LfiId))
                {
                    SelectedItem.IsDeleted = true;
                }
                else
                {
                    // The row's own dirty state is cleared before it leaves, and the collection is
                    // marked dirty so the removal still counts as a change.
                    SelectedItem.ClearIsDirty();
                    this.Remove(SelectedItem);
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
                // Clearing the selection makes CanRemoveItem and CanEdit false until another row
                // is chosen.
                SelectedItem = null;
                UpdateDistinctPackageCount();
                RaiseExternalChanges();
            }
        }
        #endregion

        #region Print package details command

        /// <summary>
        /// Method to verify if print package details can be triggered.
        /// </summary>
        /// <returns>True if the action can be executed; otherwise, false</returns>
        private bool CanPrintPackageDetails()
        {
            // Printing needs a saved form id; the row contents are not checked.
            return !string.IsNullOrWhiteSpace(_lfdId);
        }

        /// <summary>
        /// Method to trigger print package details.
        /// </summary>
        private void PrintPackageDetails()
        {
            // No ParentId is set, so this dialog is not given this instance's ID.
            var parameter = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                LfdId = _lfdId
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToPrintPackagingDetailsDialogView(NavigationContext, parameter);
        }
        #endregion

        /// <summary>
        /// Method to cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each unregister repeats the type, token and handler of its constructor registration;
            // all three must match for the subscription to be dropped.
            Messenger.Default.Unregister<List<LandingFormItemDetailViewModel>>(this, ID + "AddNewLandingItem", AddNewLandingItems);
            Messenger.Default.Unregister<List<DamagedGoodLandingItemDetailViewModel>>(this, ID + "AddDamagedGoods", AddDamagedGoods);
            Messenger.Default.Unregister<LandingFormItemDetailViewModel>(this, ID + "EditLandingItem", UpdateLandingItem);
            Messenger.Default.Unregister<List<LandingIncorrectItemDetailViewModel>>(this, ID + "AddIncorrectItems", AddIncorrectItems);
            Messenger.Default.Unregister<List<LandingFormItemDetail>>(this, ID + "AddItemsFromBasket", AddItemsFromBasket);
            Messenger.Default.Unregister<List<LandingFormItemDetail>>(this, ID + "SearchedSpares", SelectedSpares);
            Messenger.Default.Unregister<List<LandingFormItemDetailViewModel>>(this, ID + "LandSpareOrComponent", AddSparesOrComponentToLand);
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Component), AddComponents);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);

            // Dropping these fields means a later getter call would build a new command; the
            // print, land spare and search component fields are left as they are.
            _addNewItemCommand = null;
            _returnOfDamagedGoodsCommand = null;
            _returnIncorrectItemsCommand = null;
            _pickFromBasketCommand = null;
            _removeItemCommand = null;

            // Only ExternalChanges is cleared; OnPackageCountChanged and OnRefreshComplete keep
            // their handlers.
            ExternalChanges = null;
            // The base cleanup runs last, after this class has dropped its own subscriptions.
            base.Cleanup();
        }

        #endregion
    }
}
