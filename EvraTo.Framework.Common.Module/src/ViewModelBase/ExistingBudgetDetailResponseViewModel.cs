/*
 * Wraps an ExistingBudgetDetailResponse entity for binding. Account fields, a parent id, a
 * sequence number, a posting flag and a set of total, adjustment and quarterly amount and
 * percentage values are exposed as pass-through properties. A Children list of the same view model
 * type lets rows be arranged as a tree. Each entity property uses the same guard: with no Entity,
 * reads give the default and writes are ignored; an equal value skips AddConditionalIsDirty;
 * PropertyChanged fires on every set that reaches an existing Entity. Children lives only in the
 * view model, not in the entity, so changing it never touches the entity's dirty state, and
 * Cleanup empties and drops the list before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.ExistingBudgetDetailResponse>;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExistingBudgetDetailResponseViewModel : BaseEntityWrapper<ExistingBudgetDetailResponse>
    {
        /// <summary>
        /// Hands the base a new, empty ExistingBudgetDetailResponse to wrap instead of taking one
        /// from the caller.
        /// </summary>
        public ExistingBudgetDetailResponseViewModel()
            : base(new ExistingBudgetDetailResponse())
        {

        }

        /// <summary>
        /// Also starts from a new, empty entity. The navigation context and the two flags go
        /// straight to the base, and the fourth base argument is fixed to true whatever the caller
        /// passes.
        /// </summary>
        public ExistingBudgetDetailResponseViewModel(INavigationContext context, bool isNavigationAvail, bool isInit)
            : base(new ExistingBudgetDetailResponse(), context, isNavigationAvail, true, isInit)
        {

        }

        #region Type Safe Getter Setter

        /// <summary>
        /// Backing store for Children; it stays null until something assigns it, and Cleanup sets
        /// it back to null.
        /// </summary>
        private List<ExistingBudgetDetailResponseViewModel> _children;

        private bool _hasChildren;

        /// <summary>
        /// Clears the list before dropping the reference, so any other holder of the same list
        /// instance also sees it empty. The nulling goes through the Children setter, so a
        /// PropertyChanged for Children is raised before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Children != null)
            {
                Children.Clear();
                Children = null;
            }
            base.Cleanup();
        }

        #endregion

        public string AccountCode
        {
            // A null Entity yields null here, and a set made at that time is discarded with no
            // notification.
            get { return Entity != null ? Entity.AccountCode : default(string); }

            set
            {
                if (Entity != null)
                {
                    // Null and empty string are different values to object.Equals, so moving
                    // between them writes the entity and marks it dirty.
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        public string AccountCodeDescription
        {
            get { return Entity != null ? Entity.AccountCodeDescription : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }
        public string ParentId
        {
            get { return Entity != null ? Entity.ParentId : default(string); }

            set
            {
                if (Entity != null)
                {
                    // ParentId is a plain entity value. No code in this class ties it to the
                    // Children list, so setting one leaves the other as it was.
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentId);
                }
            }
        }
        public int ChdSequenceNumber
        {
            get { return Entity != null ? Entity.ChdSequenceNumber : default(int); }

            set
            {
                if (Entity != null)
                {
                    // A boxed int comparison: writing the same sequence number again, for example
                    // 2 over 2, raises PropertyChanged but does not mark the entity dirty.
                    if (!object.Equals(Entity.ChdSequenceNumber, value))
                    {
                        Entity.ChdSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChdSequenceNumber);
                }
            }
        }
        public bool IsPosting
        {
            get { return Entity != null ? Entity.IsPosting : default(bool); }

            set
            {
                if (Entity != null)
                {
                    // A bool is compared by value, so toggling false to true writes and marks
                    // dirty, while setting true over true only raises the notification.
                    if (!object.Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsPosting);
                }
            }
        }
        public decimal DailyAmount
        {
            get { return Entity != null ? Entity.DailyAmount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares decimals numerically and ignores scale. Setting 1.00
                    // over 1.0 is therefore treated as unchanged: the entity keeps 1.0, nothing is
                    // marked dirty, and PropertyChanged still fires.
                    if (!object.Equals(Entity.DailyAmount, value))
                    {
                        Entity.DailyAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DailyAmount);
                }
            }
        }
        public decimal MonthlyAmount
        {
            get { return Entity != null ? Entity.MonthlyAmount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MonthlyAmount, value))
                    {
                        Entity.MonthlyAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MonthlyAmount);
                }
            }
        }
        public decimal BudgetTotalAmount
        {
            get { return Entity != null ? Entity.BudgetTotalAmount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetTotalAmount, value))
                    {
                        // The total, the final total and AdjustmentAmount are stored
                        // independently. Nothing here derives one from the others, so changing the
                        // adjustment leaves both totals untouched.
                        Entity.BudgetTotalAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetTotalAmount);
                }
            }
        }
        public decimal BudgetFinalTotalAmount
        {
            get { return Entity != null ? Entity.BudgetFinalTotalAmount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetFinalTotalAmount, value))
                    {
                        Entity.BudgetFinalTotalAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetFinalTotalAmount);
                }
            }
        }
        public decimal AdjustmentAmount
        {
            get { return Entity != null ? Entity.AdjustmentAmount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentAmount, value))
                    {
                        Entity.AdjustmentAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AdjustmentAmount);
                }
            }
        }
        /// <summary>
        /// The four quarter amounts and four quarter percentages are separate entity values. No
        /// code here keeps them in step with each other or with the totals, so a caller that
        /// changes one gets no automatic update of the rest.
        /// </summary>
        public decimal Quarter1Amount
        {
            get { return Entity != null ? Entity.Quarter1Amount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter1Amount, value))
                    {
                        Entity.Quarter1Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter1Amount);
                }
            }
        }
        public decimal Quarter2Amount
        {
            get { return Entity != null ? Entity.Quarter2Amount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter2Amount, value))
                    {
                        Entity.Quarter2Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter2Amount);
                }
            }
        }
        public decimal Quarter3Amount
        {
            get { return Entity != null ? Entity.Quarter3Amount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter3Amount, value))
                    {
                        Entity.Quarter3Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter3Amount);
                }
            }
        }
        public decimal Quarter4Amount
        {
            get { return Entity != null ? Entity.Quarter4Amount : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter4Amount, value))
                    {
                        Entity.Quarter4Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter4Amount);
                }
            }
        }
        /// <summary>
        /// The same numeric comparison applies, so 25 and 25.00 count as equal and no dirty mark is
        /// made.
        /// </summary>
        public decimal Quarter1Percentage
        {
            get { return Entity != null ? Entity.Quarter1Percentage : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter1Percentage, value))
                    {
                        Entity.Quarter1Percentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter1Percentage);
                }
            }
        }
        public decimal Quarter2Percentage
        {
            get { return Entity != null ? Entity.Quarter2Percentage : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter2Percentage, value))
                    {
                        Entity.Quarter2Percentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter2Percentage);
                }
            }
        }
        public decimal Quarter3Percentage
        {
            get { return Entity != null ? Entity.Quarter3Percentage : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter3Percentage, value))
                    {
                        Entity.Quarter3Percentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter3Percentage);
                }
            }
        }
        public decimal Quarter4Percentage
        {
            get { return Entity != null ? Entity.Quarter4Percentage : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quarter4Percentage, value))
                    {
                        Entity.Quarter4Percentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Quarter4Percentage);
                }
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same list is
        /// assigned again, but never calls AddConditionalIsDirty. Adding to or removing from the
        /// existing List raises nothing, because List&lt;T&gt; has no change notification of its
        /// own.
        /// </summary>
        public List<ExistingBudgetDetailResponseViewModel> Children
        {
            get { return _children; }
            set
            {
                _children = value;
                RaisePropertyChanged(() => Children);
            }
        }
    }
}
