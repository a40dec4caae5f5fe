/*
 * Reads and writes five text values of a BkBatchProDetails record straight through to the entity
 * held by the base wrapper, so no value is stored in this part of the class. Getters and setters
 * share only that Entity, and the date properties in the other part of the class work on the same
 * object. Constructors either wrap a supplied record or create a fresh one. The shorter forms
 * forward to the fuller ones with isStartMarkingDirty set to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps one bank batch processing record. Setters do nothing while Entity is null, mark dirty
    /// only on a real change, and raise PropertyChanged on every assignment.
    /// </summary>
    public partial class BkBatchProDetailsViewModel : BaseEntityWrapper<BkBatchProDetails>
    {
        public string BatchNo
        {
            get
            {
                // Reads null when no entity is wrapped, so a bound field shows empty instead of
                // throwing.
                return this.Entity?.BatchNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by value with ordinal rules, so null and an
                    // empty string count as different and swapping one for the other marks the
                    // record dirty.
                    if (!Object.Equals(this.Entity.BatchNo, value))
                    {
                        this.Entity.BatchNo = value;
                        // The entity already holds the new value when AddConditionalIsDirty runs.
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BatchNo);
                }
            }
        }

        public string BatchStatus
        {
            get
            {
                return this.Entity?.BatchStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BatchStatus, value))
                    {
                        this.Entity.BatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BatchStatus);
                }
            }
        }

        public string BatchProFailedReason
        {
            get
            {
                return this.Entity?.BatchProFailedReason;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BatchProFailedReason, value))
                    {
                        this.Entity.BatchProFailedReason = value;
                        AddConditionalIsDirty();
                    }
                    // Setting the failure reason to the text it already has leaves the dirty state
                    // alone and only refreshes the binding.
                    this.RaisePropertyChanged(() => BatchProFailedReason);
                }
            }
        }

        public string BatchProcReqBy
        {
            get
            {
                return this.Entity?.BatchProcReqBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BatchProcReqBy, value))
                    {
                        this.Entity.BatchProcReqBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BatchProcReqBy);
                }
            }
        }

        public string BankName
        {
            get
            {
                return this.Entity?.BankName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BankName, value))
                    {
                        this.Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    // The notice names BankName through an expression rather than a string, so
                    // renaming the property carries into the notice.
                    this.RaisePropertyChanged(() => BankName);
                }
            }
        }

        /// <summary>
        /// Passing true here means a wrapper over an existing record marks dirty from the start
        /// unless the three-argument form is called with false.
        /// </summary>
        public BkBatchProDetailsViewModel(BkBatchProDetails entity, INavigationContext context) : this(entity, context, true) { }

        public BkBatchProDetailsViewModel(BkBatchProDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Chains to the creating overload with isStartMarkingDirty true, so a new empty record is
        /// wrapped.
        /// </summary>
        public BkBatchProDetailsViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Builds a new BkBatchProDetails and passes true to the base, whereas the entity overload
        /// passes false.
        /// </summary>
        public BkBatchProDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BkBatchProDetails(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Calls only the base parameterless constructor and sets nothing itself.
        /// </summary>
        public BkBatchProDetailsViewModel()
        {
        }
    }
}
