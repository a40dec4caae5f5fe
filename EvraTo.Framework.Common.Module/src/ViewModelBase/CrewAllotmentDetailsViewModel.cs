/*
 * Wraps one CrewAllotmentDetails entity as a bindable view model for a crew allotment and its bank
 * account. Each entity-backed property reads and writes Entity, marks the wrapper dirty only when
 * the value actually changes, and raises a change notification whenever Entity exists. A few
 * setters then call a hook that adjusts dependent fields, re-announces related properties, or asks
 * the user to confirm a priority reorder. Construction snapshots the approval values, registers
 * cross-field validation rules and records the starting deduction priority. Saving sends the
 * entity with a reorder flag, then updates the salary-account checklist confirmation, and Cleanup
 * detaches every CanConfirmAmountChanged subscriber.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using EvraTo.Framework.Common.Model.Crew;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAllotmentDetailsViewModel : BaseEntityWrapper<CrewAllotmentDetails>
    {
        /// <summary>
        /// Every entity-backed property below has this shape. The getter yields null, or false for
        /// the non-nullable bools, when Entity is null, and the setter then does nothing at all. A
        /// blank AllotmentId also makes UpdateChecklistConfirmationDetailsAsync return without
        /// sending anything.
        /// </summary>
        public string AllotmentId
        {
            get { return Entity?.AllotmentId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals accepts nulls and compares strings and boxed nullables by
                    // value, so setting "A" over "A" leaves the dirty state alone.
                    if (!object.Equals(Entity.AllotmentId, value))
                    {
                        Entity.AllotmentId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings re-read the property
                    // after every set while Entity exists.
                    RaisePropertyChanged(() => AllotmentId);
                }
            }
        }
        /// <summary>
        /// CrewId becomes the only entry in the CrewIds list of the checklist request.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Required unconditionally by its validation rule.
        /// </summary>
        public string AccountNumber
        {
            get { return Entity?.AccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }
        /// <summary>
        /// Choosing a BankId lifts the BankName requirement in the BankName rule, even when a
        /// country is set.
        /// </summary>
        public string BankId
        {
            get { return Entity?.BankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankId, value))
                    {
                        Entity.BankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankId);
                }
            }
        }
        /// <summary>
        /// Paired with BankCodeType1: each must be filled when the other is.
        /// </summary>
        public string BankIBANCode
        {
            get { return Entity?.BankIBANCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankIBANCode, value))
                    {
                        Entity.BankIBANCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankIBANCode);
                }
            }
        }
        /// <summary>
        /// Paired with BankCodeType2 in the same way as BankIBANCode is paired with BankCodeType1.
        /// </summary>
        public string BankShortCode
        {
            get { return Entity?.BankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankShortCode, value))
                    {
                        Entity.BankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankShortCode);
                }
            }
        }

        /// <summary>
        /// Blank fails its own rule, and a filled country switches on the BankName requirement.
        /// </summary>
        public string CountryId
        {
            get { return Entity?.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        public string BankName
        {
            get { return Entity?.BankName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankName);
                }
            }
        }
        public string BankBranch
        {
            get { return Entity?.BankBranch; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankBranch, value))
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBranch);
                }
            }
        }
        public string BankAddress
        {
            get { return Entity?.BankAddress; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAddress, value))
                    {
                        Entity.BankAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddress);
                }
            }
        }
        public string BankCity
        {
            get { return Entity?.BankCity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCity, value))
                    {
                        Entity.BankCity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCity);
                }
            }
        }
        public string BankPostalCode
        {
            get { return Entity?.BankPostalCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankPostalCode, value))
                    {
                        Entity.BankPostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankPostalCode);
                }
            }
        }
        public string CorrespondentInstructions
        {
            get { return Entity?.CorrespondentInstructions; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CorrespondentInstructions, value))
                    {
                        Entity.CorrespondentInstructions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrespondentInstructions);
                }
            }
        }
        public string ForwardInstructions
        {
            get { return Entity?.ForwardInstructions; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardInstructions, value))
                    {
                        Entity.ForwardInstructions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardInstructions);
                }
            }
        }
        /// <summary>
        /// A real change runs OnDeductionPriorityChanged after dirty marking. That hook may open a
        /// confirmation dialog whose callback writes this property again.
        /// </summary>
        public int? DeductionPriority
        {
            get { return Entity?.DeductionPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeductionPriority, value))
                    {
                        Entity.DeductionPriority = value;
                        AddConditionalIsDirty();
                        // Reached only when the stored value changed, so setting the same priority
                        // again never prompts.
                        OnDeductionPriorityChanged();
                    }
                    RaisePropertyChanged(() => DeductionPriority);
                }
            }
        }
        /// <summary>
        /// Stored as float?, so the rule comparisons against a null Amount, such as Amount &gt;= 0
        /// or Amount &lt; 0, evaluate to false.
        /// </summary>
        public float? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                        OnAmountChanged();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// Compared with its construction snapshot when deciding whether the checklist update is
        /// sent, and required by its rule once an amount is present.
        /// </summary>
        public string CurrencyCode
        {
            get { return Entity?.CurrencyCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyCode, value))
                    {
                        Entity.CurrencyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }
        /// <summary>
        /// CrewNOKId and AlloteeName form an either-or pair in the validation rules.
        /// </summary>
        public string CrewNOKId
        {
            get { return Entity?.CrewNOKId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewNOKId, value))
                    {
                        Entity.CrewNOKId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNOKId);
                }
            }
        }
        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string AlloteeName
        {
            get { return Entity?.AlloteeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlloteeName, value))
                    {
                        Entity.AlloteeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlloteeName);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so with no Entity the getter reports false and the fixed-only rules for
        /// priority, currency and country are inactive.
        /// </summary>
        public bool IsFixedAllotment
        {
            get { return Entity != null ? Entity.IsFixedAllotment : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFixedAllotment, value))
                    {
                        Entity.IsFixedAllotment = value;
                        AddConditionalIsDirty();
                        // The hook writes DeductionPriority, which re-enters
                        // OnDeductionPriorityChanged. With a loaded priority of 3, turning fixed
                        // on sets it to 3, which equals the reference, so no prompt opens. Turning
                        // fixed off sets it to null, and there is no prompt because
                        // IsFixedAllotment is then false.
                        OnIsFixedAllotmentChanged();
                    }
                    RaisePropertyChanged(() => IsFixedAllotment);
                }
            }
        }
        /// <summary>
        /// A value of true, together with unchanged amount, currency and approval values, is the
        /// only case in which a saved allotment skips the checklist update.
        /// </summary>
        public bool? IsSalaryAccount
        {
            get { return Entity?.IsSalaryAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSalaryAccount, value))
                    {
                        Entity.IsSalaryAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSalaryAccount);
                }
            }
        }
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        // The hook writes IsSalaryAccount and IsExpenseAccount through their
                        // setters, so clearing a flag that was set also marks the wrapper dirty.
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Required unconditionally by its validation rule.
        /// </summary>
        public string CalAccountCurrency
        {
            get { return Entity?.CalAccountCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalAccountCurrency, value))
                    {
                        Entity.CalAccountCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalAccountCurrency);
                }
            }
        }
        /// <summary>
        /// Type chosen for BankIBANCode; see the pair rules in CreateValidtionRules.
        /// </summary>
        public int? BankCodeType1
        {
            get { return Entity?.BankCodeType1; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCodeType1, value))
                    {
                        Entity.BankCodeType1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCodeType1);
                }
            }
        }
        public int? BankCodeType2
        {
            get { return Entity?.BankCodeType2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCodeType2, value))
                    {
                        Entity.BankCodeType2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCodeType2);
                }
            }
        }
        /// <summary>
        /// A real change re-announces the amount, the approval date and the payment requirement,
        /// and tells listeners whether confirmation is now possible.
        /// </summary>
        public string AmountApprovedBy
        {
            get { return Entity?.AmountApprovedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountApprovedBy, value))
                    {
                        Entity.AmountApprovedBy = value;
                        AddConditionalIsDirty();
                        OnAmountApprovedByChanged();
                    }
                    RaisePropertyChanged(() => AmountApprovedBy);
                }
            }
        }
        /// <summary>
        /// Has no hook and no rule, so editing it affects neither validation nor the checklist
        /// decision.
        /// </summary>
        public string AmountApprovedByName
        {
            get { return Entity?.AmountApprovedByName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountApprovedByName, value))
                    {
                        Entity.AmountApprovedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountApprovedByName);
                }
            }
        }
        /// <summary>
        /// Mirrors AmountApprovedBy: its hook re-announces the dependent properties and raises
        /// CanConfirmAmountChanged.
        /// </summary>
        public DateTime? AmountApprovedOn
        {
            get { return Entity?.AmountApprovedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountApprovedOn, value))
                    {
                        Entity.AmountApprovedOn = value;
                        AddConditionalIsDirty();
                        OnAmountApprovedOnChanged();
                    }
                    RaisePropertyChanged(() => AmountApprovedOn);
                }
            }
        }
        /// <summary>
        /// Cleared together with IsSalaryAccount when the account is made inactive.
        /// </summary>
        public bool? IsExpenseAccount
        {
            get { return Entity?.IsExpenseAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExpenseAccount, value))
                    {
                        Entity.IsExpenseAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExpenseAccount);
                }
            }
        }

        /// <summary>
        /// Baseline values that UpdateChecklistConfirmationDetailsAsync compares against the
        /// current ones. _oldConfirmBy holds AmountApprovedBy and _oldConfirmOn holds
        /// AmountApprovedOn.
        /// </summary>
        float? _oldAmount = default(float?);
        string _oldCurrency = default(string);
        string _oldConfirmBy = default(string);
        DateTime? _oldConfirmOn = default(DateTime?);
        bool _isBankSelectionEnabled = false;
        /// <summary>
        /// Backing field for IsPriorityReorder. It becomes true only after the user accepts the
        /// reorder dialog, and it is sent with the save request.
        /// </summary>
        bool _isPriorityReorder = false;

        /// <summary>
        /// Backing field for IsApprovedAllotment, which also forces the reorder flag on save.
        /// </summary>
        bool _isApprovedAllotment = false;

        int? _newDeductionPriority = default(int?);
        /// <summary>
        /// A public field that also backs PreviousDeductionPriprity; assigning it directly skips
        /// the notification that the property raises.
        /// </summary>
        public int? _previousDeductionPriprity = default(int?);

        /// <summary>
        /// Read only by the CountryId rule, which compares it with "PHL".
        /// </summary>
        string _crewNationality = default(string);
        /// <summary>
        /// While false, the Description rule requires a non-blank description.
        /// </summary>
        bool _isCrewBankAccountDescriptionOptional = default(bool);

        #region Event
        /// <summary>
        /// Raised from the approver and approval-date hooks with true only when both are filled.
        /// For example, approver "A" with a date gives true, and a blank approver gives false.
        /// </summary>
        public event Action<bool> CanConfirmAmountChanged = default(Action<bool>);
        #endregion

        #region Constructors

        /// <summary>
        /// Plain flag with no dirty marking. It is reset at initialisation and before each prompt,
        /// set on acceptance, and read by ExecuteSave.
        /// </summary>
        public bool IsPriorityReorder
        {
            get
            {
                return _isPriorityReorder;
            }
            set
            {
                _isPriorityReorder = value;
                RaisePropertyChanged(() => IsPriorityReorder);
            }
        }

        /// <summary>
        /// Reference priority that later edits are compared against. Within this class only
        /// SetPreviousDeductionPriority writes it, at initialisation, so later edits to
        /// DeductionPriority leave it pointing at the starting value.
        /// </summary>
        public int? PreviousDeductionPriprity
        {
            get
            {
                return _previousDeductionPriprity;
            }
            set
            {
                _previousDeductionPriprity = value;
                RaisePropertyChanged(() => PreviousDeductionPriprity);
            }
        }

        /// <summary>
        /// Fallback reference for the prompt, its revert and the fixed toggle when no priority was
        /// loaded; this class only reads it.
        /// </summary>
        public int? NewDeductionPriority
        {
            get
            {
                return _newDeductionPriority;
            }
            set
            {
                _newDeductionPriority = value;
                RaisePropertyChanged(() => NewDeductionPriority);
            }
        }

        /// <summary>
        /// The setter raises only its own notification, although the CountryId rule depends on this
        /// value.
        /// </summary>
        public string CrewNationality
        {
            get
            {
                return _crewNationality;
            }
            set
            {
                _crewNationality = value;
                RaisePropertyChanged(() => CrewNationality);
            }
        }

        /// <summary>
        /// Controls whether the Description rule applies.
        /// </summary>
        public bool IsCrewBankAccountDescriptionOptional
        {
            get
            {
                return _isCrewBankAccountDescriptionOptional;
            }
            set
            {
                _isCrewBankAccountDescriptionOptional = value;
                RaisePropertyChanged(() => IsCrewBankAccountDescriptionOptional);
            }
        }

        /// <summary>
        /// When true, ExecuteSave requests a reorder even if no dialog was accepted.
        /// </summary>
        public bool IsApprovedAllotment
        {
            get
            {
                return _isApprovedAllotment;
            }
            set
            {
                _isApprovedAllotment = value;
                RaisePropertyChanged(() => IsApprovedAllotment);
            }
        }

        /// <summary>
        /// The base wrapper receives a fresh CrewAllotmentDetails, and OnInitialised runs after the
        /// base constructor, so the snapshots read whatever Entity holds at that point.
        /// </summary>
        public CrewAllotmentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAllotmentDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion Constructors

        #region Methods
        private void OnInitialised()
        {
            // These snapshots are taken once, at construction, and serve as the baseline for
            // deciding whether the checklist confirmation needs updating after a save.
            _oldAmount = Amount;
            _oldCurrency = CurrencyCode;
            _oldConfirmBy = AmountApprovedBy;
            _oldConfirmOn = AmountApprovedOn;
            // Each rule is a closure that re-reads current property values whenever it is
            // evaluated, so registering the rules before the priority snapshot freezes no values.
            CreateValidtionRules();
            // Records a priority only when one exists, so a null priority leaves
            // PreviousDeductionPriprity null and the NewDeductionPriority fallback applies.
            SetPreviousDeductionPriority();
            // Set after the priority snapshot so that nothing done during setup counts as a
            // confirmed reorder.
            IsPriorityReorder = false;
            // IsPaymentDetailRequired is computed and has no setter, so its starting state has to
            // be announced explicitly.
            RaisePropertyChanged(() => IsPaymentDetailRequired);
        }
        void OnDeductionPriorityChanged()
        {
            // The dialog is shown only for fixed allotments when the new value differs from the
            // priority loaded at start, or, if none was loaded, from NewDeductionPriority when
            // that is set. Example: loaded 3, changed to 5, gives the prompt; loaded null,
            // NewDeductionPriority null, gives none.
            if (IsFixedAllotment && ((PreviousDeductionPriprity != null && PreviousDeductionPriprity != DeductionPriority) || (PreviousDeductionPriprity == null && NewDeductionPriority != null && NewDeductionPriority != DeductionPriority)))
            {
                // Cleared before asking so a reorder confirmed for an earlier change does not
                // carry over while this prompt is open.
                IsPriorityReorder = false;
                // The callback's nullable result counts as acceptance only when it is true; false
                // and null both take the decline branch.
                VMService.DialogService.Confirm("Changes in deduction priority will reorder the existing fixed allotments. Would you like to continue?", result =>
                {
                    if (result != null && result == true)
                    {
                        // ExecuteSave reads this flag to ask the service for a reorder.
                        IsPriorityReorder = true;
                    }
                    else
                    {
                        // Declining puts back the loaded priority, or NewDeductionPriority when
                        // none was loaded. The reverting set passes back through this method, but
                        // the value then equals the reference, so no second prompt opens.
                        if (PreviousDeductionPriprity != null)
                        {
                            DeductionPriority = PreviousDeductionPriprity;
                        }
                        else
                        {
                            // For example, with no loaded priority and NewDeductionPriority 2,
                            // declining after choosing 4 resets the priority to 2.
                            DeductionPriority = NewDeductionPriority;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Re-announces the approver and approval date so that anything bound to them re-reads
        /// after the amount changes.
        /// </summary>
        void OnAmountChanged()
        {
            RaisePropertyChanged(() => AmountApprovedBy);
            RaisePropertyChanged(() => AmountApprovedOn);
        }
        void OnIsFixedAllotmentChanged()
        {
            if (IsFixedAllotment)
            {
                // Turning fixed on restores the loaded priority, falling back to
                // NewDeductionPriority; turning it off clears it, because the DeductionPriority
                // rule below applies only to fixed allotments.
                DeductionPriority = PreviousDeductionPriprity != null ? PreviousDeductionPriprity : NewDeductionPriority;
            }
            else
            {
                DeductionPriority = null;
            }
            // Re-announced after the priority has been adjusted for the new fixed state.
            RaisePropertyChanged(() => IsPaymentDetailRequired);
        }
        void OnIsActiveChanged()
        {
            // An inactive account cannot stay marked as salary or expense account; reactivating
            // does not restore either flag.
            if (!IsActive)
            {
                IsSalaryAccount = false;
                IsExpenseAccount = false;
            }
        }
        /// <summary>
        /// Amount and AmountApprovedOn are re-announced because the Amount rule and the
        /// approval-date rule both read AmountApprovedBy.
        /// </summary>
        void OnAmountApprovedByChanged()
        {
            RaisePropertyChanged(() => IsPaymentDetailRequired);
            RaisePropertyChanged(() => Amount);
            RaisePropertyChanged(() => AmountApprovedOn);
            // For example, approver "A" with a null date gives false, so listeners see that
            // confirmation cannot proceed until the date is set.
            CanConfirmAmountChanged?.Invoke(AmountApprovedOn != null && !string.IsNullOrWhiteSpace(AmountApprovedBy));
        }
        /// <summary>
        /// Mirror of OnAmountApprovedByChanged for the date: the Amount rule and the approver rule
        /// both read AmountApprovedOn, so both properties are re-announced.
        /// </summary>
        void OnAmountApprovedOnChanged()
        {
            RaisePropertyChanged(() => IsPaymentDetailRequired);
            RaisePropertyChanged(() => Amount);
            RaisePropertyChanged(() => AmountApprovedBy);
            // Listeners are told confirming is possible only when both the approval date and a
            // non-blank approver are present.
            CanConfirmAmountChanged?.Invoke(AmountApprovedOn != null && !string.IsNullOrWhiteSpace(AmountApprovedBy));
        }

        /// <summary>
        /// Read-only. Its change is announced at initialisation, after the fixed toggle, and from
        /// both approval hooks.
        /// </summary>
        public bool IsPaymentDetailRequired
        {
            get
            {
                // Either approval field being filled makes the payment details required; the
                // related Amount rule uses the same fields.
                return !string.IsNullOrWhiteSpace(AmountApprovedBy) || AmountApprovedOn != null;
            }
        }

        /// <summary>
        /// When the priority is null, PreviousDeductionPriprity is left as it was, so a value
        /// already set through the public property survives.
        /// </summary>
        private void SetPreviousDeductionPriority()
        {
            if (DeductionPriority != null)
            {
                PreviousDeductionPriprity = DeductionPriority;
            }
        }
        /// <summary>
        /// Registers one rule per property. Each rule returns an empty string when valid, or the
        /// message to show. Several rules read other properties, so a rule's outcome can change
        /// when a different field is edited.
        /// </summary>
        private void CreateValidtionRules()
        {
            AddPropertyValidation(() => CrewNOKId, () =>
            {
                string result = string.Empty;
                // CrewNOKId and AlloteeName are an either-or pair: the rule fails only when both
                // are blank, and the same check is repeated on AlloteeName so both fields show the
                // error.
                if (string.IsNullOrWhiteSpace(CrewNOKId) && string.IsNullOrWhiteSpace(AlloteeName))
                {
                    result = "Field cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => AlloteeName, () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(CrewNOKId) && string.IsNullOrWhiteSpace(AlloteeName))
                {
                    result = "Field cannot be blank.";
                }
                else if (string.IsNullOrWhiteSpace(CrewNOKId) && !string.IsNullOrWhiteSpace(AlloteeName))
                {
                    // A typed name is pattern-checked only when no CrewNOKId is chosen. Letters,
                    // whitespace, brackets, the apostrophe and the characters in the range from
                    // apostrophe to full stop are accepted; digits are rejected.
                    Match match = Regex.Match(AlloteeName, @"^[\p{L}a-zA-Z()'-.\s]+$");
                    if (!match.Success)
                    {
                        // Returns the message directly instead of going through result.
                        return "Enter valid allotee name.";
                    }
                }
                return result;
            });
            AddPropertyValidation(() => BankName, () =>
            {
                string result = string.Empty;
                // Bank fields are required only once a country is chosen and no BankId is picked;
                // a typed name must be longer than 2 characters after trimming, so "AB" fails and
                // "ABC" passes.
                if (string.IsNullOrWhiteSpace(BankName) && string.IsNullOrWhiteSpace(BankId) && !string.IsNullOrWhiteSpace(CountryId))
                {
                    result = "Bank cannot be blank.";
                }
                // This check and the blank check exclude each other by BankName, so at most one
                // bank message is produced.
                if (!string.IsNullOrWhiteSpace(BankName) && string.IsNullOrWhiteSpace(BankId) && !string.IsNullOrWhiteSpace(CountryId))
                {
                    if(!(BankName.Trim().Length > 2))
                        result = "Bank name should be greater than 2 characters.";
                }
                return result;
            });
            // For example, nationality "PHL", a fixed allotment and country "IND" give the
            // Philippines message; the same values on a non-fixed allotment give none.
            AddPropertyValidation(() => CountryId, () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(CountryId))
                {
                    result = "Country cannot be blank.";
                }
                // The second check overrides the blank message and applies only to fixed
                // allotments for crew whose nationality is "PHL".
                if (!string.IsNullOrWhiteSpace(CountryId) && CrewNationality == "PHL" && IsFixedAllotment && CountryId != "PHL")
                {
                    result = "For fixed allotments, bank country must be Philippines";
                }
                return result;
            });
            AddPropertyValidation(() => Description, () =>
            {
                string result = string.Empty;
                // While the description is optional, a blank Description passes.
                if (!IsCrewBankAccountDescriptionOptional && string.IsNullOrWhiteSpace(Description))
                {
                    result = "Description cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => AccountNumber, () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(AccountNumber))
                {
                    result = "Account Number cannot be blank.";
                }
                return result;
            });
            // For example, a fixed allotment with priority 0 fails, while a non-fixed one with a
            // null priority passes.
            AddPropertyValidation(() => DeductionPriority, () =>
            {
                string result = string.Empty;
                // Zero is treated like an empty priority for fixed allotments.
                if (IsFixedAllotment && (DeductionPriority == null || DeductionPriority == 0))
                {
                    result = "Deduction Priority cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => CurrencyCode, () =>
            {
                // For example, a non-fixed allotment with amount 0.5 needs no currency, but a
                // fixed one with amount 0 does.
                string result = string.Empty;
                // Fixed allotments need a currency for any amount of 0 or more; others only from
                // 1. A null Amount makes both comparisons false, so no currency is demanded
                // without an amount.
                if (IsFixedAllotment && Amount >= 0 && string.IsNullOrWhiteSpace(CurrencyCode))
                {
                    result = "Currency cannot be blank.";
                }
                if (!IsFixedAllotment && Amount >= 1 && string.IsNullOrWhiteSpace(CurrencyCode))
                {
                    result = "Currency cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => Amount, () =>
            {
                string result = string.Empty;
                // Amount is required unless the allotment is non-fixed with no approver; an
                // approval date always makes it required. Example: non-fixed, approver blank, date
                // null, amount null: no error.
                if (Amount == null && (!(IsFixedAllotment == false && string.IsNullOrWhiteSpace(AmountApprovedBy)) || AmountApprovedOn != null))
                {
                    result = "Amount cannot be blank.";
                }
                else if (Amount < 0)
                {
                    // Reached when Amount is set, or when a null Amount is not required; a null
                    // Amount compares false here, so only a negative value such as -1 produces
                    // this message.
                    result = "Enter valid amount.";
                }
                return result;
            });
            AddPropertyValidation(() => CalAccountCurrency, () =>
            {
                string result = string.Empty;
                // Required unconditionally.
                if (string.IsNullOrWhiteSpace(CalAccountCurrency))
                {
                    result = "Account currency cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => BankCodeType1, () =>
            {
                string result = string.Empty;
                // Each bank code and its type must be filled together; each side of a pair carries
                // the mirror check so the error shows on whichever field is empty.
                if (BankCodeType1 == null && !string.IsNullOrWhiteSpace(BankIBANCode))
                {
                    result = "Please select the bank code type.";
                }
                return result;
            });
            // For example, a type chosen with a blank code gives this message; both blank gives
            // none.
            AddPropertyValidation(() => BankIBANCode, () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(BankIBANCode) && BankCodeType1 != null)
                {
                    result = "Bank code cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => BankCodeType2, () =>
            {
                string result = string.Empty;
                if (BankCodeType2 == null && !string.IsNullOrWhiteSpace(BankShortCode))
                {
                    result = "Please select the bank code type.";
                }
                return result;
            });
            AddPropertyValidation(() => BankShortCode, () =>
            {
                string result = string.Empty;
                // For example, BankCodeType2 set with BankShortCode empty fails here, while
                // BankCodeType2 stays valid.
                if (string.IsNullOrWhiteSpace(BankShortCode) && BankCodeType2 != null)
                {
                    result = "Bank code cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => AmountApprovedBy, () =>
            {
                string result = string.Empty;
                // Approver and approval date must be filled together, mirrored on both fields.
                if (string.IsNullOrWhiteSpace(AmountApprovedBy) && AmountApprovedOn != null)
                {
                    result = "Approved by cannot be blank.";
                }
                return result;
            });
            AddPropertyValidation(() => AmountApprovedOn, () =>
            {
                string result = string.Empty;
                // For example, approver "A" with no date fails here and passes the approver rule.
                if (AmountApprovedOn == null && !string.IsNullOrWhiteSpace(AmountApprovedBy))
                {
                    result = "Approved on cannot be blank.";
                }
                return result;
            });
        }

        /// <summary>
        /// Sends the salary-account checklist update for this allotment after a save, wrapping the
        /// service call in busy tracking and reporting a false result with an alert.
        /// </summary>
        private async Task UpdateChecklistConfirmationDetailsAsync(CrewAllotmentDetails allotmentDetail, CancellationToken token)
        {
            // The update is skipped when there is no AllotmentId, or when amount, currency,
            // approver and approval date all match their values at construction and the account is
            // a salary account. If any of them changed, or IsSalaryAccount is false or null, the
            // update is sent.
            if (string.IsNullOrWhiteSpace(AllotmentId) || (_oldAmount == Amount && _oldCurrency == CurrencyCode && _oldConfirmBy == AmountApprovedBy && _oldConfirmOn == AmountApprovedOn && IsSalaryAccount == true))
                return;

            // The request names the salary-account subtype by its cached key, uses the allotment
            // as the source, and lists only CrewId.
            var request = new UpdateChecklistItemDetail
            {
                SubTypeId = Helper.Crew.EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(SubTypeCode.SalaryAccount),
                SourceId = AllotmentId,
                CrewIds = new List<string> { CrewId }
            };
            // Starts as true so a cancelled call, which leaves it unchanged, shows no failure
            // alert.
            bool response = true;
            try
            {
                // Paired with the RemoveIsBusy in the finally block.
                AddIsBusy();
                // A cancelled token ends here with OperationCanceledException, and response keeps
                // its initial true.
                response = await VMService.DataService.CrewingDataserviceAPI.UpdateChecklistConfirmationDetails(request, token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is ignored.
            }
            finally
            {
                // Runs on success, failure and cancellation so the busy count taken above is
                // always released.
                RemoveIsBusy();
            }
            // Only a call that completed and returned false raises the alert; other exceptions
            // propagate past this point to the caller.
            if (!response)
            {
                // Shown as an error message through the dialog service; the method then completes
                // normally.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.ErrorMessage, "Update checklist confirmation failed.");
            }
        }

        /// <summary>
        /// Persists the entity and returns null when the save result is blank; otherwise it returns
        /// a response wrapping Entity. The checklist update is awaited inside, so its busy state
        /// and any alert finish before the save completes.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAllotmentDetails>> ExecuteSave(CrewAllotmentDetails entity, CancellationToken token)
        {
            // The request reorders when the user confirmed it in the priority dialog or the
            // allotment is approved.
            var createResult = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAllotmentDetails(new SaveCrewAllotmentRequest { AllotmentDetails = entity, IsPriorityReorder = IsPriorityReorder || IsApprovedAllotment }, token);
            // An empty or whitespace result from the save call returns null and skips the
            // checklist update, so the confirmation is only touched after a save that returned a
            // value.
            if (string.IsNullOrWhiteSpace(createResult)) return null;
            // This runs after the save so the checklist is updated against an allotment that
            // already exists under AllotmentId; a new allotment with no AllotmentId is skipped
            // inside the method.
            await UpdateChecklistConfirmationDetailsAsync(entity, token);
            // Result carries the wrapped Entity, not the entity argument, and the string returned
            // by the save call is not placed in the response.
            return new UpdateResponse<CrewAllotmentDetails>
            {
                Result = Entity,
            };
        }
        #endregion Methods

        #region Override Methods
        /// <summary>
        /// Detaches the event before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (CanConfirmAmountChanged != null)
            {
                // Every subscriber is detached so this view model keeps no handlers alive once it
                // is cleaned up.
                foreach (Action<bool> del in CanConfirmAmountChanged.GetInvocationList())
                {
                    CanConfirmAmountChanged -= del;
                }
                // Leaves the field null, so the ?.Invoke calls in the approval hooks do nothing
                // afterwards.
                CanConfirmAmountChanged = null;
            }
            // Base cleanup runs last, after this class has released its own subscribers.
            base.Cleanup();
        }
        #endregion
    }
}
