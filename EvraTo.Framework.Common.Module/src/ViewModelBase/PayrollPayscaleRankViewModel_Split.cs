/*
 * Wraps a PayrollPayscaleRank entity so a pay scale rank row can be bound and edited. Each setter
 * writes to the entity only on a real change, marks the wrapper dirty and raises change
 * notification; with no entity the value is dropped. The two contract pay scale map dates also
 * raise the ValueChanged event on a real change, so an owner can react to date edits apart from
 * general property notification. Validation requires a start date and flags both dates as
 * overlapping whenever the entity's IsDateOverride flag is set. Cleanup drops the group header
 * reference and every ValueChanged subscriber before the base cleanup runs.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for PayrollPayscaleRank
    /// </summary>
    public partial class PayrollPayscaleRankViewModel_Split : BaseEntityWrapper<PayrollPayscaleRank>
    {
        /// <summary>
        /// Constructor for PayrollPayscaleRankViewModel_Split
        /// </summary>
        /// <param name="context">The operation context</param>
        /// <param name="isStartMarkingDirty">did it starts with wrapper set as dirty</param>
        public PayrollPayscaleRankViewModel_Split(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollPayscaleRank(), context, true, isStartMarkingDirty, true)
        {

            // Runs the base class initialisation once the new entity has been handed to the base
            // constructor.
            OnInitialised();
        }
        
        private bool _isEffectiveEndDateEditable;
        private string _wageScaleStatus;
        private bool _isCurrentSeniorityRecord;
        private bool _isDateOVerride;
        /// <summary>
        /// The only use in this class is in Cleanup, which nulls it so this row stops referencing
        /// the group header.
        /// </summary>
        private WageSplitPayScaleGroupHeaderViewModel _groupKey;

        #region Wrapped Properties

        /// <summary>
        /// Property RankId
        /// </summary>
        public string RankId
        {
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals treats two nulls as equal, so assigning null over null neither
                    // writes nor marks the wrapper dirty.
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when nothing
                    // changed.
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// Property PayscaleHeaderId
        /// </summary>
        public string PayscaleHeaderId
        {
            get { return Entity != null ? Entity.PayscaleHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleHeaderId, value))
                    {
                        Entity.PayscaleHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleHeaderId);
                }
            }
        }
        /// <summary>
        /// Property PayscaleItemId
        /// </summary>
        public string PayscaleItemId
        {
            get { return Entity != null ? Entity.PayscaleItemId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleItemId, value))
                    {
                        Entity.PayscaleItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleItemId);
                }
            }
        }
        /// <summary>
        /// Property RankDescription
        /// </summary>
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// Property SeniorityYear
        /// </summary>
        public int SeniorityYear
        {
            // Reads 0 with no entity, which is the same as a stored seniority of 0.
            get { return Entity != null ? Entity.SeniorityYear : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityYear, value))
                    {
                        Entity.SeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }
        
        /// <summary>
        /// Property ContractPayscaleMapId
        /// </summary>
        public string ContractPayscaleMapId
        {
            get { return Entity != null ? Entity.ContractPayscaleMapId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractPayscaleMapId, value))
                    {
                        Entity.ContractPayscaleMapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractPayscaleMapId);
                }
            }
        }
        /// <summary>
        /// Property ContractPayscaleMapRemarks
        /// </summary>
        public string ContractPayscaleMapRemarks
        {
            get { return Entity != null ? Entity.ContractPayscaleMapRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractPayscaleMapRemarks, value))
                    {
                        Entity.ContractPayscaleMapRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractPayscaleMapRemarks);
                }
            }
        }
        /// <summary>
        /// Property ContractPayscaleMapStartDate
        /// </summary>
        public DateTime? ContractPayscaleMapStartDate
        {
          
            // Null means either no entity or no effective date. Both cases fail the blank check in
            // AddValidationRules.
            get { return Entity == null ? default(DateTime?) : Entity.ContractPayscaleMapStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractPayscaleMapStartDate, value))
                    {
                        Entity.ContractPayscaleMapStartDate = value;
                        AddConditionalIsDirty();
                        // Fires ValueChanged only on a real change and before the PropertyChanged
                        // for this property, so ValueChanged handlers already see the new value
                        // stored.
                        OnContractPayscaleMapStartDateChanged();
                    }
                    RaisePropertyChanged(() => ContractPayscaleMapStartDate);
                }
            }
        }
        private void OnContractPayscaleMapStartDateChanged()
        {
            // When nobody has subscribed, date edits are simply not reported through this event.
            if (ValueChanged != null)
            {
                // The argument carries the property name, so one handler can tell which of the two
                // map dates changed.
                ValueChanged.Invoke(this, new PropertyChangedEventArgs(nameof(ContractPayscaleMapStartDate)));
            }
        }
        /// <summary>
        /// Property ContractPayscaleMapEndDate
        /// </summary>
        public DateTime? ContractPayscaleMapEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ContractPayscaleMapEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractPayscaleMapEndDate, value))
                    {
                        Entity.ContractPayscaleMapEndDate = value;
                        AddConditionalIsDirty();
                        // The same ordering as the start date: ValueChanged first, then
                        // PropertyChanged.
                        OnContractPayscaleMapEndDateChanged();
                    }
                    RaisePropertyChanged(() => ContractPayscaleMapEndDate);
                }
            }
        }

        /// <summary>
        /// Property IsPayscaleSelected
        /// </summary>
        public bool IsPayscaleSelected
        {
            // Selection is stored on the entity itself, so ticking a pay scale counts as an edit
            // and marks the wrapper dirty.
            get { return Entity != null ? Entity.IsPayscaleSelected : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPayscaleSelected, value))
                    {
                        Entity.IsPayscaleSelected = value;
                        AddConditionalIsDirty();
                       
                    }
                    RaisePropertyChanged(() => IsPayscaleSelected);
                }
            }
        }
        public bool IsPersonalised
        {
            // Reads false with no entity. The setter follows the same write, dirty-mark and notify
            // pattern.
            get { return Entity != null ? Entity.IsPersonalised : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPersonalised, value))
                    {
                        Entity.IsPersonalised = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => IsPersonalised);
                }
            }
        }
        public int RankSequenceNumber
        {
            // Reads 0 with no entity.
            get { return Entity != null ? Entity.RankSequenceNumber : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }


        public decimal? SeniorityAllowance
        {
            // Nullable, so null covers both a missing entity and an absent amount.
            get { return Entity != null ? Entity.SeniorityAllowance : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityAllowance, value))
                    {
                        Entity.SeniorityAllowance = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => SeniorityAllowance);
                }
            }
        }
        /// <summary>
        /// Property PayscaleName
        /// </summary>
		public string PayscaleName
        {
            // Reads null with no entity.
            get { return Entity != null ? Entity.PayscaleName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleName, value))
                    {
                        Entity.PayscaleName = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => PayscaleName);
                }
            }
        }
        /// <summary>
        /// Property PayscaleCount
        /// </summary>
		public int PayscaleCount
        {
            // Reads 0 with no entity. The stored count changes only when this setter or other code
            // writes it; nothing here recounts it.
            get { return Entity != null ? Entity.PayscaleCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleCount, value))
                    {
                        Entity.PayscaleCount = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => PayscaleCount);
                }
            }
        }

        public string PayscaleHeaderDescription
        {
            get { return Entity != null ? Entity.PayscaleHeaderDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleHeaderDescription, value))
                    {
                        Entity.PayscaleHeaderDescription = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => PayscaleHeaderDescription);
                }
            }
        }
        public string ConditionOfServiceContractId
        {
            get { return Entity != null ? Entity.ConditionOfServiceContractId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionOfServiceContractId, value))
                    {
                        Entity.ConditionOfServiceContractId = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => ConditionOfServiceContractId);
                }
            }
        }

        public int SeniorityType
        {
            // A plain int kept on the entity. This class attaches no meaning to its values.
            get { return Entity != null ? Entity.SeniorityType : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityType, value))
                    {
                        Entity.SeniorityType = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => SeniorityType);
                }
            }
        }

        public string PsnName
        {
            // Reads null with no entity.
            get { return Entity != null ? Entity.PsnName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsnName, value))
                    {
                        Entity.PsnName = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => PsnName);
                }
            }
        }
        private void OnContractPayscaleMapEndDateChanged()
        {
            // Reports only a real change to the end date, carrying its property name.
            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, new PropertyChangedEventArgs(nameof(ContractPayscaleMapEndDate)));
            }
        }
        /// <summary>
        /// Separate from PropertyChanged. Only the two map date setters raise it, and only when the
        /// stored date actually changes.
        /// </summary>
        public event PropertyChangedEventHandler ValueChanged;
        /// <summary>
        /// Add validation rules
        /// </summary>
        private void AddValidationRules()
        {
            
                AddPropertyValidation(() => ContractPayscaleMapStartDate, () =>
                {
                    // Blank is checked first, so a missing start date shows this message even when
                    // IsDateOverride is set. For example, IsDateOverride true with no start gives
                    // the blank message, and with a start set gives the overlap message.
                    if (!ContractPayscaleMapStartDate.HasValue)
                    {
                        return "Effective date cannot be blank.";
                    }
                    else if (IsDateOverride && ContractPayscaleMapStartDate.HasValue)
                    {
                        return "Wage scale Date overlaps";
                    }
                    else
                        return null;



                });

            // The end date may be blank: a null end never gets a message, even when IsDateOverride
            // is set. No ordering between start and end is checked in either rule.
            AddPropertyValidation(() => ContractPayscaleMapEndDate, () =>
            {
                if (IsDateOverride && ContractPayscaleMapEndDate.HasValue)
                {
                    return "Wage scale Date overlaps";
                }
                else
                    return null;



            });
        }

        #endregion Wrapped Properties
        /// <summary>
        /// CleanUp
        /// </summary>
        public override void Cleanup()
        {
            // Drops the group header reference so this row no longer points at it after cleanup.
            if (_groupKey != null)
            {
                _groupKey = null;
            }

            if(ValueChanged != null)
            {
                // Each subscriber is removed, then the field is cleared, so later date edits
                // report nothing.
                foreach(PropertyChangedEventHandler handler in ValueChanged.GetInvocationList())
                {
                    ValueChanged -= handler;
                }

                ValueChanged = null;
            }

            // Base cleanup runs after this class's own references are released.
            base.Cleanup();
        }


        /// <summary>
        /// Persisted on the entity and read by both date rules. Changing it notifies only
        /// IsDateOverride, not the two date properties whose messages depend on it.
        /// </summary>
        public bool IsDateOverride
        {
            get { return Entity != null ? Entity.IsDateOverride : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Compares booleans by value. The dirty mark and write happen only when the
                    // flag actually flips.
                    if (!object.Equals(Entity.IsDateOverride, value))
                    {
                        Entity.IsDateOverride = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDateOverride);
                }
            }
        }
    }

}
