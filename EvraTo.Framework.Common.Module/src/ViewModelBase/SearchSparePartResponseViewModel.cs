/*
 * Wraps one spare-part search result so that a list row can show it, edit it and validate it. Most
 * properties pass straight through to the wrapped entity and mark the row dirty when their value
 * changes. A few properties hold state that exists only in the view model, such as selection,
 * enablement and purchase-basket mode. Every constructor ends in OnInitialised, which works out
 * the spare type and the three remaining-on-board warning flags and then registers the validation
 * rules. Later changes to the critical flags add or remove the minimum-stock rules, and Cleanup
 * drops the owner's callback and the cached commands.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region ViewModel
    public partial class SearchSparePartResponseViewModel : BaseEntityWrapper<SearchSparePartResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SearchSparePartResponseViewModel(SearchSparePartResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SearchSparePartResponseViewModel(SearchSparePartResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has stored the entity, so the type
            // label and warning flags are computed from the entity's values as they are at this
            // moment.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SearchSparePartResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SearchSparePartResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchSparePartResponse(), context, true, isStartMarkingDirty, true)
        {
            // The only difference from the existing-entity constructor is the third base argument:
            // true here with a freshly created SearchSparePartResponse, and false for an entity
            // passed in.
            OnInitialised();
        }

        #region Delegate
        /// <summary>
        /// These are plain delegate fields rather than events, so a subscriber replaces any earlier
        /// one. Cleanup clears SelectionChanged.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// RequestedQuantityChanged is fired through RaiseRequestedQuantityChanged. Unlike
        /// SelectionChanged, Cleanup leaves this one in place.
        /// </summary>
        public Action RequestedQuantityChanged;
        #endregion

        #region Fields
        /// <summary>
        /// This is assigned by the constructor that takes isSparesListingView and is not
        /// recalculated when MappedComponentsCount changes later.
        /// </summary>
        private bool _hasMultipleMappedComponents;
        private string _spareType;
        /// <summary>
        /// SetSelection and OnIsSelectedChanged write this field directly and then raise the
        /// IsSelected notification themselves.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// The validation lambdas read this field each time they are evaluated, so switching basket
        /// mode changes their results without registering them again.
        /// </summary>
        private bool _isAddToPurchaseBasket;
        private bool _isMarkedForReorder;
        /// <summary>
        /// When this is true, OnIsSelectedChanged undoes a selection on a row that is not enabled.
        /// </summary>
        private bool _isDisableSelect;
        /// <summary>
        /// The three ROB flags are filled once by OnInitialised and otherwise change only through
        /// their own property setters.
        /// </summary>
        private bool _isRobBelowTotalAllocatedQuantity;
        private bool _isRobBelowTechMin;
        private bool _isRobBelowOperationalMin;
        /// <summary>
        /// The three command fields are created on first access and reset to null by Cleanup.
        /// </summary>
        private RelayCommand _viewDetailCommand;
        private RelayCommand<SearchSparePartResponseViewModel> _getPendingOrderDetailCommand;
        private RelayCommand _viewAllocatedSpareDetailCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property follows the same pattern. With no entity, the setter does
        /// nothing and raises no notification. A real change writes the entity and marks the row
        /// dirty. PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public bool? IsConsumable
        {
            get { return Entity?.IsConsumable; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsConsumable, value))
                    {
                        Entity.IsConsumable = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity holds the new value, so SpareType is
                        // recalculated from it.
                        OnIsConsumableChanged();
                    }

                    RaisePropertyChanged(() => IsConsumable);
                }
            }
        }
        public bool? IsTechnicalCritical
        {
            get { return Entity?.IsTechnicalCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                        // The handler reads IsTechnicalCritical, which already returns the new
                        // value at this point, to decide whether to add or remove the
                        // technical-minimum rule.
                        OnIsTechnicalCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }
        public bool? IsOperationalCritical
        {
            get { return Entity?.IsOperationalCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                        // As with the technical flag, the handler runs after the store so it sees
                        // the new operational-critical value.
                        OnIsOperationalCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }
        public bool? IsDangerousGoods
        {
            get { return Entity?.IsDangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        public bool? IsCertificateRequired
        {
            get { return Entity?.IsCertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        /// <summary>
        /// MinimumStock has no rule or hook attached. It only marks the row dirty.
        /// </summary>
        public int? MinimumStock
        {
            get { return Entity?.MinimumStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }
        /// <summary>
        /// Rules for this value are registered in CreateValidations and can be re-added or removed
        /// by OnIsTechnicalCriticalChanged.
        /// </summary>
        public int? TechnicalMinimumStock
        {
            get { return Entity?.TechnicalMinimumStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalMinimumStock);
                }
            }
        }
        public int? OperationalMinimumStock
        {
            get { return Entity?.OperationalMinimumStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OperationalMinimumStock);
                }
            }
        }
        public int? RecommendedROB
        {
            get { return Entity?.RecommendedROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecommendedROB, value))
                    {
                        Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecommendedROB);
                }
            }
        }
        /// <summary>
        /// Changing RemainingOnBoard does not recompute the three ROB warning flags, which keep the
        /// values OnInitialised gave them.
        /// </summary>
        public int? RemainingOnBoard
        {
            get { return Entity?.RemainingOnBoard; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
        /// <summary>
        /// TotalAllocatedQuantity feeds IsRobBelowTotalAllocatedQuantity only at initialisation,
        /// and a change here leaves that flag as it is.
        /// </summary>
        public int? TotalAllocatedQuantity
        {
            get { return Entity?.TotalAllocatedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAllocatedQuantity, value))
                    {
                        Entity.TotalAllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAllocatedQuantity);
                }
            }
        }
        /// <summary>
        /// IsCritical takes part in every minimum-stock rule condition, but changing it adds or
        /// removes no rule. It only changes what the existing rules return on their next
        /// evaluation.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// The comparison boxes both nullable decimals, so null to null counts as no change, and
        /// 1.0 to 1.00 also counts as equal.
        /// </summary>
        public decimal? EstimatedPrice
        {
            get { return Entity?.EstimatedPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedPrice, value))
                    {
                        Entity.EstimatedPrice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedPrice);
                }
            }
        }
        public int? NumberFitted
        {
            get { return Entity?.NumberFitted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberFitted);
                }
            }
        }
        public int? MinimumReorderLevel
        {
            get { return Entity?.MinimumReorderLevel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinimumReorderLevel, value))
                    {
                        Entity.MinimumReorderLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinimumReorderLevel);
                }
            }
        }
        public int? NewStockValue
        {
            get { return Entity?.NewStockValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewStockValue, value))
                    {
                        Entity.NewStockValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewStockValue);
                }
            }
        }
        public int? ReconditionedStockValue
        {
            get { return Entity?.ReconditionedStockValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReconditionedStockValue, value))
                    {
                        Entity.ReconditionedStockValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReconditionedStockValue);
                }
            }
        }
        public int? UsedStockValue
        {
            get { return Entity?.UsedStockValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UsedStockValue, value))
                    {
                        Entity.UsedStockValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UsedStockValue);
                }
            }
        }
        /// <summary>
        /// Only a real change runs OnRequestedQuantityChanged. Assigning the same value again
        /// raises only the property notification.
        /// </summary>
        public int? RequestedQuantity
        {
            get { return Entity?.RequestedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                        // This partial-method call compiles to nothing unless the class supplies a
                        // body for OnRequestedQuantityChanged.
                        OnRequestedQuantityChanged();
                    }

                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// ROB comparisons involving a null lift to false in C#, so the HasValue checks only
        /// restate that. For example, ROB 2 with TechnicalMinimumStock 5 sets the flag, and ROB null leaves
        /// every flag false.
        /// </summary>
        private void OnInitialised()
        {
            // A null or false IsConsumable gives "Spare", and only true gives "Consumable".
            // OnIsConsumableChanged repeats the same rule.
            SpareType = !IsConsumable.HasValue || !IsConsumable.Value ? "Spare" : "Consumable";
            // The fields are written directly and each notification is raised by hand, because the
            // flags are computed once here and no setter runs.
            _isRobBelowTotalAllocatedQuantity = RemainingOnBoard < TotalAllocatedQuantity && RemainingOnBoard.HasValue;
            // For example, ROB 3 with 5 allocated sets the flag. ROB 5 with a null allocation
            // leaves it false.
            RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);
            // This flag compares against TechnicalMinimumStock, the technical minimum it is
            // named after.
            _isRobBelowTechMin = (RemainingOnBoard < TechnicalMinimumStock && RemainingOnBoard.HasValue) && TechnicalMinimumStock.HasValue;
            RaisePropertyChanged(() => IsRobBelowTechMin);
            // The comparison is strict, so ROB 4 with an operational minimum of 4 leaves the flag
            // false, and ROB 3 sets it.
            _isRobBelowOperationalMin = (RemainingOnBoard < OperationalMinimumStock && RemainingOnBoard.HasValue) && OperationalMinimumStock.HasValue;
            RaisePropertyChanged(() => IsRobBelowOperationalMin);

            // Validations are registered after the flags are set, and only once per
            // initialisation.
            CreateValidations();
        }
        private void OnIsConsumableChanged()
        {
            SpareType = !IsConsumable.HasValue || !IsConsumable.Value ? "Spare" : "Consumable";
        }
        /// <summary>
        /// Clearing the technical-critical flag also nulls the technical minimum and drops its
        /// rule. Setting the flag re-adds the rule only when no rule is present, so repeated
        /// toggles never register two rules.
        /// </summary>
        private void OnIsTechnicalCriticalChanged()
        {
            // The key is taken from VesselInventoryViewModel's member name, so it matches here
            // only as long as both classes use the same property name.
            var propertyName = PropertyName<VesselInventoryViewModel>(x => x.TechnicalMinimumStock);
            // The test amounts to "not true", so both null and false clear the minimum and drop
            // its rule.
            if (!IsTechnicalCritical.HasValue || (IsTechnicalCritical.HasValue && !IsTechnicalCritical.Value))
            {
                // This goes through the property setter, so the cleared minimum also marks the row
                // dirty and notifies the view.
                TechnicalMinimumStock = null;
                if (ValidationRules.ContainsKey(propertyName))
                {
                    // The rule is keyed by the property-name string. Removing it drops whichever
                    // technical-minimum rule was registered, including the basket-aware one from
                    // CreateValidations.
                    ValidationRules.Remove(propertyName);
                }
            }
            else if (!ValidationRules.ContainsKey(propertyName))
            {
                // Unlike the rule in CreateValidations, this one has no purchase-basket exemption.
                // For example, critical plus technical-critical with a minimum of 0 gives "should
                // be greater than zero".
                AddPropertyValidation(() => TechnicalMinimumStock, () => IsCritical.HasValue && IsCritical.Value && IsTechnicalCritical.HasValue && IsTechnicalCritical.Value && TechnicalMinimumStock == null ? "Technical minimum cannot be blank."
                    : IsCritical.HasValue && IsCritical.Value && IsTechnicalCritical.HasValue && IsTechnicalCritical.Value && TechnicalMinimumStock <= 0 ? "Technical minimum should be greater than zero."
                    : string.Empty);
            }
        }
        /// <summary>
        /// This mirrors OnIsTechnicalCriticalChanged for the operational minimum: clearing the flag
        /// nulls the value and removes the rule.
        /// </summary>
        private void OnIsOperationalCriticalChanged()
        {
            // As with the technical minimum, the key comes from VesselInventoryViewModel's member
            // name and must match this class's property name.
            var propertyName = PropertyName<VesselInventoryViewModel>(x => x.OperationalMinimumStock);
            if (!IsOperationalCritical.HasValue || (IsOperationalCritical.HasValue && !IsOperationalCritical.Value))
            {
                // Going through the setter makes the cleared operational minimum mark the row
                // dirty and raise its notification.
                OperationalMinimumStock = null;
                if (ValidationRules.ContainsKey(propertyName))
                {
                    ValidationRules.Remove(propertyName);
                }
            }
            else if (!ValidationRules.ContainsKey(propertyName))
            {
                // Like its technical counterpart, this re-added rule ignores purchase-basket mode.
                // For example, critical and operational-critical with a minimum of 0 give "should
                // be greater than zero" even inside the basket.
                AddPropertyValidation(() => OperationalMinimumStock, () => IsCritical.HasValue && IsCritical.Value && IsOperationalCritical.HasValue && IsOperationalCritical.Value && OperationalMinimumStock == null ? "Operational minimum cannot be blank."
                    : IsCritical.HasValue && IsCritical.Value && IsOperationalCritical.HasValue && IsOperationalCritical.Value && OperationalMinimumStock <= 0 ? "Operational minimum should be greater than zero."
                    : string.Empty);
            }
        }
        #endregion

        #region CommandMethod
        public RelayCommand ViewDetailCommand
        {
            // The command is built once on first access and reused until Cleanup clears the field.
            // The next access after that creates a fresh one.
            get { return _viewDetailCommand ?? (_viewDetailCommand = new RelayCommand(ViewDetail)); }
        }
        public RelayCommand<SearchSparePartResponseViewModel> GetPendingOrderDetailCommand
        {
            // The command parameter is passed to GetPendingOrderDetail, where only a null argument
            // changes the outcome.
            get { return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand<SearchSparePartResponseViewModel>(GetPendingOrderDetail)); }
        }
        public RelayCommand ViewAllocatedSpareDetailCommand
        {
            // This command takes no parameter and navigates using this row's own ids.
            get { return _viewAllocatedSpareDetailCommand ?? (_viewAllocatedSpareDetailCommand = new RelayCommand(NavigateToAllocatedSpareDetail)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// In a spares listing, more than one mapped component counts as "multiple". Elsewhere any
        /// mapped component counts, so a count of 1 yields true here only outside the listing.
        /// </summary>
        public SearchSparePartResponseViewModel(SearchSparePartResponse entity, INavigationContext navigationContext, Action selectionChanged, bool isSparesListingView) : this(entity, navigationContext)
        {
            // This runs after the chained constructor has finished OnInitialised, so the flag is
            // set after the ROB flags and validations.
            HasMultipleMappedComponents = isSparesListingView ? MappedComponentsCount > 1 : MappedComponentsCount > 0;
            // Assigning the delegate replaces any earlier subscriber rather than adding to it.
            SelectionChanged = selectionChanged;
        }
        #endregion


        #region Validations
        /// <summary>
        /// The rules split by mode. Outside purchase-basket mode the part's master data is checked.
        /// In basket mode only the order quantity and remark are checked.
        /// </summary>
        private void CreateValidations()
        {
            // Outside basket mode, with the part critical and technical-critical, a null minimum
            // gives "cannot be blank", 0 gives "greater than zero", and 2 gives an empty string,
            // meaning valid.
            AddPropertyValidation(() => TechnicalMinimumStock, () => !_isAddToPurchaseBasket && IsCritical.HasValue && IsCritical.Value && IsTechnicalCritical.HasValue && IsTechnicalCritical.Value && TechnicalMinimumStock == null ? "Technical minimum cannot be blank."
                : !_isAddToPurchaseBasket && IsCritical.HasValue && IsCritical.Value && IsTechnicalCritical.HasValue && IsTechnicalCritical.Value && TechnicalMinimumStock <= 0 ? "Technical minimum should be greater than zero."
                : string.Empty);
            AddPropertyValidation(() => OperationalMinimumStock, () => !_isAddToPurchaseBasket && IsCritical.HasValue && IsCritical.Value && IsOperationalCritical.HasValue && IsOperationalCritical.Value && OperationalMinimumStock == null ? "Operational minimum cannot be blank."
                : !_isAddToPurchaseBasket && IsCritical.HasValue && IsCritical.Value && IsOperationalCritical.HasValue && IsOperationalCritical.Value && OperationalMinimumStock <= 0 ? "Operational minimum should be greater than zero."
                : string.Empty);
            // The name, drawing position and unit rules apply only outside basket mode, where a
            // null, empty or whitespace-only value gives the message.
            AddPropertyValidation(() => VesselInventoryName, () => !_isAddToPurchaseBasket && string.IsNullOrWhiteSpace(VesselInventoryName) ? $"Part name cannot be blank." : string.Empty);
            AddPropertyValidation(() => DrawingPosition, () => !_isAddToPurchaseBasket && string.IsNullOrWhiteSpace(DrawingPosition) ? $"Drawing position cannot be blank." : string.Empty);
            AddPropertyValidation(() => MeasurementUnit, () => !_isAddToPurchaseBasket && string.IsNullOrWhiteSpace(MeasurementUnit) ? "Measurement unit cannot be blank." : string.Empty);
            // In basket mode, quantity and remark must be given together. A remark without a
            // quantity is an error, and a quantity of 0 or less is rejected. An empty quantity
            // with no remark passes.
            AddPropertyValidation(() => RequestedQuantity, () => _isAddToPurchaseBasket && !string.IsNullOrWhiteSpace(Remark) && RequestedQuantity == null ? "Order quantity cannot be blank."
                : _isAddToPurchaseBasket && RequestedQuantity != null && RequestedQuantity < 1 ? "Order quantity should be greater than zero."
                : string.Empty);
            // This is the reverse pairing: a quantity entered without a remark is an error.
            AddPropertyValidation(() => Remark, () => _isAddToPurchaseBasket && RequestedQuantity != null && string.IsNullOrWhiteSpace(Remark) ? "Remarks cannot be blank" : string.Empty);
        }
        /// <summary>
        /// This only forwards to RequestedQuantityChanged when a delegate is assigned. With none,
        /// it does nothing.
        /// </summary>
        private void RaiseRequestedQuantityChanged()
        {
            if (RequestedQuantityChanged != null)
            {
                RequestedQuantityChanged();
            }
        }
        /// <summary>
        /// Value-type members are wrapped in a Convert node when boxed to object, so the member is
        /// read from the unary operand. Any other expression shape throws.
        /// </summary>
        public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            // For a string member such as x => x.Remark, no Convert node is added, so the body is
            // already a MemberExpression.
            var body = expression.Body as System.Linq.Expressions.MemberExpression;
            if (body == null)
            {
                // A body that is neither a member access nor a unary node makes this cast throw
                // InvalidCastException. A unary node around a non-member leaves body null, and the
                // next line then throws NullReferenceException.
                body = ((System.Linq.Expressions.UnaryExpression)expression.Body).Operand as System.Linq.Expressions.MemberExpression;
            }
            return body.Member.Name;
        }
        /// <summary>
        /// When selection is restricted and the row is disabled, a selection is undone and the
        /// change is re-announced. The listener is notified in every case.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            // Without IsDisableSelect, any selection is kept, whether or not the row is enabled.
            if (_isDisableSelect)
            {
                // For example, IsDisableSelect true, IsEnabled false and a fresh selection reset
                // _isSelected to false and raise IsSelected again so the checkbox clears.
                if (!_isEnabled && _isSelected)
                {
                    _isSelected = false;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
            // The owner's callback runs after any undo, so it sees the corrected selection state.
            RaiseSelectionChanged();
        }
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        /// <summary>
        /// The argument is only null-checked. Navigation uses this row's ids and falls back to
        /// ParentPtrId when PtrId is blank.
        /// </summary>
        private void GetPendingOrderDetail(SearchSparePartResponseViewModel selectedSpare)
        {
            if (selectedSpare != null)
            {
                // For example, PtrId "" with ParentPtrId "P1" navigates with "P1". A
                // whitespace-only PtrId also falls back.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, VivId, VesId, !string.IsNullOrWhiteSpace(PtrId) ? PtrId : ParentPtrId);
            }
        }

        private void NavigateToAllocatedSpareDetail()
        {
            // ParentId takes ID from the base wrapper, and both source fields are passed
            // explicitly as null.
            var parameter = new PMSNavigationParameter() { VesselInventoryId = VivId, VesselId = VesId, ComponentId = PtrId, ParentId = ID,SourceTypeId = null,SourceId  =null };
            VMService.ModuleNavigationService.Common.NavigateToAllocatedSpareDetailView(NavigationContext, parameter);
        }
        #endregion

        #region Method
        /// <summary>
        /// A disabled row keeps its current selection, but the notification is still raised so
        /// bindings re-read it.
        /// </summary>
        public void SetSelection(bool selectSpare)
        {
            // _isEnabled starts false, so SetSelection has no effect until IsEnabled is set. It
            // also never calls SelectionChanged, unlike OnIsSelectedChanged.
            if (IsEnabled)
            {
                _isSelected = selectSpare;
            }
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// Without a VivId, navigation is skipped silently.
        /// </summary>
        private void ViewDetail()
        {
            // The menu item is built before the VivId check, so it is discarded when navigation is
            // skipped.
            var userMenu = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.Vessel };
            if (!string.IsNullOrWhiteSpace(VivId))
            {
                // Here PtrId is passed as it stands, with no fallback to ParentPtrId as in
                // GetPendingOrderDetail.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenu, VivId, PtrId, null, true);
            }
        }
        #endregion

        #region CleanupMethod
        /// <summary>
        /// Dropping the callback and the commands releases references to the owning list, so a
        /// disposed row cannot call back into it.
        /// </summary>
        public override void Cleanup()
        {
            // Only the selection callback is released here. RequestedQuantityChanged stays
            // assigned.
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            // Nulling the cached commands means any later property read creates new commands bound
            // to this instance.
            _getPendingOrderDetailCommand = null;
            _viewAllocatedSpareDetailCommand = null;
            _viewDetailCommand = null;
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// A partial method returns void and may have no body. In that case the compiler drops both
        /// this declaration and its call in the RequestedQuantity setter.
        /// </summary>
        partial void OnRequestedQuantityChanged();

        public string MakerReferenceNumber
        {
            // The string-valued properties return null when there is no entity and follow the same
            // change-check, dirty-mark and notify order as the nullable ones.
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Outside basket mode, a blank VesselInventoryName fails validation with "Part name cannot
        /// be blank."
        /// </summary>
        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselInventoryName);
                }
            }
        }

        /// <summary>
        /// This flag lives only in the view model. Setting it never marks the row dirty and always
        /// notifies, even for an equal value.
        /// </summary>
        public bool HasMultipleMappedComponents
        {
            get { return _hasMultipleMappedComponents; }
            set
            {
                _hasMultipleMappedComponents = value;
                RaisePropertyChanged(() => HasMultipleMappedComponents);
            }
        }

        /// <summary>
        /// SpareType is view-only text, recalculated from IsConsumable by OnInitialised and
        /// OnIsConsumableChanged and never written to the entity.
        /// </summary>
        public string SpareType
        {
            get { return _spareType; }
            set
            {
                _spareType = value;
                RaisePropertyChanged(() => SpareType);
            }
        }

        /// <summary>
        /// The public setters on the ROB flags are the only way to refresh them after
        /// initialisation. Each write notifies without comparing to the old value.
        /// </summary>
        public bool IsRobBelowTotalAllocatedQuantity
        {
            get { return _isRobBelowTotalAllocatedQuantity; }
            set
            {
                _isRobBelowTotalAllocatedQuantity = value;
                RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);
            }
        }

        public bool IsRobBelowTechMin
        {
            get { return _isRobBelowTechMin; }
            set
            {
                _isRobBelowTechMin = value;
                RaisePropertyChanged(() => IsRobBelowTechMin);
            }
        }

        public bool IsRobBelowOperationalMin
        {
            get { return _isRobBelowOperationalMin; }
            set
            {
                _isRobBelowOperationalMin = value;
                RaisePropertyChanged(() => IsRobBelowOperationalMin);
            }
        }

        /// <summary>
        /// Outside basket mode, a blank DrawingPosition fails validation with "Drawing position
        /// cannot be blank."
        /// </summary>
        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// VivId is the key that ViewDetail requires, and it is also passed to the pending-orders
        /// and allocated-spare navigations.
        /// </summary>
        public string VivId
        {
            get { return Entity != null ? Entity.VivId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }

        /// <summary>
        /// MappedComponentsCount is non-nullable, so a missing entity reads as 0. That value makes
        /// HasMultipleMappedComponents false in either view mode.
        /// </summary>
        public int MappedComponentsCount
        {
            get { return Entity != null ? Entity.MappedComponentsCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedComponentsCount, value))
                    {
                        Entity.MappedComponentsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappedComponentsCount);
                }
            }
        }

        /// <summary>
        /// VesId is passed to every navigation and is used as the vessel menu identifier in
        /// ViewDetail.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// A blank PtrId makes the pending-orders navigation fall back to ParentPtrId. ViewDetail
        /// and the allocated-spare navigation pass PtrId unchanged.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// ParentPtrId is used only as the fallback component id for the pending-orders navigation.
        /// </summary>
        public string ParentPtrId
        {
            get { return Entity != null ? Entity.ParentPtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }

        /// <summary>
        /// In basket mode, Remark and RequestedQuantity validate each other. A remark without a
        /// quantity and a quantity without a remark each give an error.
        /// </summary>
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        /// <summary>
        /// This backing field is held in the view model only and is not copied to or from the
        /// entity.
        /// </summary>
        private string _catalogueItemId;

        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes, and it does not mark
        /// the row dirty.
        /// </summary>
        public string CatalogueItemId
        {
            get { return _catalogueItemId; }
            set { Set(() => CatalogueItemId, ref _catalogueItemId, value); }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// Toggling this switches which validation rules produce messages, taking effect on their
        /// next evaluation. It does not re-run CreateValidations.
        /// </summary>
        public bool IsAddToPurchaseBasket
        {
            get { return _isAddToPurchaseBasket; }
            set { Set(() => IsAddToPurchaseBasket, ref _isAddToPurchaseBasket, value); }
        }

        /// <summary>
        /// IsDeleted is stored on the entity and marks the row dirty like the other entity-backed
        /// fields.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// IsDisableSelect changes nothing when set. It is only consulted by OnIsSelectedChanged.
        /// </summary>
        public bool IsDisableSelect
        {
            get { return _isDisableSelect; }
            set { Set(() => IsDisableSelect, ref _isDisableSelect, value); }
        }

        /// <summary>
        /// The default of false keeps SetSelection from changing the selection until a caller
        /// enables the row.
        /// </summary>
        private bool _isEnabled;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        /// <summary>
        /// This flag is held in the view model only and is never sent to the entity.
        /// </summary>
        private bool _isFirstTimeAdded;

        public bool IsFirstTimeAdded
        {
            get { return _isFirstTimeAdded; }
            set { Set(() => IsFirstTimeAdded, ref _isFirstTimeAdded, value); }
        }

        /// <summary>
        /// Like the other entity-backed strings, writing the same text again raises only the
        /// notification.
        /// </summary>
        public string OperationalImpactDesc
        {
            get { return Entity != null ? Entity.OperationalImpactDesc : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalImpactDesc, value))
                    {
                        Entity.OperationalImpactDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationalImpactDesc);
                }
            }
        }

        public string OperationalImpactName
        {
            get { return Entity != null ? Entity.OperationalImpactName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalImpactName, value))
                    {
                        Entity.OperationalImpactName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OperationalImpactName);
                }
            }
        }

        /// <summary>
        /// ParId is stored on the entity and is not used by any navigation in this class.
        /// </summary>
        public string ParId
        {
            get { return Entity != null ? Entity.ParId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParId, value))
                    {
                        Entity.ParId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParId);
                }
            }
        }

        /// <summary>
        /// PendingSparesCount is non-nullable and reads 0 when there is no entity. Boxed equality
        /// still skips the dirty mark for an unchanged count.
        /// </summary>
        public int PendingSparesCount
        {
            get { return Entity != null ? Entity.PendingSparesCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingSparesCount, value))
                    {
                        Entity.PendingSparesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PendingSparesCount);
                }
            }
        }

        /// <summary>
        /// PlateSheetNumber has no rule or hook and only marks the row dirty on a real change.
        /// </summary>
        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
    }
    #endregion
}
