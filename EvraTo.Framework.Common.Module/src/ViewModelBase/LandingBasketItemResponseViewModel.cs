/*
 * Wraps one landing basket item for editing in a list, exposing its entity fields as bindable
 * properties that run the dirty tracking on change. It also holds view-only state such as the
 * vessel id, package number and read-only flags. Every constructor ends in OnInitialised, which
 * derives the new-item, inventory, component and already-on-a-form flags from the entity,
 * registers the validation rules and starts loading the landing reasons without waiting. When that
 * load finishes, SetDefaultLandingReason picks the selected reason from the stored reason id.
 * OnIsSelectedChanged sets default quantities and read-only flags for a selected or cleared row
 * and then notifies the single SelectionChanged listener, while the commands open the order, spare
 * or component screens or fetch the requested quantity breakdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingBasketItemResponseViewModel : BaseEntityWrapper<LandingBasketItemResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingBasketItemResponseViewModel(LandingBasketItemResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingBasketItemResponseViewModel(LandingBasketItemResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // For an existing entity the base is told the item is not new, and OnInitialised runs
            // after the base constructor, so the derived flags read the entity's stored source
            // values. LandingFormTypeId is still null here, so the reason load started by
            // OnInitialised sends a null MlaParam2.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingBasketItemResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingBasketItemResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingBasketItemResponse(), context, true, isStartMarkingDirty, true)
        {
            // This path wraps a freshly constructed LandingBasketItemResponse and passes true for
            // the new flag, so the flags derived in OnInitialised come from whatever values that
            // new entity starts with.
            OnInitialised();
        }

        /// <summary>
        /// This is a single listener slot that RaiseOnSelectionChange calls after each selection
        /// change. Because it is a plain delegate field, assigning with = replaces any earlier
        /// listener while += combines them, and Cleanup sets it to null.
        /// </summary>
        public System.Action SelectionChanged;
        private bool _isSelected;
    	/// <summary>
    	/// Backing list for LandingReasons, filled by GetReasonsForLanding and emptied and dropped
    	/// in Cleanup.
    	/// </summary>
    	private List<MaintenanceAttributeLookup> _landingReasons;
        private MaintenanceAttributeLookup _selectedLandingReason;
        private string _vesId;
        private bool _isCalloutOpen;
        /// <summary>
        /// The package number lives only in this view model and is never written to the entity, so
        /// changing it bypasses the entity dirty tracking. It is cleared on deselect and required
        /// by validation for selected or new rows.
        /// </summary>
        private int? _packageNumber;
        /// <summary>
        /// GetRequestedQtyDetailAsync replaces this collection as a whole on every fetch instead of
        /// updating it in place.
        /// </summary>
        private SpecialisedObservableCollection<LandingBasketRequestedQtyDetailViewModel> _requestedQuantityDetail;
        private bool _isLandedQtyReadOnly;
        private bool _isNewItem;
        private bool _isNewItemReadOnly;
        private bool _isItemAddedInlandingForm;
        /// <summary>
        /// Set once in OnInitialised from the two source fields, where the rule is described.
        /// </summary>
        private bool _isInventory;
        private bool _isComponent;
		/// <summary>
		/// Sent as MlaParam2 in the reason request. It is set only by the tracking constructor or
		/// the LandingFormTypeId setter, and changing it after construction does not reload the
		/// reasons.
		/// </summary>
		private string _landingFormTypeId;
        #region Commands

        private RelayCommand _viewOrderCommand;
        /// <summary>
        /// Each command is built on first access and cached in its backing field. Cleanup nulls
        /// these fields, so a later access builds a fresh command. The order command has no
        /// can-execute check.
        /// </summary>
        public RelayCommand ViewOrderCommand => _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder));

        private RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// Whether the spare command can run depends only on VivId, through CanViewSpareDetail.
        /// </summary>
        public RelayCommand ViewSpareDetailCommand => _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));

        private RelayCommand _getRequestedQtyDetailCommand;
        /// <summary>
        /// The command starts the fetch without awaiting it; see GetRequestedQtyDetail.
        /// </summary>
        public RelayCommand GetRequestedQtyDetailCommand => _getRequestedQtyDetailCommand ?? (_getRequestedQtyDetailCommand = new RelayCommand(GetRequestedQtyDetail));

    	private RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// This command is guarded twice, once by the can-execute check and again inside
        /// NavigateComponentDetail, so a direct call on a row without a landing component id does
        /// nothing.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail, CanNavigateComponentDetail));

        #endregion

        #region Async Data Call

        /// <summary>
        /// Loads the landing reasons that apply to this form type. The list is narrowed to
        /// incorrect-item or damaged-good reasons when the item is flagged that way; incorrect item
        /// takes priority if both flags are set.
        /// </summary>
        private async Task GetReasonsForLanding()
        {
            // The busy count is raised before any other work, and the finally block below lowers
            // it again even when the service call throws, so the count stays balanced.
            AddIsBusy();
            // Any earlier request still running is released before a new token is created, so a
            // stale response cannot overwrite the list.
            ReleaseCurrentCancelationToken();
            // This load and GetRequestedQtyDetailAsync share the one current token, so starting
            // either one also releases the token held by the other.
            var cancelToken = CreateCurrentCancelationToken();

            // The lookup is keyed by the ReasonForLanding code and the form type. A null
            // LandingFormTypeId is passed through unchanged.
            var request = new MaintenanceAttributeRequest
            { 
                LookupCode = MaintenanceAttributeLookupCode.ReasonForLanding,
				MlaParam2 = LandingFormTypeId
            };

            // The two flags are read only at load time, so setting IsIncorrectItem or
            // IsDamagedGood later does not refetch the list. For example, with both flags true the
            // incorrect-item parameter is sent, and with neither flag set SearchParameter is left
            // unassigned and the list is not narrowed.
            if (IsIncorrectItem)
            {
                request.SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.IncorrectItem);
            }
            else if (IsDamagedGood)
            {
                request.SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.DamagedGood);
            }

            // A cancelled load is ignored and leaves LandingReasons unchanged, but the busy count
            // is still released.
            try
            {
                // Assigning through the property raises the LandingReasons notification so that
                // bound lists refresh. An exception other than cancellation leaves the method once
                // the finally block has run, which skips SetDefaultLandingReason, and
                // OnInitialised discards this task so the exception does not reach the
                // constructor's caller.
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            //Set the selected reason by default
            SetDefaultLandingReason();
        }

        /// <summary>
        /// Picks the selected reason without going through the property setter. When no reason is
        /// stored yet and exactly one reason is offered, that reason is chosen. When a reason id is
        /// stored, the matching entry is chosen, or null if there is no match. Because the backing
        /// field is written directly, the change notification is raised by hand afterwards.
        /// </summary>
        private void SetDefaultLandingReason()
        {
            // Example: if LandingReasons holds a single entry and MlaIdReason is blank, that entry
            // is taken. With two entries and a blank id, this branch is skipped and the field
            // keeps its current value, which is null on a fresh row.
            if (LandingReasons != null && LandingReasons.Count == 1 && string.IsNullOrWhiteSpace(MlaIdReason))
            {
                _selectedLandingReason = LandingReasons.FirstOrDefault();
            }

            // Example: if MlaIdReason is set but the list only holds entries with other attribute
            // ids, FirstOrDefault returns null and any earlier selection is dropped. The two
            // branches never both run, because one needs a blank id and the other a non-blank one.
            if (!string.IsNullOrWhiteSpace(MlaIdReason) && LandingReasons != null && LandingReasons.Any())
            {
                _selectedLandingReason = LandingReasons.FirstOrDefault(x => x.AttributeId == MlaIdReason);
            }

            // The notification is raised even when nothing was changed, so the binding and the
            // reason validation refresh once the list has loaded.
            RaisePropertyChanged(() => SelectedLandingReason);
        }

        /// <summary>
        /// VesId is view-model state, not an entity field, so it has to be set on this row before
        /// the command runs. If it is not set, the navigation receives a null vessel id.
        /// </summary>
        private void ViewOrder()
        {
            // The callout is closed before navigation so it does not stay open over the order
            // view.
            IsCalloutOpen = false;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesId, OrderNumber, CoyId, ID, ComponentId, PgrId);
        }

        /// <summary>
        /// The spare opens when the item names its inventory item.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // An id that is only whitespace counts as missing, the same as null.
            return !string.IsNullOrWhiteSpace(VivId);
        }

        private void ViewSpareDetail()
        {
            // The menu item carries the vessel id as its identifier with the vessel type.
            // NavigateComponentDetail builds the same shape.
            var userMenuItem = new UserMenuItem
            {
                Identifier = VesId,
                UserMenuItemType = UserMenuItemType.Vessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VivId, ComponentId, null, true);
        }

        /// <summary>
        /// The returned task is discarded so the command returns at once. Exceptions other than
        /// cancellation thrown by the fetch stay inside that discarded task.
        /// </summary>
        private void GetRequestedQtyDetail()
        {
            _ = GetRequestedQtyDetailAsync();
        }

        /// <summary>
        /// Fetches the requested quantity breakdown for this item's reason and basket source. An
        /// empty, null or cancelled result still replaces the collection with an empty one, so
        /// details from an earlier call are never left on screen.
        /// </summary>
        private async Task GetRequestedQtyDetailAsync()
        {
            // Busy counting and token handling work the same way as in GetReasonsForLanding.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // This starts as null so that a cancelled call falls through to the empty-collection
            // branch below.
            List<LandingBasketRequestedQtyDetail> requestedQtyDetail = null;

            // The breakdown is keyed by vessel, reason id and basket source. The request uses the
            // stored MlaIdReason, not SelectedLandingReason, and the SelectedLandingReason setter
            // shown here writes only its own backing field.
            var request = new LandingBasketRequest
            {
                VesselId = VesId,
                MlaIdReason = MlaIdReason,
                LandingBasketSourceId = LandingBasketSourceId,
                MlaIdSource = MlaIdLandingBasketSource
            };

            try
            {
                // A cancelled call leaves requestedQtyDetail null. Any other exception leaves the
                // method after the finally block, so the collection is not replaced at all in that
                // case.
                requestedQtyDetail = await VMService.DataService.VesselPMSService.GetLandingBasketRequestDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (requestedQtyDetail != null && requestedQtyDetail.Any())
            {
                // Example: a list of three details gives three row view models, each sharing this
                // row's NavigationContext.
                RequestedQuantityDetail = new SpecialisedObservableCollection<LandingBasketRequestedQtyDetailViewModel>(NavigationContext, requestedQtyDetail.Select(x => new LandingBasketRequestedQtyDetailViewModel(x, NavigationContext)));
            }
            else
            {
                // Null and zero-length results both end here, giving a new empty collection bound
                // to the same context.
                RequestedQuantityDetail = new SpecialisedObservableCollection<LandingBasketRequestedQtyDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The listener runs synchronously, so it finishes before OnIsSelectedChanged returns.
        /// </summary>
        private void RaiseOnSelectionChange()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion

        #region Create Validations
        /// <summary>
        /// Each rule is registered with the base for one property and returns an empty string when
        /// valid or a message otherwise. The lambdas read the flags and values when they are
        /// evaluated, so later changes to IsInventory or IsComponent take effect on the next check.
        /// </summary>
        private void CreateValidations()
        {
            // This rule applies only while the row is selected. The branches are checked in order
            // and the first failure wins. For example, for an incorrect inventory item with a
            // quantity of 5, available stock of 3 and an incorrect quantity of 4, the combined
            // message is shown. With a stock of 6 and the same quantity, only the received
            // incorrect quantity message is shown. Comparisons against a null stock or a null
            // quantity are false in C#, so a missing limit never fails the check.
            AddPropertyValidation(() => LandingQuantity, () =>
            {
                // An unselected row always passes this rule, so the quantity cleared on deselect
                // does not raise an error.
                if (IsSelected)
                {
                    if (!LandingQuantity.HasValue)
                    {
                        return "Landing qty. cannot be blank.";
                    }
                    else if (LandingQuantity == 0)
                    {
                        // Zero is the only non-blank value rejected before the flag-specific
                        // checks below.
                        return "Landing qty. should be greater than zero.";
                    }
                    else if (IsInventory && IsDamagedGood && (LandingQuantity > DamagedOrIncorrectQty))
                    {
                        // Damaged goods are checked first. When both flags are set and the
                        // quantity exceeds the damaged quantity, this message wins. Example:
                        // quantity 5, damaged quantity 4 and stock 2 give this message. With a
                        // damaged quantity of 6 instead, the check falls through to the available
                        // stock message below.
                        return "Landing qty. should be less than or equal to damaged quantity.";
                    }
                    else if (IsInventory && IsIncorrectItem && (LandingQuantity > AvailableStock) && (LandingQuantity > DamagedOrIncorrectQty))
                    {
                        return "Landing qty. should be less than or equal to available stock and received incorrect quantity.";
                    }
                    else if (IsInventory && IsIncorrectItem && (LandingQuantity > AvailableStock))
                    {
                        return "Landing qty. should be less than or equal to available stock.";
                    }
                    else if (IsInventory && IsIncorrectItem && (LandingQuantity > DamagedOrIncorrectQty))
                    {
                        return "Landing qty. should be less than or equal to received incorrect quantity.";
                    }
                    else if (IsInventory && !IsIncorrectItem && (MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.UseLocation) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.ReserveLocation)) && (LandingQuantity > AvailableStock))
                    {
                        // For inventory that is not an incorrect item, stock is checked only when
                        // the item source is the use or reserve location. Store and pre-loaded
                        // sources have no stock limit here. Example: a use-location source with
                        // quantity 4 and stock 3 fails, while a store source with the same numbers
                        // passes.
                        return "Landing qty. should be less than or equal to available stock.";
                    }
                    else if (!IsInventory && IsComponent && LandingQuantity > 1)
                    {
                        // Only non-inventory components are limited here. A component whose item
                        // source is store or pre-loaded counts as inventory and skips this rule.
                        // Example: a quantity of 2 on a non-inventory component fails, and 1
                        // passes.
                        return "Landing qty. for component should be 1.";
                    }
                }

                // Reached for unselected rows and for selected rows that pass every branch above.
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedLandingReason, () =>
            {
                // A reason is required for selected rows and for new items, even when a new item
                // is not selected.
                if ((IsSelected || IsNewItem) && SelectedLandingReason == null)
                {
                    return "Reason for landing cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });

            AddPropertyValidation(() => PackageNumber, () =>
            {
                if ((IsSelected || IsNewItem) && !PackageNumber.HasValue)
                {
                    // This rule uses the same condition as the reason rule, so a new item needs a
                    // package number even while unselected. Deselecting clears PackageNumber, so a
                    // deselected new item then fails this rule.
                    return "Package no. cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });

            AddPropertyValidation(() => Location, () =>
            {
                // A location is required only for selected rows that come from an issue or a work
                // order, or whose item source is store. This is the same source test as the first
                // part of IsInventory, without the pre-loaded case.
                if (IsSelected && (MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.Issue) || MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.WorkOrder) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Store)) && string.IsNullOrWhiteSpace(Location))
                {
                    // A location that is only whitespace counts as blank. The pre-loaded item
                    // source does not trigger this rule, even though it makes the item inventory.
                    return "Location cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });
        }
        #endregion
        #region Transform Properties

        /// <summary>
        /// When a row is selected, an inventory item without a serial number gets a default
        /// quantity equal to its damaged or incorrect quantity, but only for pre-loaded or store
        /// sources. The quantity field is locked only for pre-loaded items. When a row is
        /// deselected, the quantity and package number are cleared and the fields are locked again,
        /// so values from a dropped row are not kept.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                if (IsInventory && string.IsNullOrWhiteSpace(SerialNumber))
                {
                    // Example: a pre-loaded item gets a locked quantity field, while a store item,
                    // or an issue or work order row with some other item source, becomes editable.
                    // Rows with a serial number keep whatever lock they had before.
                    IsLandedQtyReadOnly = MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.PreLoaded);
                    if (MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.PreLoaded) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Store))
                    {
                        // This goes through the LandingQuantity setter, so the entity is updated
                        // and the row marked dirty when the value differs. Example: a damaged
                        // quantity of 3 on a store item sets LandingQuantity to 3. A null damaged
                        // quantity sets null, which then fails the blank quantity rule.
                        LandingQuantity = DamagedOrIncorrectQty;
                    }
                }

                // Only new items get their own fields unlocked. Other rows keep IsNewItemReadOnly
                // true from OnInitialised or from an earlier deselect.
                if (IsNewItem)
                {
                    IsNewItemReadOnly = false;
                }
            }
            else
            {
                // These resets go through the setters, so bindings are notified. Clearing
                // LandingQuantity writes null to the entity, which marks the row dirty when it
                // held a value.
                IsLandedQtyReadOnly = true;
                IsNewItemReadOnly = true;
                LandingQuantity = null;
                PackageNumber = null;
            }

            // Dirty tracking runs before the listeners are told about the change, so a handler
            // that reads the dirty state sees the new value.
            AddConditionalIsDirty();
            RaiseOnSelectionChange();
        }

        /// <summary>
        /// The component opens when the item names its landing component.
        /// </summary>
        private bool CanNavigateComponentDetail()
        {
            // Same test as the guard inside NavigateComponentDetail.
            return !string.IsNullOrWhiteSpace(LandingComponentId);
        }

        private void NavigateComponentDetail()
        {
            // Navigation is skipped when there is no landing component id, because there is no
            // component to open.
            if (!string.IsNullOrWhiteSpace(LandingComponentId))
            {
                var userMenuItem = new UserMenuItem
                {
                    Identifier = VesId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                // The row's wrapper ID and its landing component id are passed together, under a
                // menu item tied to this row's vessel.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, LandingComponentId, null, userMenuItem, null, true);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the reason list and the commands, and detaches the selection listener. This lets
        /// the row be released without its subscriber keeping it alive.
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared before it is dropped, so any other holder of the same list
            // instance also sees it emptied.
            if (_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }

            if (_selectedLandingReason != null)
            {
                _selectedLandingReason = null;
            }

            // With the command fields nulled, a binding that reads the command properties after
            // Cleanup gets new commands rather than null.
            _viewOrderCommand = null;
            _viewSpareDetailCommand = null;
            _getRequestedQtyDetailCommand = null;
            _navigateComponentDetailCommand = null;

            // Detaching the listener stops the row from calling back into whatever subscribed to
            // it.
            SelectionChanged = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
        #region Additional Properties

        #region External Entity Property Transforms

        /// <summary>
        /// Every entity-backed property below uses the same pattern. Nothing happens while Entity
        /// is null. The value is written and the row marked dirty only when it actually changes,
        /// but a change notification is raised on every set.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Passed to the order screen by ViewOrder.
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity?.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Compared with LandingItemSource keys in OnInitialised, in the quantity and location
        /// rules and in OnIsSelectedChanged. Changing it after construction does not recompute
        /// IsInventory.
        /// </summary>
        public string MlaIdLandingItemSource
        {
            get
            {
                return Entity?.MlaIdLandingItemSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdLandingItemSource, value))
                    {
                        Entity.MlaIdLandingItemSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingItemSource);
                }
            }
        }

        /// <summary>
        /// Gates ViewSpareDetailCommand through CanViewSpareDetail and names the spare that the
        /// spare screen opens.
        /// </summary>
        public string VivId
        {
            get
            {
                return Entity?.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string ItemName
        {
            get
            {
                return Entity?.ItemName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItemName, value))
                    {
                        Entity.ItemName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get
            {
                return Entity?.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity?.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return Entity?.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string MeasurementUnit
        {
            get
            {
                return Entity?.MeasurementUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        public string PartType
        {
            get
            {
                return Entity?.PartType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartType, value))
                    {
                        Entity.PartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartType);
                }
            }
        }

        /// <summary>
        /// As with the other non-nullable flags here, a missing entity reads as false.
        /// </summary>
        public bool IsDangerousGood
        {
            get
            {
                return Entity?.IsDangerousGood ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGood, value))
                    {
                        Entity.IsDangerousGood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGood);
                }
            }
        }

        /// <summary>
        /// This flag is kept nullable, so a missing entity or a missing value reads as null rather
        /// than false.
        /// </summary>
        public bool? IsReceiveApplicable
        {
            get
            {
                return Entity?.IsReceiveApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReceiveApplicable, value))
                    {
                        Entity.IsReceiveApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReceiveApplicable);
                }
            }
        }

        /// <summary>
        /// Passed to the order screen by ViewOrder.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Passed to the order screen by ViewOrder, together with the vessel and company ids.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string OrderId
        {
            get
            {
                return Entity?.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public string OrderLineId
        {
            get
            {
                return Entity?.OrderLineId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        /// <summary>
        /// Read once when the reasons load, to narrow the list, and again on every evaluation of
        /// the landing quantity rule.
        /// </summary>
        public bool IsIncorrectItem
        {
            get
            {
                return Entity?.IsIncorrectItem ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsIncorrectItem, value))
                    {
                        Entity.IsIncorrectItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncorrectItem);
                }
            }
        }

        /// <summary>
        /// Read once when the reasons load, and again by the damaged quantity limit in the landing
        /// quantity rule.
        /// </summary>
        public bool IsDamagedGood
        {
            get
            {
                return Entity?.IsDamagedGood ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDamagedGood, value))
                    {
                        Entity.IsDamagedGood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDamagedGood);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return Entity?.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get
            {
                return Entity?.ReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        /// <summary>
        /// Used both as the upper limit in the damaged and incorrect quantity checks and as the
        /// default landing quantity when a store or pre-loaded inventory row without a serial
        /// number is selected.
        /// </summary>
        public int? DamagedOrIncorrectQty
        {
            get
            {
                return Entity?.DamagedOrIncorrectQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DamagedOrIncorrectQty, value))
                    {
                        Entity.DamagedOrIncorrectQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamagedOrIncorrectQty);
                }
            }
        }

        public string SsnId
        {
            get
            {
                return Entity?.SsnId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        /// <summary>
        /// A non-blank serial number stops OnIsSelectedChanged from defaulting the quantity or
        /// changing IsLandedQtyReadOnly.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return Entity?.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string PilId
        {
            get
            {
                return Entity?.PilId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        public string LocationId
        {
            get
            {
                return Entity?.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        /// <summary>
        /// The location rule checks only this text. LocationId is not part of that check.
        /// </summary>
        public string Location
        {
            get
            {
                return Entity?.Location;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string ConditionId
        {
            get
            {
                return Entity?.ConditionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        public string Condition
        {
            get
            {
                return Entity?.Condition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        /// <summary>
        /// The upper limit in the stock checks of the landing quantity rule.
        /// </summary>
        public int? AvailableStock
        {
            get
            {
                return Entity?.AvailableStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }

        /// <summary>
        /// Written by OnIsSelectedChanged, with a default on select and null on deselect, as well
        /// as by the user. Each write that changes the value marks the row dirty.
        /// </summary>
        public int? LandingQuantity
        {
            get
            {
                return Entity?.LandingQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }

        /// <summary>
        /// Matched against each reason's AttributeId in SetDefaultLandingReason and sent in the
        /// requested quantity request.
        /// </summary>
        public string MlaIdReason
        {
            get
            {
                return Entity?.MlaIdReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }

        public string LandingReason
        {
            get
            {
                return Entity?.LandingReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingReason, value))
                    {
                        Entity.LandingReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingReason);
                }
            }
        }

        /// <summary>
        /// Compared with LandingBasketSource keys to derive IsNewItem, IsInventory and IsComponent
        /// once in OnInitialised. The location rule reads it again on every evaluation.
        /// </summary>
        public string MlaIdLandingBasketSource
        {
            get
            {
                return Entity?.MlaIdLandingBasketSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdLandingBasketSource, value))
                    {
                        Entity.MlaIdLandingBasketSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingBasketSource);
                }
            }
        }

        public string ItemType
        {
            get
            {
                return Entity?.ItemType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItemType, value))
                    {
                        Entity.ItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemType);
                }
            }
        }

        /// <summary>
        /// Sent with the basket source in the requested quantity request.
        /// </summary>
        public string LandingBasketSourceId
        {
            get
            {
                return Entity?.LandingBasketSourceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingBasketSourceId, value))
                    {
                        Entity.LandingBasketSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingBasketSourceId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string LandingFormId
        {
            get
            {
                return Entity?.LandingFormId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormId, value))
                    {
                        Entity.LandingFormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormId);
                }
            }
        }

        public string LandingFormItemId
        {
            get
            {
                return Entity?.LandingFormItemId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormItemId, value))
                    {
                        Entity.LandingFormItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormItemId);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised to set IsItemAddedInlandingForm and disable selection.
        /// Filling it in later leaves both unchanged.
        /// </summary>
        public string LandingFormReferenceNumber
        {
            get
            {
                return Entity?.LandingFormReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormReferenceNumber, value))
                    {
                        Entity.LandingFormReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormReferenceNumber);
                }
            }
        }

        public string ComponentPosition
        {
            get
            {
                return Entity?.ComponentPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public string ComponentMaker
        {
            get
            {
                return Entity?.ComponentMaker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }

        public string ComponentModel
        {
            get
            {
                return Entity?.ComponentModel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }

        public DateTime? ComponentWarrantyDate
        {
            get
            {
                return Entity?.ComponentWarrantyDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentWarrantyDate, value))
                    {
                        Entity.ComponentWarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentWarrantyDate);
                }
            }
        }

        public string ComponentClassCode
        {
            get
            {
                return Entity?.ComponentClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        public bool IsComponentActive
        {
            get
            {
                return Entity?.IsComponentActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsComponentActive, value))
                    {
                        Entity.IsComponentActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }

        /// <summary>
        /// Gates NavigateComponentDetailCommand and names the component that command opens.
        /// </summary>
        public string LandingComponentId
        {
            get
            {
                return Entity?.LandingComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingComponentId, value))
                    {
                        Entity.LandingComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingComponentId);
                }
            }
        }

        public string SupplierId
        {
            get
            {
                return Entity?.SupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        #endregion
        #endregion

        #region Additional Properties Not Mapped To The Entity

        /// <summary>
        /// Selection is enabled by default. OnInitialised turns it off for items already added to a
        /// landing form.
        /// </summary>
        private bool _isSelectionEnabled = true;

        #endregion End Additional Properties Not Mapped To The Entity


        #region Constructor supporting Tracking

        /// <summary>
        /// This overload always starts dirty marking and never marks the item as new, unlike the
        /// other existing-entity constructor, which takes the dirty flag as a parameter.
        /// </summary>
        public LandingBasketItemResponseViewModel(LandingBasketItemResponse entity, INavigationContext context, string landingFormTypeId) : base(entity, context, isNew: false, isStartMarkingDirty: true, validateOnPropertyChanged: true)
        {
			// The form type id is set through its backing field before the reasons are loaded,
			// because the reason request sends it as MlaParam2.
			_landingFormTypeId = landingFormTypeId;
            // The notification is raised by hand because the backing field was written directly.
            RaisePropertyChanged(() => LandingFormTypeId);
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Runs at the end of each constructor, after the base has set Entity, because every flag
        /// it derives reads entity fields.
        /// </summary>
        private void OnInitialised()
        {
            // Both fields start read-only. OnIsSelectedChanged opens them again when the row is
            // selected.
            IsLandedQtyReadOnly = true;
            IsNewItemReadOnly = true;
            // Only items received into the basket count as new items. For these items the reason
            // and package number are required even while the row is not selected.
            IsNewItem = MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.ReceiveItem);
            // An item counts as inventory when it came from an issue or a work order, or when its
            // item source is store or pre-loaded. This flag drives the stock checks in the landing
            // quantity validation and the defaulting of the quantity when the item is selected. It
            // is worked out once here from the entity, so later changes to either source field do
            // not update it.
            _isInventory = (MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.Issue) || MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.WorkOrder) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Store)) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.PreLoaded);
            // The flags are written to their fields with a manual notification, which has the same
            // effect as going through the setters.
            RaisePropertyChanged(() => IsInventory);
            // Component items are those whose basket source is an equipment update. The landing
            // quantity rule then limits a non-inventory component to a quantity of 1.
            _isComponent = MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.UpdateEquipment);
            // The notification is raised by hand for the same reason as for IsInventory.
            RaisePropertyChanged(() => IsComponent);
            // When an item already carries a landing form reference number, it has been added to a
            // form. It is then locked out of selection in the basket.
            _isItemAddedInlandingForm = !string.IsNullOrWhiteSpace(LandingFormReferenceNumber);
            RaisePropertyChanged(() => IsItemAddedInlandingForm);
            // This goes through the setter, so the selection binding is notified. Rows already on
            // a form start with selection disabled, and all others keep the default of true.
            IsSelectionEnabled = !_isItemAddedInlandingForm;
            // Validations must be registered after IsInventory, IsComponent and IsNewItem are set,
            // because every rule reads those flags when it is evaluated.
            CreateValidations();
            // Loading the reasons is started without being awaited, so the constructor returns
            // before the list arrives. SelectedLandingReason stays null until
            // SetDefaultLandingReason runs at the end of that load. The validations are created
            // just before, so the reason check will see this null value until then.
            var _ = GetReasonsForLanding();
        }

        /// <summary>
        /// The setter replaces the list and notifies, but does not re-pick the selected reason.
        /// Only GetReasonsForLanding calls SetDefaultLandingReason after a load.
        /// </summary>
        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get { return _landingReasons; }
            set
            {
                _landingReasons = value;
                RaisePropertyChanged(() => LandingReasons);
            }
        }

        /// <summary>
        /// Writes only the backing field and leaves the entity's MlaIdReason and LandingReason as
        /// they are.
        /// </summary>
        public MaintenanceAttributeLookup SelectedLandingReason
        {
            get { return _selectedLandingReason; }
            set
            {
                _selectedLandingReason = value;
                RaisePropertyChanged(() => SelectedLandingReason);
            }
        }

        /// <summary>
        /// Not stored on the entity and not dirty-tracked. It feeds the vessel id used by the
        /// navigation commands and by the requested quantity request.
        /// </summary>
        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// ViewOrder closes it before navigating.
        /// </summary>
        public bool IsCalloutOpen
        {
            get { return _isCalloutOpen; }
            set
            {
                _isCalloutOpen = value;
                RaisePropertyChanged(() => IsCalloutOpen);
            }
        }

        public int? PackageNumber
        {
            get { return _packageNumber; }
            set
            {
                _packageNumber = value;
                RaisePropertyChanged(() => PackageNumber);
            }
        }

        /// <summary>
        /// Every fetch replaces the whole collection, so bindings pick up the new instance through
        /// this notification.
        /// </summary>
        public SpecialisedObservableCollection<LandingBasketRequestedQtyDetailViewModel> RequestedQuantityDetail
        {
            get { return _requestedQuantityDetail; }
            set
            {
                _requestedQuantityDetail = value;
                RaisePropertyChanged(() => RequestedQuantityDetail);
            }
        }

        /// <summary>
        /// Starts true. Selecting an inventory row without a serial number sets it false unless the
        /// row is pre-loaded, and deselecting sets it true again.
        /// </summary>
        public bool IsLandedQtyReadOnly
        {
            get { return _isLandedQtyReadOnly; }
            set
            {
                _isLandedQtyReadOnly = value;
                RaisePropertyChanged(() => IsLandedQtyReadOnly);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from the basket source. It extends the reason and package
        /// rules to unselected rows.
        /// </summary>
        public bool IsNewItem
        {
            get { return _isNewItem; }
            set
            {
                _isNewItem = value;
                RaisePropertyChanged(() => IsNewItem);
            }
        }

        /// <summary>
        /// Starts true, is cleared when a new item is selected and is set again on deselect.
        /// </summary>
        public bool IsNewItemReadOnly
        {
            get { return _isNewItemReadOnly; }
            set
            {
                _isNewItemReadOnly = value;
                RaisePropertyChanged(() => IsNewItemReadOnly);
            }
        }

        /// <summary>
        /// Setting this does not change IsSelectionEnabled. Only OnInitialised links the two.
        /// </summary>
        public bool IsItemAddedInlandingForm
        {
            get { return _isItemAddedInlandingForm; }
            set
            {
                _isItemAddedInlandingForm = value;
                RaisePropertyChanged(() => IsItemAddedInlandingForm);
            }
        }

        /// <summary>
        /// The public setter lets callers override the value derived in OnInitialised. The rules
        /// read this property whenever they are evaluated.
        /// </summary>
        public bool IsInventory
        {
            get { return _isInventory; }
            set
            {
                _isInventory = value;
                RaisePropertyChanged(() => IsInventory);
            }
        }

        /// <summary>
        /// Can be overridden like IsInventory. The component quantity rule reads the current value.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        public string LandingFormTypeId
        {
            get { return _landingFormTypeId; }
            set
            {
                _landingFormTypeId = value;
                RaisePropertyChanged(() => LandingFormTypeId);
            }
        }

        /// <summary>
        /// Only OnInitialised changes this from its default of true within this class.
        /// </summary>
        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            set
            {
                _isSelectionEnabled = value;
                RaisePropertyChanged(() => IsSelectionEnabled);
            }
        }
    }
}
