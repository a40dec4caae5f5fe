/*
 * Wraps a PayscaleMap entity for binding and drag-and-drop, implementing IDragData with the item
 * description as the drag title. Entity-backed properties use the guarded write: skip on a null
 * Entity, mark dirty on change, always notify. Selection, sequence number and the duplicate flag
 * are held on the view model itself. A selection change calls back through an optional Action
 * supplied at construction, and Cleanup releases it. Setting a sequence number clears the
 * duplicate flag and copies the number into PayscaleMapSequence.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class PayscaleMapViewModel : BaseEntityWrapper<PayscaleMap>, IDragData
    {

        #region Declaration
        #endregion

        #region Property
        public string PayscaleItemId
        {
            get
            {
                return Entity?.PayscaleItemId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleItemId, value))
                    {
                        Entity.PayscaleItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleItemId);
                }
            }
        }
        public string PayscaleItemDescription
        {
            get
            {
                return Entity?.PayscaleItemDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleItemDescription, value))
                    {
                        Entity.PayscaleItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleItemDescription);
                }
            }
        }
        public string PayscaleMapId
        {
            get
            {
                return Entity?.PayscaleMapId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleMapId, value))
                    {
                        Entity.PayscaleMapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleMapId);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only on a real change, so the callback runs once per change,
                // and not at all when no action was supplied.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (_selectedChangedAction != null)
                    {
                        _selectedChangedAction();
                    }
                }
            }
        }

        /// <summary>
        /// Dereferences Entity directly, so Entity must be non-null whenever this is read, unlike
        /// the null-tolerant getters above.
        /// </summary>
        public string DragTitle => Entity.PayscaleItemDescription;

        public long? SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                if (Set(() => SequenceNumber, ref _sequenceNumber, value))
                {
                    // Any new sequence value clears IsDuplicate. Setting 3 clears the flag and
                    // copies 3 to PayscaleMapSequence; setting null clears the flag but leaves
                    // PayscaleMapSequence as it was.
                    IsDuplicate = false;
                    if (SequenceNumber.HasValue)
                    {
                        PayscaleMapSequence = SequenceNumber.Value;
                    }
                }
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }
            set
            {
                // Notifies only when the flag actually flips.
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// With the defaults, dirty-marking starts on and no selection callback is used.
        /// </summary>
        public PayscaleMapViewModel(PayscaleMap entity, INavigationContext context, bool isStartMarkingDirty = true, Action selectionChangedAction = null)

            : base(entity, context, false, isStartMarkingDirty, true)

        {
            _selectedChangedAction = selectionChangedAction;
            // Registers the validations only on this path; the parameterless constructor skips
            // this.
            CreateValidations();
        }

        /// <summary>
        /// Stores no callback and calls no CreateValidations.
        /// </summary>
        public PayscaleMapViewModel()
        {

        }

        #endregion
        #region Private Methods
        #region Validations
        #endregion 
        #endregion
        public override void Cleanup()
        {
            // Released before base cleanup, so later IsSelected changes invoke nothing and the
            // view model no longer holds the caller's delegate.
            _selectedChangedAction = null;
            base.Cleanup();
        }
    }
}
