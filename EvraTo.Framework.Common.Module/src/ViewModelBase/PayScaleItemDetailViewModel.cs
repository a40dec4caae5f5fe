/*
 * Wraps a PayScaleItemDetail entity for data binding: each property reads through to the entity
 * and, on write, updates it, calls AddConditionalIsDirty when the value really changed and raises
 * a property-changed notification. Every constructor ends in OnInitialised, which registers the
 * validation rules, defaults IsActive to true for an item without a PsnId, decodes the
 * AvailableAttributes bit field and seeds PayscaleColumnId from PsnColId. Changing IsDate clears
 * DecimalPoints and FieldSize, and the rules for those two are skipped while IsDate is true.
 * ExecuteSave sends the entity to the gross payroll service and copies the PsnId from the save
 * result back onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayScaleItemDetailViewModel : BaseEntityWrapper<PayScaleItemDetail>
    {
        #region Properties
        /// <summary>
        /// Entity-backed properties here follow one pattern: while no Entity is attached the getter
        /// yields null and the setter does nothing, not even raising a notification. With an
        /// entity, the value is written and AddConditionalIsDirty is called only when Object.Equals
        /// says it differs, so setting the same value does not dirty the item, but PropertyChanged
        /// is raised in both cases so bound views still refresh.
        /// </summary>
        public string PsnId
        {
            get
            {
                return Entity?.PsnId;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PsnId);
                }
            }
        }

        public string Code
        {
            get
            {
                return Entity?.Code;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Code, value))
                    {
                        Entity.Code = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Code);
                }
            }
        }

        public string Name
        {
            get
            {
                return Entity?.Name;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Name);
                }
            }
        }

        public string PaySlipName
        {
            get
            {
                return Entity?.PaySlipName;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PaySlipName, value))
                    {
                        Entity.PaySlipName = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PaySlipName);
                }
            }
        }

        public string AccountingName
        {
            get
            {
                return Entity?.AccountingName;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.AccountingName, value))
                    {
                        Entity.AccountingName = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AccountingName);
                }
            }
        }

        public string OutputCode
        {
            get
            {
                return Entity?.OutputCode;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.OutputCode, value))
                    {
                        Entity.OutputCode = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OutputCode);
                }
            }
        }

        /// <summary>
        /// For nullable flags such as this one, a null from the getter can mean either that no
        /// entity is attached or that the entity's value is unset; the two cannot be told apart
        /// here.
        /// </summary>
        public bool? IsCalculatedPayment
        {
            get
            {
                return Entity?.IsCalculatedPayment;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsCalculatedPayment, value))
                    {
                        Entity.IsCalculatedPayment = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsCalculatedPayment);
                }
            }
        }

        public bool? IsRateMultiplier
        {
            get
            {
                return Entity?.IsRateMultiplier;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsRateMultiplier, value))
                    {
                        Entity.IsRateMultiplier = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsRateMultiplier);
                }
            }
        }

        public bool? IsAccumulator
        {
            get
            {
                return Entity?.IsAccumulator;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsAccumulator, value))
                    {
                        Entity.IsAccumulator = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsAccumulator);
                }
            }
        }

        public bool? IsActive
        {
            get
            {
                return Entity?.IsActive;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Non-nullable flags report false when no entity is attached, so a binding sees false
        /// rather than null before an entity is assigned.
        /// </summary>
        public bool IsRequiredForLetter
        {
            get
            {
                return Entity == null ? false : Entity.IsRequiredForLetter;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsRequiredForLetter, value))
                    {
                        Entity.IsRequiredForLetter = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsRequiredForLetter);
                }
            }
        }

        /// <summary>
        /// The formula text is stored as given; nothing in this class checks its content.
        /// </summary>
        public string Formulae
        {
            get
            {
                return Entity?.Formulae;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Formulae, value))
                    {
                        Entity.Formulae = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Formulae);
                }
            }
        }

        public bool? IsFormulaeLock
        {
            get
            {
                return Entity?.IsFormulaeLock;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsFormulaeLock, value))
                    {
                        Entity.IsFormulaeLock = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsFormulaeLock);
                }
            }
        }

        /// <summary>
        /// Checked by the DecimalPoints rule only while IsDate is false, and set to null by
        /// OnIsDateChanged when IsDate becomes true.
        /// </summary>
        public int? DecimalPoints
        {
            get
            {
                return Entity?.DecimalPoints;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.DecimalPoints, value))
                    {
                        Entity.DecimalPoints = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DecimalPoints);
                }
            }
        }

        /// <summary>
        /// Handled like DecimalPoints: checked against 255 only while IsDate is false, and set to
        /// null when IsDate is turned on.
        /// </summary>
        public int? FieldSize
        {
            get
            {
                return Entity?.FieldSize;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.FieldSize, value))
                    {
                        Entity.FieldSize = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FieldSize);
                }
            }
        }

        /// <summary>
        /// Unlike the other flags, a real change here also runs OnIsDateChanged.
        /// </summary>
        public bool IsDate
        {
            get
            {
                return Entity == null ? false : Entity.IsDate;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsDate, value))
                    {
                        Entity.IsDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so OnIsDateChanged
                        // sees the updated IsDate; setting IsDate to its current value skips this
                        // call and leaves DecimalPoints and FieldSize untouched.
                        OnIsDateChanged();
                    }
                    base.RaisePropertyChanged(() => IsDate);
                }
            }
        }

        /// <summary>
        /// PayScaleType is derived from this text; a blank value fails validation with "Type cannot
        /// be blank." and makes PayScaleType return the enum's default.
        /// </summary>
        public string PayAttributeType
        {
            get
            {
                return Entity?.PayAttributeType;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PayAttributeType, value))
                    {
                        Entity.PayAttributeType = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PayAttributeType);
                }
            }
        }

        public bool IsStatic
        {
            get
            {
                return Entity == null ? false : Entity.IsStatic;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsStatic, value))
                    {
                        Entity.IsStatic = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsStatic);
                }
            }
        }

        public bool IsTimeAttribute
        {
            get
            {
                return Entity == null ? false : Entity.IsTimeAttribute;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsTimeAttribute, value))
                    {
                        Entity.IsTimeAttribute = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsTimeAttribute);
                }
            }
        }

        public bool? IsMutiTransAllow
        {
            get
            {
                return Entity?.IsMutiTransAllow;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsMutiTransAllow, value))
                    {
                        Entity.IsMutiTransAllow = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsMutiTransAllow);
                }
            }
        }

        /// <summary>
        /// This bit field is decoded by SetPayScaleItemAttributes only during OnInitialised; later
        /// writes through this setter do not repeat that decoding.
        /// </summary>
        public int? AvailableAttributes
        {
            get
            {
                return Entity?.AvailableAttributes;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.AvailableAttributes, value))
                    {
                        Entity.AvailableAttributes = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AvailableAttributes);
                }
            }
        }

        public bool? IsDeduction
        {
            get
            {
                return Entity?.IsDeduction;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsDeduction, value))
                    {
                        Entity.IsDeduction = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsDeduction);
                }
            }
        }

        public bool? IsConfigurableAtClient
        {
            get
            {
                return Entity?.IsConfigurableAtClient;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsConfigurableAtClient, value))
                    {
                        Entity.IsConfigurableAtClient = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsConfigurableAtClient);
                }
            }
        }
        
        public bool? IsApplicableForTimeSheet
        {
            get
            {
                return Entity?.IsApplicableForTimeSheet;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsApplicableForTimeSheet, value))
                    {
                        Entity.IsApplicableForTimeSheet = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsApplicableForTimeSheet);
                }
            }
        }

        public string PsnColId
        {
            get
            {
                return Entity?.PsnColId;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PsnColId, value))
                    {
                        Entity.PsnColId = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PsnColId);
                }
            }
        }

        public bool SeniorityPay
        {
            get
            {
                return Entity == null ? false : Entity.SeniorityPay;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.SeniorityPay, value))
                    {
                        Entity.SeniorityPay = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => SeniorityPay);
                }
            }
        }

        public bool IsNotInPayScaleTotal
        {
            get
            {
                return Entity == null ? false : Entity.IsNotInPayScaleTotal;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsNotInPayScaleTotal, value))
                    {
                        Entity.IsNotInPayScaleTotal = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsNotInPayScaleTotal);
                }
            }
        }

        #endregion

        #region Private Variables
        private bool _isPayscaleItemSelected;
        private bool _isOfficeApprovalRequired;
        private bool _isRequiredOnBoard;
        /// <summary>
        /// Set to true by SetPayScaleItemAttributes when bit index 6 (value 64) of
        /// AvailableAttributes is set; nothing in this class sets it back to false.
        /// </summary>
        private bool _isOnboardForPayScale;
        private string _clientPayScaleMappingId;
        /// <summary>
        /// Held outside the entity: seeded from PsnColId in OnInitialised, and later changes are
        /// neither written back to PsnColId nor counted as edits.
        /// </summary>
        private int? _payscaleColumnId;

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity; like the other constructors it finishes with OnInitialised, so
        /// the rules and derived state exist as soon as construction returns.
        /// </summary>
        public PayScaleItemDetailViewModel(PayScaleItemDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as above, with the isNew flag passed through to the base wrapper.
        /// </summary>
        public PayScaleItemDetailViewModel(PayScaleItemDetail entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty PayScaleItemDetail; isStartMarkingDirty is handed to the base
        /// together with fixed true arguments.
        /// </summary>
        public PayScaleItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayScaleItemDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Methods

        void OnInitialised()
        {
            // The rules are registered before IsActive is written below, so they are in place by
            // the time any property of this view model is set.
            CreateValidations();
            // An item without a PsnId has no id assigned by the server (ExecuteSave fills it from
            // the save result), and such items default to active. Going through the IsActive
            // setter calls AddConditionalIsDirty when the entity's value was not already true.
            if (string.IsNullOrWhiteSpace(PsnId))
            {
                IsActive = true;
            }

            SetPayScaleItemAttributes();
            // The field is assigned directly rather than through the PayscaleColumnId setter, so
            // the notification is raised by hand on the next line.
            _payscaleColumnId = PsnColId.ToIntSafe();
            RaisePropertyChanged(() => PayscaleColumnId);
        }

        /// <summary>
        /// When an item becomes a date, decimal places and field size play no part in validation,
        /// so both are set to null; each setter dirties the item only if its value was not already
        /// null. Turning IsDate off again restores neither value.
        /// </summary>
        void OnIsDateChanged()
        {
            if (IsDate)
            {
                DecimalPoints = null;
                FieldSize = null;
            }
        }
        /// <summary>
        /// EnumsHelper.GetEnumItemFromKeyValue turns the PayAttributeType key into a member name,
        /// and Enum.Parse turns that name into a CrewTransactionType. Enum.Parse throws if the name
        /// it receives is not a member of the enum. The value is recomputed on every read, and the
        /// PayAttributeType setter raises no change for PayScaleType.
        /// </summary>
        public CrewTransactionType PayScaleType => !string.IsNullOrWhiteSpace(PayAttributeType) ? (CrewTransactionType)Enum.Parse(typeof(CrewTransactionType), EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewTransactionType), PayAttributeType)) : default(CrewTransactionType);

        /// <summary>
        /// Walks AvailableAttributes one bit at a time, starting from the lowest: each pass tests
        /// the low bit of i, then count moves to the next bit index and i is halved. Only bit index
        /// 6 is acted on. Example: 65 (binary 1000001) gives i = 65, 32, 16, 8, 4, 2, 1 with count
        /// 0 to 6; the last pass finds an odd i at count 6 and sets _isOnboardForPayScale. A value
        /// of 63 stops after count 5 and leaves the flag as it was.
        /// </summary>
        void SetPayScaleItemAttributes()
        {
            // A null AvailableAttributes compares as false against 0 here, so null, zero and
            // negative values skip the decoding.
            if (null != Entity && Entity.AvailableAttributes > 0)
            {
                var data = Entity.AvailableAttributes;
                var count = 0;
                for (int i = data.GetValueOrDefault(); i > 0;)
                {
                    // Inside the loop i is always positive, so i % 2 == 1 is an exact test of the
                    // low bit.
                    if(i % 2 == 1)
                    {
                        if (count == 6)
                        {
                            _isOnboardForPayScale = true;
                        }                        
                    }
                    count++;
                    i /= 2;
                }
            }
        }
        #endregion

        /// <summary>
        /// Each rule returns an error message, or string.Empty when the value is valid.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => Code, () =>
            {
                if (string.IsNullOrWhiteSpace(Code))
                {
                    return "Code cannot be blank.";
                }
                // The anchored pattern requires the whole code to start with '<' and end with '>':
                // for example "<BASIC>" and "<>" pass, while "BASIC>" fails.
                var pattern = "^<.*>$";
                var matches = Regex.Matches(Code, pattern);
                return matches.Count == 0 ? "Payscale item code should be enclosed with in '<' and '>' brackets." : string.Empty;
            });
            AddPropertyValidation(() => PayAttributeType, () => { return string.IsNullOrWhiteSpace(PayAttributeType) ? "Type cannot be blank." : string.Empty; });
            AddPropertyValidation(() => Name, () => { return string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty; });

            // Only the upper bound is checked. A null DecimalPoints passes because the lifted
            // comparison null > 5 is false, and the rule is switched off entirely while IsDate is
            // true.
            AddPropertyValidation(() => DecimalPoints, () => {
                return !IsDate && DecimalPoints > 5 ? "Decimal point should be between 0-5." : string.Empty;
            });

            // Built the same way as the decimal rule, with 255 as the limit.
            AddPropertyValidation(() => FieldSize, () => {
                return !IsDate && FieldSize > 255 ? "Field size should be between 0-255." : string.Empty;
            });
        }

        /// <summary>
        /// Calls SavePayscaleItemDetail while the busy state is held. A cancellation is swallowed,
        /// which leaves result null, so the caller gets null rather than an exception. Any other
        /// exception propagates once the finally block has released the busy state.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<PayScaleItemDetail>> ExecuteSave(PayScaleItemDetail entity, CancellationToken token)
        {
            AddIsBusy();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<PayScaleItemDetail> result = null;
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePayscaleItemDetail(entity, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so that AddIsBusy is matched even when the service call
                // throws.
                RemoveIsBusy();
            }

            //after save result back
            if (result != null && result.Result != null)
            {
                // An item saved for the first time gets the id the server assigned. Only PsnId is
                // copied; no other value from result.Result is merged into the entity.
                entity.PsnId = result.Result.PsnId;
            }
            return result;
        }

        /// <summary>
        /// The setter always raises PropertyChanged, even for an unchanged value, and never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public int? PayscaleColumnId
        {
            get { return _payscaleColumnId; }
            set
            {
                _payscaleColumnId = value;
                RaisePropertyChanged(() => PayscaleColumnId);
            }
        }
        /// <summary>
        /// This property and the flags below follow the same pattern as the earlier ones, with the
        /// inherited static Equals doing the comparison; their getters return null or false while
        /// no entity is attached.
        /// </summary>
        public string ClientPayScaleMappingId
        {
            get { return Entity == null ? default(string) : Entity.ClientPayScaleMappingId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientPayScaleMappingId, value))
                    {
                        Entity.ClientPayScaleMappingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientPayScaleMappingId);
                }
            }
        }

        public bool IsOfficeApprovalRequired
        {
            get { return Entity == null ? default(bool) : Entity.IsOfficeApprovalRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }

        public bool IsOnLoad
        {
            get { return Entity == null ? default(bool) : Entity.IsOnLoad; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnLoad, value))
                    {
                        Entity.IsOnLoad = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnLoad);
                }
            }
        }

        /// <summary>
        /// Reads and writes the entity's flag, not the _isPayscaleItemSelected field.
        /// </summary>
        public bool IsPayscaleItemSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsPayscaleItemSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPayscaleItemSelected, value))
                    {
                        Entity.IsPayscaleItemSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPayscaleItemSelected);
                }
            }
        }
        public bool IsRequiredOnBoard
        {
            get { return Entity == null ? default(bool) : Entity.IsRequiredOnBoard; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRequiredOnBoard, value))
                    {
                        Entity.IsRequiredOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequiredOnBoard);
                }
            }
        }
    }
}
