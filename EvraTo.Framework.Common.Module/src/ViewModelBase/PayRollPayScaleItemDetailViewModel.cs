/*
 * Wraps one PayRollPayScaleItemDetail for editing inside a pay scale, with properties that write
 * through to the entity and mark it dirty only on real changes. PayItemValue also runs
 * OnPayItemValueChanged, which negates a positive amount when the selected item is a deduction,
 * mirrors the value into SelectedPayItem and calls OnPayScaleItemValueChanged. Every constructor
 * ends in OnInitialised, which snapshots the original values, builds SelectedPayItem as a separate
 * copy and registers the blank-pay-item rule. It also flags basic salary items as seniority
 * elements. Cleanup releases the collection and callbacks before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Pay roll pay scale item detail view model.
    /// </summary>
    public partial class PayRollPayScaleItemDetailViewModel : BaseEntityWrapper<PayRollPayScaleItemDetail>
    {
        /// <summary>
        /// Called after each real PayItemValue change, once SelectedPayItem already holds the new
        /// value; it may be null.
        /// </summary>
        public Action OnPayScaleItemValueChanged;
        /// <summary>
        /// Set to true in OnInitialised for the two basic salary pay items only; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool IsSeniorityElement;
        /// <summary>
        /// Set to true by OnPayItemValueChanged on any value change and never cleared here, so it
        /// means at least one change since construction unless a caller resets it.
        /// </summary>
        public bool IsPayElementVaueUpdated;
        private string _totalSeniorityRateExceededMessage;
        private bool _isTotalRateSeniorityExceeded;
        private Action<PayRollPayScaleItemDetail, string> _updatePayElements;
        private Action _selectedChangedAction;
        /// <summary>
        /// Backing field for OldPayItemValue, the value captured at initialisation. Unlike the
        /// other Old* values, it lives in the view model rather than on the entity.
        /// </summary>
        private decimal? _oldPayItemValue;
        private int _serialNumber;
        private bool _isSelected;
        /// <summary>
        /// A separate instance from Entity, built in OnInitialised. Of all the edits, only the
        /// PayItemValue mirrored by OnPayItemValueChanged reaches it.
        /// </summary>
        private PayRollPayScaleItemDetail _selectedPayItem;
        private SpecialisedObservableCollection<PayRollPayScaleItemDetail> _payItems;

        /// <summary>
        /// Passes only the entity and context to the base and attaches no callbacks, so a value
        /// change only updates SelectedPayItem.
        /// </summary>
        public PayRollPayScaleItemDetailViewModel(PayRollPayScaleItemDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// The callbacks are stored before OnInitialised runs. If onPayScaleItemValueChange is left
        /// null, value changes notify no one.
        /// </summary>
        public PayRollPayScaleItemDetailViewModel(PayRollPayScaleItemDetail entity, INavigationContext context, Action<PayRollPayScaleItemDetail, string> updatePayElements, Action onPayScaleItemValueChange = null)
            : base(entity, context, false)
        {
            _updatePayElements = updatePayElements;
            OnPayScaleItemValueChanged = onPayScaleItemValueChange;
            OnInitialised();
        }

        /// <summary>
        /// Keeps a selection callback; this constructor leaves OnPayScaleItemValueChanged null.
        /// </summary>
        public PayRollPayScaleItemDetailViewModel(PayRollPayScaleItemDetail entity, INavigationContext context, Action selectionChangedAction)
            : base(entity, context, false)
        {
            _selectedChangedAction = selectionChangedAction;
            OnInitialised();
        }

        /// <summary>
        /// The rule reports an error when there is no selected item or its PayItemId is null, empty
        /// or whitespace, and returns an empty string when valid. SelectedPayItem is copied from
        /// the entity, so a detail without an id fails until a SelectedPayItem with a non-blank id
        /// is assigned.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SelectedPayItem, () =>
            {
                if (SelectedPayItem == null || (SelectedPayItem != null && string.IsNullOrWhiteSpace(SelectedPayItem.PayItemId)))
                {
                    return "Pay Item cannot be blank.";
                }
                return string.Empty;
            });
        }
    
        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // References and callbacks are dropped before base.Cleanup, and PayItems gets its own
            // Cleanup call before the reference is released.
            _selectedPayItem = null;
            if (_payItems != null)
            {
                _payItems.Cleanup();
                _payItems = null;
            }
            _updatePayElements = null;
            _selectedChangedAction = null;
            OnPayScaleItemValueChanged = null;
            base.Cleanup();
        }

        #region Constructors
        /// <summary>
        /// Creates a view model for a new pay scale item detail.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public PayRollPayScaleItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayRollPayScaleItemDetail(), context, true, isStartMarkingDirty)
        {
            // For a new detail, every snapshot and the SelectedPayItem copy start from whatever
            // the fresh entity holds.
            OnInitialised();
        }
        #endregion

        #region Public Properties

        /// <summary>
        ///  Gets or sets the payoutPayScaleItemDetail item Id.
        /// </summary>
        public string PayItemId
        {
            get
            {
                return Entity != null ? Entity.PayItemId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayItemId, value))
                    {
                        // A new id does not rebuild SelectedPayItem or reset IsSeniorityElement;
                        // both follow the id only at initialisation.
                        Entity.PayItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayItemId);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the payoutPayScaleItemDetail item description.
        /// </summary>
        public string PayItemDescription
        {
            get
            {
                return Entity != null ? Entity.PayItemDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayItemDescription, value))
                    {
                        Entity.PayItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayItemDescription);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the payoutPayScaleItemDetail item value.
        /// </summary>
        public decimal? PayItemValue
        {
            get
            {
                return Entity != null ? Entity.PayItemValue : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayItemValue, value))
                    {
                        Entity.PayItemValue = value;
                        AddConditionalIsDirty();
                        // Unlike the other setters, this one may assign PayItemValue again with
                        // the sign flipped. The inner assignment is also a real change, so the
                        // change chain runs twice for a flipped value.
                        OnPayItemValueChanged();
                    }
                    RaisePropertyChanged(() => PayItemValue);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the payoutPayScaleItemDetail deduction flag.
        /// </summary>
        public bool? IsDeduction
        {
            get
            {
                // Changing this flag does not affect the sign rule, which reads IsDeduction from
                // SelectedPayItem, the copy taken at initialisation.
                return Entity != null ? Entity.IsDeduction : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeduction, value))
                    {
                        Entity.IsDeduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeduction);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the is not include in payoutPayScaleItemDetail total.
        /// </summary>
        public bool? IsNotIncludeInPayScaleTotal
        {
            get
            {
                return Entity != null ? Entity.IsNotIncludeInPayScaleTotal : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNotIncludeInPayScaleTotal, value))
                    {
                        Entity.IsNotIncludeInPayScaleTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNotIncludeInPayScaleTotal);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the is required for letter.
        /// </summary>
        public bool IsRequiredForLetter
        {
            // Non-nullable, so with no entity it reads false.
            get
            {
                return Entity != null ? Entity.IsRequiredForLetter : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsRequiredForLetter, value))
                    {
                        Entity.IsRequiredForLetter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequiredForLetter);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the PayScaleItemDetail sequence.
        /// </summary>
        public int? PayItemSequence
        {
            get
            {
                return Entity != null ? Entity.PayItemSequence : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayItemSequence, value))
                    {
                        Entity.PayItemSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayItemSequence);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the PayScaleColumnNumber.
        /// </summary>
        public string PayScaleColumnNumber
        {
            get
            {
                return Entity != null ? Entity.PayScaleColumnNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayScaleColumnNumber, value))
                    {
                        Entity.PayScaleColumnNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleColumnNumber);
                }
            }
        }


        /// <summary>
        ///  Gets or sets the pay scale pay attribute.
        /// </summary>
        public int PayScalePayAttribute
        {
            // Returns 0 with no entity, so that case cannot be told apart from a zero attribute.
            get
            {
                return Entity != null ? Entity.PayScalePayAttribute : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayScalePayAttribute, value))
                    {
                        Entity.PayScalePayAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScalePayAttribute);
                }
            }
        }

        /// <summary>
        ///  flag for seniority banding.
        /// </summary>
        public bool IsSeniorityBandingsAdded
        {
            // Not copied into SelectedPayItem by OnInitialised, unlike the fields above, and
            // neither is IsContractBasedSeniorityAdded.
            get
            {
                return Entity != null ? Entity.IsSeniorityBandingsAdded : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsSeniorityBandingsAdded, value))
                    {
                        Entity.IsSeniorityBandingsAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeniorityBandingsAdded);
                }
            }
        }

        /// <summary>
        /// flag to mark inclusion of contract based seniority rate in payscale total.
        /// </summary>
        public bool IsContractBasedSeniorityAdded
        {
            get
            {
                return Entity != null ? Entity.IsContractBasedSeniorityAdded : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsContractBasedSeniorityAdded, value))
                    {
                        Entity.IsContractBasedSeniorityAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContractBasedSeniorityAdded);
                }
            }
        }
        #endregion

        /// <summary>
        /// On Initialization
        /// </summary>
        private void OnInitialised()
        {
            // The snapshots are taken before anything else runs. OldPayItemId,
            // OldPayItemDescription and OldColumnNumber write into the entity, and they mark it
            // dirty if they differ from what it already held.
            OldPayItemValue = PayItemValue;
            OldPayItemId = PayItemId;
            OldPayItemDescription = PayItemDescription;
            OldColumnNumber = PayScaleColumnNumber;
            // A new object rather than a reference to Entity, so later edits to the entity
            // properties do not reach it, apart from PayItemValue, which OnPayItemValueChanged
            // mirrors.
            SelectedPayItem = new PayRollPayScaleItemDetail { PayItemId = this.PayItemId, PayItemDescription = PayItemDescription, IsNotIncludeInPayScaleTotal = IsNotIncludeInPayScaleTotal, PayItemSequence = PayItemSequence, PayScaleColumnNumber = PayScaleColumnNumber, IsRequiredForLetter = IsRequiredForLetter, IsDeduction = IsDeduction, PayItemValue = PayItemValue, PayScalePayAttribute=PayScalePayAttribute};
            // Starts empty; nothing in this class fills it.
            PayItems = new SpecialisedObservableCollection<PayRollPayScaleItemDetail>();
            CreateValidationRules();
            // Compares against the keys of the two basic salary enum values, so only those items
            // become seniority elements.
            if (PayItemId == EnumsHelper.GetKeyValue(PayScaleItems.BasicSalary) || PayItemId == EnumsHelper.GetKeyValue(PayScaleItems.NoticePayBasicSalary))
            {
                IsSeniorityElement = true;
            }
        }

        private void OnPayItemValueChanged()
        {
            // Worked case: setting a deduction item to 50 assigns -50, which re-enters the setter.
            // The inner call sees -50, which is not above 0, so it stops flipping, and both the
            // stored and mirrored values end at -50. A zero or already negative value is left as
            // it is.
            int convertedValue = -1;
            if (PayItemValue.HasValue && PayItemValue.Value > 0 && SelectedPayItem != null && SelectedPayItem.IsDeduction.HasValue && SelectedPayItem.IsDeduction.Value)
                PayItemValue = PayItemValue * convertedValue;
            // The mirror runs in both the inner and outer call, so for a flipped value the
            // callback below fires twice.
            if (SelectedPayItem != null)
            {
                SelectedPayItem.PayItemValue = PayItemValue;
            }
            if (OnPayScaleItemValueChanged != null)
            {
                OnPayScaleItemValueChanged();
            }
            IsPayElementVaueUpdated = true;
        }

        /// <summary>
        /// A plain view-model value with no dirty marking, unlike OldPayItemId and the other
        /// snapshots, which are held on the entity.
        /// </summary>
        public decimal? OldPayItemValue
        {
            get { return _oldPayItemValue; }
            set
            {
                _oldPayItemValue = value;
                RaisePropertyChanged(() => OldPayItemValue);
            }
        }

        /// <summary>
        /// Replacing this changes what both the sign rule and the validation rule read; the
        /// entity's own values are not touched.
        /// </summary>
        public PayRollPayScaleItemDetail SelectedPayItem
        {
            get { return _selectedPayItem; }
            set
            {
                _selectedPayItem = value;
                RaisePropertyChanged(() => SelectedPayItem);
            }
        }

        /// <summary>
        /// Cleanup calls Cleanup on whatever collection is held here, so a collection assigned from
        /// outside is cleaned up along with this view model.
        /// </summary>
        public SpecialisedObservableCollection<PayRollPayScaleItemDetail> PayItems
        {
            get { return _payItems; }
            set
            {
                _payItems = value;
                RaisePropertyChanged(() => PayItems);
            }
        }

        /// <summary>
        /// Stored on the entity rather than in the view model, so anything that receives the entity
        /// sees both the original and the current id.
        /// </summary>
        public string OldPayItemId
        {
            get { return Entity != null ? Entity.OldPayItemId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldPayItemId, value))
                    {
                        Entity.OldPayItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldPayItemId);
                }
            }
        }

        public string OldPayItemDescription
        {
            get { return Entity != null ? Entity.OldPayItemDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldPayItemDescription, value))
                    {
                        Entity.OldPayItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldPayItemDescription);
                }
            }
        }

        public string OldColumnNumber
        {
            get { return Entity != null ? Entity.OldColumnNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldColumnNumber, value))
                    {
                        Entity.OldColumnNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldColumnNumber);
                }
            }
        }
        /// <summary>
        /// Reads 0 with no entity, and is not part of the SelectedPayItem copy.
        /// </summary>
        public int SerialNumber
        {
            get { return Entity == null ? default(int) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
    }

}
