/*
 * Wraps a cost split-up row entity for editing. Each scalar property reads from and writes through
 * to the wrapped entity. A setter marks the wrapper dirty only when the value really changes, but
 * raises change notification on every set. Both constructors run OnInitialised, which registers
 * the Description, sort-order and group rules and then fills the display GroupShortCode from the
 * entity's enum group code. IsDuplicate and IsDuplicateSequecne are not computed here: they are
 * set from outside and only read by the rules. Marking a row deleted sets isChanged and invokes
 * valueChanged so an owner can react.
 */
using System;
using System.Linq.Expressions;
using StandardServices = EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Budget;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    ///  Acts as a Model for Views that require sub column splitup data.
    ///  Acts as a wrapper around (BaseEntityWrapper) generated LLBLGEN Entities classes allow additional notification, validation & Audit features for existing Entities - Data type properties.
    /// </summary>
    public partial class ChartTemplateCostSplitUpViewModel : BaseEntityWrapper<ChartTemplateCostSplitUp>
    {
        #region Variables

        private bool _isNewRecord = false;
        /// <summary>
        /// Callback run after IsDeleted changes to a different value; when it is null the call is
        /// skipped.
        /// </summary>
        public System.Action valueChanged;
        private bool _isDuplicate;
        private bool _isDuplicateSequence;
        /// <summary>
        /// Set to true when IsDeleted changes; no code in this class sets it back to false.
        /// </summary>
        public bool isChanged;
        private bool _isChecked;
        private string _groupShortCode;

        #endregion

        #region Business Properties

        ///<Summary>
        /// Exclusion from additional bonus calculation is disabled where a CostSplitupCode is set
        ///</Summary>
        public bool IsDisableExcludeAdditionalBonusCalulation
        {
            get
            {
                // CtsCode is nullable, so a row with no code (null) also counts as not None. Null
                // gives true, CostSplitupCode.None gives false, and any other code gives true.
                return CtsCode != CostSplitupCode.None;
            }
        }

        #endregion

        #region Validation Methods
        /// <summary>
        /// Registers three rules; each returns an error message, or null when the value passes.
        /// OnInitialised calls it once per instance.
        /// </summary>
        public void AddValidations()
        {
            AddPropertyValidation(()=>Description, () =>
             {
                 if (string.IsNullOrWhiteSpace(Description))
                     return "Description cannot be blank";

                 // Tested only after the blank check, so a blank description reports the blank
                 // message even when it is also flagged as a duplicate.
                 if (IsDuplicate)
                     return "Description already exists.";
                
                 return null;     
             });

            AddPropertyValidation(() => CTSSequenceNumber, () =>
             {
                 // GetValueOrDefault turns a null sort order into 0, so an unset value fails here
                 // too. Negative values are not rejected by this rule.
                 if (CTSSequenceNumber.GetValueOrDefault() == 0)
                     return "Sort order cannot be 0";

                 if (IsDuplicateSequecne)
                     return "Sort order already exists.";

                 return null;
             });


            AddPropertyValidation(() => GroupShortCode, () =>
            {
                // The group is required only when ParentViewId equals the key of the BudgetCopy
                // menu item; from any other parent an empty group passes.
                if (string.IsNullOrWhiteSpace(GroupShortCode) && ParentViewId == EnumsHelper.GetKeyValue(BudgetMenuItemType.BudgetCopy))
                    return "Group is mandatory.";

                return null;
            });
    }


        #endregion

        #region Entity Wrapped Properties - Custom Validation as per Business Logic (For Scalar columns)

        /// <summary>
        /// Every wrapped property below follows this pattern. With no entity, the getter returns
        /// null (or false) and the setter does nothing. Otherwise the setter writes the entity and
        /// calls AddConditionalIsDirty only when Equals reports a different value, while the change
        /// notification is raised even for an unchanged value.
        /// </summary>
        public string ChartTemplateId
        {
            get { return Entity != null ? Entity.ChartTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTemplateId, value))
                    {
                        Entity.ChartTemplateId = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartTemplateId);
                }
            }
        }

        public string CostSplitUpId
        {
            get { return Entity != null ? Entity.CostSplitUpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostSplitUpId, value))
                    {
                        Entity.CostSplitUpId = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitUpId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity is updated and marked
                        // dirty, so the hook sees the new value.
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public bool IsNewlyAdded
        {
            get { return Entity != null ? Entity.IsNewlyAdded : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewlyAdded, value))
                    {
                        Entity.IsNewlyAdded = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNewlyAdded);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        // Tells the owner through OnIsDeletedChanged only when the flag actually
                        // flips, not when the same value is set again.
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        public string CtdCtsMappingId
        {
            get { return Entity != null ? Entity.CtdCtsMappingId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdCtsMappingId, value))
                    {
                        Entity.CtdCtsMappingId = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdCtsMappingId);
                }
            }
        }

        public bool? IsAfterOverlapPercentage
        {
            get { return Entity != null ? Entity.IsAfterOverlapPercentage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAfterOverlapPercentage, value))
                    {
                        Entity.IsAfterOverlapPercentage = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAfterOverlapPercentage);
                }
            }
        }

        public bool? IsActive
        {
            get { return Entity != null ? Entity.IsActive : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public decimal? CTSSequenceNumber
        {
            get { return Entity != null ? Entity.CTSSequenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed decimals by value, so changing 1.0 to 1.00 counts
                    // as equal: no dirty mark and no OnCTSSequenceNumberChanged call.
                    if (!Equals(Entity.CTSSequenceNumber, value))
                    {
                        Entity.CTSSequenceNumber = value;
                        AddConditionalIsDirty();
                        OnCTSSequenceNumberChanged();
                    }
                    RaisePropertyChanged(() => CTSSequenceNumber);
                }
            }
        }

        ///<summary>
        ///For Deduction column split when true to exclude from additional bonus calc
        ///</summary>
        public bool? ExcludeInAdditionalBonusCalculation
        {
            get { return Entity != null ? Entity.ExcludeInAdditionalBonusCalculation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExcludeInAdditionalBonusCalculation, value))
                    {
                        Entity.ExcludeInAdditionalBonusCalculation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExcludeInAdditionalBonusCalculation);
                }
            }
        }

        public CostSplitupCode? CtsCode
        {
            get { return Entity != null ? Entity.CtsCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsCode, value))
                    {
                        Entity.CtsCode = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsCode);
                }
            }
        }

        public decimal? Cost
        {
            get { return Entity != null ? Entity.Cost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cost);
                }
            }
        }

        public string Remark
        {
            get { return Entity != null ? Entity.Remark : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public string ScopeId
        {
            get { return Entity != null ? Entity.ScopeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScopeId, value))
                    {
                        Entity.ScopeId = value;  
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScopeId);
                }
            }
        }

        public CtsGroupingShortCode? CtsGroupShortCode
        {
            get { return Entity != null ? Entity.CtsGroupShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsGroupShortCode, value))
                    {
                        Entity.CtsGroupShortCode = value; 
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtsGroupShortCode);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the NEW
        /// constructor passes a fresh entity with true.
        /// </summary>
        public ChartTemplateCostSplitUpViewModel(ChartTemplateCostSplitUp entity, StandardServices.INavigationContext context, bool isStartMarkingDirty)  // LOAD
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ChartTemplateCostSplitUpViewModel(StandardServices.INavigationContext context, bool isStartMarkingDirty)  // NEW
            : base(new ChartTemplateCostSplitUp(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Validations are registered before GroupShortCode is assigned, so the group rule is
        /// already in place when that property raises its change notification.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();

            if (CtsGroupShortCode.HasValue) //for turning key value to readable string value.
            {
                // Runs only when the entity already carries a group code. Otherwise GroupShortCode
                // stays null, and the group rule then fails for a budget-copy row.
                GroupShortCode = EnumsHelper.GetKeyValue<CtsGroupingShortCode>(CtsGroupShortCode.GetValueOrDefault());
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Marks the row as changed before invoking the owner's callback, so the callback can
        /// already read isChanged as true.
        /// </summary>
        private void OnIsDeletedChanged()
        {
            isChanged = true;
            if (valueChanged != null)
            {
                valueChanged();
            }
        }

        #endregion

        /// <summary>
        /// Hooks called from the Description and CTSSequenceNumber setters only after a real
        /// change, once the entity is updated and marked dirty.
        /// </summary>
        partial void OnDescriptionChanged();
        partial void OnCTSSequenceNumberChanged();

        /// <summary>
        /// Set by the owning list when another row has the same sort order.
        /// </summary>
        public bool IsDuplicateSequecne
        {
            // Read by the CTSSequenceNumber rule, which reports a duplicate sort order while this
            // is true.
            get { return _isDuplicateSequence; }
            set
            {
                _isDuplicateSequence = value;
                RaisePropertyChanged(() => IsDuplicateSequecne);
            }
        }

        /// <summary>
        /// The key of the budget menu item the row is edited from; a group is mandatory when it is
        /// the budget copy.
        /// </summary>
        public string ParentViewId { get; set; }

        /// <summary>
        /// Read by the Description rule. Like IsDuplicateSequecne it is assigned from outside, and
        /// every set raises notification even when the value is unchanged.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        /// <summary>
        /// Display form of the group code, checked by the group rule. It lives in a field, not on
        /// the entity, so setting it neither marks the wrapper dirty nor changes CtsGroupShortCode.
        /// </summary>
        public string GroupShortCode
        {
            get { return _groupShortCode; }
            set
            {
                _groupShortCode = value;
                RaisePropertyChanged(() => GroupShortCode);
            }
        }
    }
}
