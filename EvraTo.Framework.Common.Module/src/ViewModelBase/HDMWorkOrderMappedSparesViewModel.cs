/*
 * Presents one spare part mapped to a work order as an editable view-model. Each field of the
 * wrapped HDMWorkOrderMappedSpares record has a property that writes back to it, marks it dirty on
 * a real change and raises a notification. Every constructor funnels into the three-argument one,
 * which works out whether the needed quantity exceeds ROB and registers validation rules for
 * ReorderQuantity, Remark and QuantityNeeded. Editing QuantityNeeded notifies the ExternalChanges
 * delegate and recomputes that flag. Toggling IsMarkedForReorder either clears ReorderQuantity and
 * Remark or fills in the shortfall as the reorder quantity, and then notifies OnReorder.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HDMWorkOrderMappedSparesViewModel : BaseEntityWrapper<HDMWorkOrderMappedSpares>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HDMWorkOrderMappedSparesViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(new HDMWorkOrderMappedSpares(), context, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, the same value the constructor that creates
        /// a blank record uses.
        /// </summary>
        public HDMWorkOrderMappedSparesViewModel(HDMWorkOrderMappedSpares entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes fixed false and true arguments to the base wrapper alongside the caller's
        /// isStartMarkingDirty. Initialisation runs after the base constructor, so Entity is
        /// already in place when the flag and rules are set up.
        /// </summary>
        public HDMWorkOrderMappedSparesViewModel(HDMWorkOrderMappedSpares entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public Action SelectionChanged;
        /// <summary>
        /// A public delegate field, so assigning it replaces any earlier handler. It is invoked
        /// before the shortfall flag is recomputed, so a handler reading
        /// IsQuantityRequiredGreaterThanROB still sees the value from before the edit.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked at the end of every real change to IsMarkedForReorder, after ReorderQuantity and
        /// Remark have already been cleared or filled in.
        /// </summary>
        public Action OnReorder;
        private bool _isSelected;
        /// <summary>
        /// Backing field for IsQuantityRequiredGreaterThanROB; it lives here rather than on the
        /// entity, so updating it never marks the record dirty.
        /// </summary>
        private bool _isQuantityRequiredGreaterThanROB;

        public string HspId
        {
            get
            {
                return Entity != null ? Entity.HspId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HspId, value))
                    {
                        Entity.HspId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HspId);
                }
            }
        }
        public string VivId
        {
            get
            {
                return Entity != null ? Entity.VivId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public int? QuantityNeeded
        {
            get
            {
                // The null-conditional read returns null when no record is wrapped, which the
                // QuantityNeeded rule then reports as a blank quantity.
                return Entity?.QuantityNeeded;
            }
            set
            {
                if (Entity != null)
                {
                    // For int?, Object.Equals compares the boxed values, so null against null or 4
                    // against 4 counts as unchanged and skips every side effect below.
                    if (!Object.Equals(Entity.QuantityNeeded, value))
                    {
                        Entity.QuantityNeeded = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and before this property's own notification,
                        // so ExternalChanges handlers and the recomputed flag both come before the
                        // QuantityNeeded change event.
                        OnQuantityNeededChanged();
                    }
                    RaisePropertyChanged(() => QuantityNeeded);
                }
            }
        }
        public string PartId
        {
            get
            {
                return Entity != null ? Entity.PartId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }
        public string PartName
        {
            get
            {
                return Entity != null ? Entity.PartName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNo
        {
            get
            {
                return Entity != null ? Entity.MakerReferenceNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReferenceNo, value))
                    {
                        Entity.MakerReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNo);
                }
            }
        }
        public string DrawingPosition
        {
            get
            {
                return Entity != null ? Entity.DrawingPosition : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                // Reports false, not deleted, when no record is wrapped.
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string MeasuringUnit
        {
            get
            {
                return Entity != null ? Entity.MeasuringUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MeasuringUnit, value))
                    {
                        Entity.MeasuringUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasuringUnit);
                }
            }
        }
        public int? NumberFitted
        {
            get
            {
                return Entity?.NumberFitted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberFitted);
                }
            }
        }
        public string PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public bool IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public int? ROB
        {
            get
            {
                return Entity?.ROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        // Changing ROB marks the record dirty but leaves
                        // IsQuantityRequiredGreaterThanROB as it was; that flag is refreshed only
                        // at initialisation and when QuantityNeeded changes.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }
        public bool IsMarkedForReorder
        {
            get
            {
                return Entity != null ? Entity.IsMarkedForReorder : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsMarkedForReorder, value))
                    {
                        Entity.IsMarkedForReorder = value;
                        AddConditionalIsDirty();
                        // The reorder side effects run before this property's own notification, so
                        // any changes they make to ReorderQuantity and Remark are raised first.
                        OnIsMarkedForReorderChanged();
                    }
                    RaisePropertyChanged(() => IsMarkedForReorder);
                }
            }
        }
        public string Remark
        {
            get
            {
                return Entity != null ? Entity.Remark : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        // Calls a partial hook; in C#, calling a partial method that has no
                        // implementing declaration has no effect.
                        OnRemarkChanged();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }
        public int? ReorderQuantity
        {
            get
            {
                return Entity?.ReorderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReorderQuantity, value))
                    {
                        Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                        // Same partial-hook arrangement as Remark, reached only when the reorder
                        // quantity actually changes.
                        OnReorderQuantityChanged();
                    }
                    RaisePropertyChanged(() => ReorderQuantity);
                }
            }
        }
        public int? PendingOrderCount
        {
            get
            {
                return Entity?.PendingOrderCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }

        /// <summary>
        /// Runs once per instance, from the three-argument constructor.
        /// </summary>
        private void OnInitialised()
        {
            // True only when both values are present and the need exceeds stock: QuantityNeeded 5
            // with ROB 3 gives true, 3 with 3 gives false, and 5 with no ROB gives false.
            IsQuantityRequiredGreaterThanROB = QuantityNeeded > ROB && QuantityNeeded.HasValue && ROB.HasValue;
            // Each rule is a lambda, so it reads the current property values whenever the base
            // wrapper evaluates it, not values captured at this point.
            CreateValidations();
        }
        private void OnQuantityNeededChanged()
        {
            RaiseExternalChanges();
            IsQuantityRequiredGreaterThanROB = QuantityNeeded > ROB && QuantityNeeded.HasValue && ROB.HasValue;
        }

        /// <summary>
        /// Reached only when IsMarkedForReorder actually changed, never on a repeated write of the
        /// same value.
        /// </summary>
        private void OnIsMarkedForReorderChanged()
        {
            if (IsMarkedForReorder == false)
            {
                // Clearing goes through the setters, so each field that held a value marks the
                // record dirty, raises its own notification and calls its partial hook.
                ReorderQuantity = null;
                Remark = null;
            }
            else if (IsQuantityRequiredGreaterThanROB && QuantityNeeded.HasValue && ROB.HasValue)
            {
                // With QuantityNeeded 5 and ROB 3 this yields 2; the result is int? because ROB is
                // nullable, matching ReorderQuantity. When the spare is marked but the flag is
                // false, ReorderQuantity keeps whatever value it already had.
                var reorder = Convert.ToInt32(QuantityNeeded) - ROB;
                ReorderQuantity = reorder;
            }
            // Raised for both directions of the toggle, after the dependent fields are settled.
            RaiseOnReorderChanged();
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        private void CreateValidations()
        {
            // The reorder quantity is checked only while the spare is marked for reorder; the
            // details are in ValidateReorderQuantity.
            AddPropertyValidation(() => ReorderQuantity, () => ValidateReorderQuantity());
            // A Remark made only of spaces counts as blank, and the rule returns an empty string
            // whenever the spare is not marked for reorder.
            AddPropertyValidation(() => Remark, () => (IsMarkedForReorder == true && string.IsNullOrWhiteSpace(Remark) == true) ? "Remarks cannot be blank" : string.Empty);
            // Null and zero each get their own message; any other value returns an empty string.
            AddPropertyValidation(() => QuantityNeeded, () => QuantityNeeded == null ? "Required quantity cannot be blank." : QuantityNeeded == 0 ? "Quantity required should be greater than zero." : string.Empty);
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// An empty string means valid. An unmarked spare always passes; a marked one fails when
        /// null, fails at 0 or -1, and passes at 2.
        /// </summary>
        private string ValidateReorderQuantity()
        {
            if (IsMarkedForReorder)
            {
                if (ReorderQuantity == null)
                {
                    return "Reorder QTY cannot be blank.";
                }
                else if (ReorderQuantity <= 0)
                {
                    return "Reorder quantity should be greater than 0.";
                }
                else
                {
                    return string.Empty;
                }
            }

            return string.Empty;
        }

        private void RaiseOnReorderChanged()
        {
            if (OnReorder != null)
            {
                OnReorder();
            }
        }
        /// <summary>
        /// Optional hooks for Remark and ReorderQuantity changes, called only after a real change
        /// has been written to the entity.
        /// </summary>
        partial void OnRemarkChanged();
        partial void OnReorderQuantityChanged();

        /// <summary>
        /// Not backed by the entity: the setter raises a notification on every assignment, even an
        /// unchanged one, and never marks the record dirty.
        /// </summary>
        public bool IsQuantityRequiredGreaterThanROB
        {
            get { return _isQuantityRequiredGreaterThanROB; }
            set
            {
                _isQuantityRequiredGreaterThanROB = value;
                RaisePropertyChanged(() => IsQuantityRequiredGreaterThanROB);
            }
        }
    }
}
