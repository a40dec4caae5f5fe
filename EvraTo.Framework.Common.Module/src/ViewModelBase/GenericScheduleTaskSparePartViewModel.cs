/*
 * Wraps one spare-part line of a scheduled task as a bindable row whose properties read and write
 * the wrapped Entity. Each setter changes Entity and marks the row dirty only when the new value
 * differs, and raises a change notice whenever an Entity is present. The QuantityNeeded and
 * IsRenewSpares setters also call partial hooks on a real change, which another part of this
 * partial class may implement. Every constructor passes its entity to the base and then registers
 * the required-quantity validation. SelectionChanged and ExternalChanges are optional owner
 * callbacks, each invoked through a null-checked private raiser.
 */
using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericScheduleTaskSparePartViewModel :BaseEntityWrapper<GenericScheduleTaskSparePart>
    {
        #region Public Properties

        /// <summary>
        /// Invoked with no arguments by RaiseSelectionChanged; leaving it null turns selection
        /// notices into no-ops.
        /// </summary>
        public  Action SelectionChanged;
        /// <summary>
        /// Invoked by RaiseExternalChanges so the owning screen can react to this row.
        /// </summary>
        public Action ExternalChanges;

        private bool _isSelected;
        #endregion

        #region Property

        /// <summary>
        /// With no Entity the getter returns null and the setter does nothing at all, not even a
        /// change notice.
        /// </summary>
        public string PtsId
        {
            get => Entity?.PtsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtsId, value))
                    {
                        Entity.PtsId = value;

                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal, so bound views refresh on every
                    // assignment while the dirty mark follows only real changes.
                    this.RaisePropertyChanged(() => PtsId);
                }
            }
        }
        public string VivId
        {
            get => Entity?.VivId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VivId);
                }
            }
        }
        public bool IsStore
        {
            // Reads false with no Entity, the same value as a real part that is not a store item.
            get => Entity?.IsStore ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsStore, value))
                    {
                        Entity.IsStore = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsStore);
                }
            }
        }
        /// <summary>
        /// Nullable so that an empty cell can be told apart from zero; validation requires a value
        /// of at least 1.
        /// </summary>
        public int? QuantityNeeded
        {
            // A detached row reads null here, which the validation rule reports as blank.
            get => Entity?.QuantityNeeded;
            set
            {
                if (Entity != null)
                {
                    // Nullable ints compare by value, and two nulls are equal, so clearing an
                    // already empty quantity does not mark the row dirty or run the hook.
                    if (!Equals(Entity.QuantityNeeded, value))
                    {
                        Entity.QuantityNeeded = value;

                        AddConditionalIsDirty();

                       // Runs only on a real change and after the row is marked dirty, so the hook
                       // sees the new value and the dirty state together.
                       OnQuantityNeededChanged();
                    }

                    this.RaisePropertyChanged(() => QuantityNeeded);
                }
            }
        }
        public string PartId
        {
            get => Entity?.PartId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PartId);
                }
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNo
        {
            get => Entity?.MakerReferenceNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNo, value))
                    {
                        Entity.MakerReferenceNo = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MakerReferenceNo);
                }
            }
        }
        public string PartNo
        {
            get => Entity?.PartNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartNo, value))
                    {
                        Entity.PartNo = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PartNo);
                }
            }
        }
        public bool IsDeleted
        {
            // Soft-delete flag; setting it only marks the row dirty like any other edit.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public int? NumberFitted
        {
            // No validation rule covers this value, so null, zero and negative counts are all
            // accepted.
            get => Entity?.NumberFitted;
            set
            { 
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NumberFitted);
                }
            }
        }
        public string MeasurUnit
        {
            get => Entity?.MeasurUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurUnit, value))
                    {
                        Entity.MeasurUnit = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MeasurUnit);
                }
            }
        }
        /// <summary>
        /// Three states: null means not set, which is different from false.
        /// </summary>
        public bool? IsRenewSpares
        {
            // Returns null both when no Entity exists and when the value is unset, so null alone
            // does not show which case applies.
            get => Entity?.IsRenewSpares;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRenewSpares, value))
                    {
                        Entity.IsRenewSpares = value;

                        AddConditionalIsDirty();

                        // Like the quantity hook, this runs only when the value actually changes,
                        // and only after the dirty mark is set.
                        OnIsRenewSparesChanged();
                    }

                    this.RaisePropertyChanged(() => IsRenewSpares);
                }
            }
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Called last in every constructor, after the base has received the entity, so validation
        /// rules are registered against a row that already has its data.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Only QuantityNeeded gets a rule; an empty string result means valid and any other text
        /// is the error shown.
        /// </summary>
        private void CreateValidation()
        {
            // Null gives the blank message, and zero or negative gives the range message; for
            // example, a quantity of 0 fails and 3 passes.
            AddPropertyValidation(() => QuantityNeeded, () =>
            {
                if (QuantityNeeded != null)
                {
                    if(QuantityNeeded <= 0)
                    {
                        return "Quantity required should be greater than zero.";
                    }
                }
                else
                {
                    return "Required quantity cannot be blank.";
                }

                
                return string.Empty;
            });
        }

        /// <summary>
        /// Private and null-checked, so raising selection with no owner attached does nothing.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        /// <summary>
        /// Does nothing when no handler is attached, so a row that is not bound to an owner can
        /// still change without error.
        /// </summary>
        private void RaiseExternalChanges()
        {

            if (ExternalChanges != null)
                ExternalChanges();

        }
        #endregion
        /// <summary>
        /// Partial methods must return void; if no other part of the class supplies a body, the
        /// calls in the setters have no effect.
        /// </summary>
        partial void OnQuantityNeededChanged();
        partial void OnIsRenewSparesChanged();

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// callers get that default unless they choose otherwise.
        /// </summary>
        public GenericScheduleTaskSparePartViewModel(GenericScheduleTaskSparePart entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, which is the only
        /// base argument that differs from the constructors that create a new entity.
        /// </summary>
        public GenericScheduleTaskSparePartViewModel(GenericScheduleTaskSparePart entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, matching the default used for existing
        /// entities.
        /// </summary>
        public GenericScheduleTaskSparePartViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a freshly created GenericScheduleTaskSparePart and passes true as the third
        /// base argument, so a new row starts with an Entity and its setters take effect at once.
        /// </summary>
        public GenericScheduleTaskSparePartViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericScheduleTaskSparePart(), context, true, isStartMarkingDirty, true)
        {
            // A new entity has a null quantity, so this row fails the blank-quantity rule until a
            // value of at least 1 is entered.
            OnInitialised();
        }
    }
}
