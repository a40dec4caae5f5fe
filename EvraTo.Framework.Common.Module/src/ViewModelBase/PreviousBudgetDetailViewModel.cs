/*
 * Wraps a PreviousBudgetDetail entity so a view can bind to its fields and see them change, and
 * keeps two variance figures that exist only on the wrapper. Nearly every property reads through
 * to the wrapped Entity and writes back to it with the same guarded setter. A change to any of the
 * four budget or actual totals runs an On…Changed hook. The hook turns a null total into zero and
 * then recomputes TotalVarianceAmount or TotalVarianceForAccCodeAmount as actual minus budget. The
 * variance values are held in private fields rather than on the entity, so setting them does not
 * touch the entity or the dirty flag.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Budget;
    using EvraTo.Framework.Common.ViewModel;

    public partial class PreviousBudgetDetailViewModel : BaseEntityWrapper<PreviousBudgetDetail>
    {
        /// <summary>
        /// Starts with a fresh, empty PreviousBudgetDetail, so Entity is non-null and every setter
        /// below takes effect straight away.
        /// </summary>
        public PreviousBudgetDetailViewModel() : base(new PreviousBudgetDetail())
        {
        }

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern: read through Entity, and on write
        /// update Entity, mark dirty only on a real change, then raise the change notification.
        /// </summary>
        public string BudgetOrVesselId
        {
            // When no entity is wrapped, reads return null, or default(T) for value types, instead
            // of throwing.
            get { return Entity == null ? null : Entity.BudgetOrVesselId; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares by value, so assigning the same string again leaves
                    // the dirty flag alone.
                    if (!Equals(Entity.BudgetOrVesselId, value))
                    {
                        Entity.BudgetOrVesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, which lets the
                    // view re-read the current entity value.
                    RaisePropertyChanged(() => BudgetOrVesselId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity == null ? null : Entity.AccountCode; }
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

        public string BidRequestOrIMONumber
        {
            get { return Entity == null ? null : Entity.BidRequestOrIMONumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidRequestOrIMONumber, value))
                    {
                        Entity.BidRequestOrIMONumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestOrIMONumber);
                }
            }
        }

        public int Year
        {
            get { return Entity == null ? default(int) : Entity.Year; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Year, value))
                    {
                        Entity.Year = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Year);
                }
            }
        }

        /// <summary>
        /// For decimal? the boxed comparison uses decimal equality, so 1.0 and 1.00 count as equal
        /// and don't mark the entity dirty.
        /// </summary>
        public decimal? Month
        {
            get { return Entity == null ? default(decimal?) : Entity.Month; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Month, value))
                    {
                        Entity.Month = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Month);
                }
            }
        }

        public string BudgetOrVesselName
        {
            get { return Entity == null ? null : Entity.BudgetOrVesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOrVesselName, value))
                    {
                        Entity.BudgetOrVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOrVesselName);
                }
            }
        }

        public string ClientName
        {
            get { return Entity == null ? null : Entity.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// One of four totals whose setter also runs a hook that recomputes a variance. The order
        /// is: update the entity, mark dirty, run the hook, then notify.
        /// </summary>
        public decimal? TotalBudgetAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalBudgetAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalBudgetAmount, value))
                    {
                        Entity.TotalBudgetAmount = value;
                        AddConditionalIsDirty();
                        // Runs only when the value actually changed, so setting the same total
                        // again does not recompute the variance.
                        OnTotalBudgetAmountChanged();
                    }
                    RaisePropertyChanged(() => TotalBudgetAmount);
                }
            }
        }

        /// <summary>
        /// Account-code level budget total. It feeds TotalVarianceForAccCodeAmount rather than
        /// TotalVarianceAmount.
        /// </summary>
        public decimal? TotalBudgetForAccCodeAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalBudgetForAccCodeAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalBudgetForAccCodeAmount, value))
                    {
                        Entity.TotalBudgetForAccCodeAmount = value;
                        AddConditionalIsDirty();
                        OnTotalBudgetForAccCodeAmountChanged();
                    }
                    RaisePropertyChanged(() => TotalBudgetForAccCodeAmount);
                }
            }
        }

        /// <summary>
        /// Overall actual total, paired with TotalBudgetAmount to produce TotalVarianceAmount.
        /// </summary>
        public decimal? TotalActualAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalActualAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalActualAmount, value))
                    {
                        Entity.TotalActualAmount = value;
                        AddConditionalIsDirty();
                        OnTotalActualAmountChanged();
                    }
                    RaisePropertyChanged(() => TotalActualAmount);
                }
            }
        }

        /// <summary>
        /// Account-code level actual total, paired with TotalBudgetForAccCodeAmount.
        /// </summary>
        public decimal? TotalActualForAccCodeAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalActualForAccCodeAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalActualForAccCodeAmount, value))
                    {
                        Entity.TotalActualForAccCodeAmount = value;
                        AddConditionalIsDirty();
                        OnTotalActualForAccCodeAmountChanged();
                    }
                    RaisePropertyChanged(() => TotalActualForAccCodeAmount);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string BGH_Id
        {
            get { return Entity == null ? null : Entity.BGH_Id; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BGH_Id, value))
                    {
                        Entity.BGH_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BGH_Id);
                }
            }
        }

        public string COY_Id
        {
            get { return Entity == null ? null : Entity.COY_Id; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.COY_Id, value))
                    {
                        Entity.COY_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COY_Id);
                }
            }
        }
        public DateTime ReportHeaderDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ReportHeaderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportHeaderDate, value))
                    {
                        Entity.ReportHeaderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportHeaderDate);
                }
            }
        }

        public string BudgetOffice
        {
            get { return Entity == null ? null : Entity.BudgetOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOffice, value))
                    {
                        Entity.BudgetOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOffice);
                }
            }
        }

        /// <summary>
        /// Backing value for TotalVarianceAmount. It is set only through the variance setters,
        /// never from the entity.
        /// </summary>
        decimal _totalVarianceAmount;

        decimal _totalVarianceForAccCodeAmount;

        #endregion

        #region Methods

        /// <summary>
        /// Assigning null to TotalBudgetAmount re-enters its setter with 0. That inner call marks
        /// dirty and computes the variance, and this outer call then computes it again, so a null
        /// input sends the change notifications twice.
        /// </summary>
        private void OnTotalBudgetAmountChanged()
        {
            // Keeps the stored total non-null, so a cleared field reads back as 0 rather than
            // empty.
            if (!TotalBudgetAmount.HasValue) TotalBudgetAmount = 0;
            ChangeTotalVarianceAmount();
        }

        private void OnTotalBudgetForAccCodeAmountChanged()
        {
            if (!TotalBudgetForAccCodeAmount.HasValue) TotalBudgetForAccCodeAmount = 0;
            ChangeTotalVarianceForAccCodeAmount();
        }

        /// <summary>
        /// Same as the budget hook, but for the overall actual total. Both hooks feed the one
        /// TotalVarianceAmount.
        /// </summary>
        private void OnTotalActualAmountChanged()
        {
            if (!TotalActualAmount.HasValue) TotalActualAmount = 0;
            ChangeTotalVarianceAmount();
        }

        private void OnTotalActualForAccCodeAmountChanged()
        {
            if (!TotalActualForAccCodeAmount.HasValue) TotalActualForAccCodeAmount = 0;
            ChangeTotalVarianceForAccCodeAmount();
        }
        /// <summary>
        /// Variance is actual minus budget. For example, actual 1200 and budget 1000 give 200, and
        /// actual 1200 and budget 1500 give -300.
        /// </summary>
        private void ChangeTotalVarianceAmount()
        {
            // If actual is null the result is 0. If only budget is null, the lifted subtraction
            // yields null and ?? turns it into 0.
            TotalVarianceAmount = TotalActualAmount != null ? (TotalActualAmount - TotalBudgetAmount) ?? decimal.Zero : decimal.Zero;
        }

        private void ChangeTotalVarianceForAccCodeAmount()
        {
            // Same rule at account-code level: actual 800 and budget 500 give 300, and a missing
            // actual gives 0.
            TotalVarianceForAccCodeAmount = TotalActualForAccCodeAmount != null ? (TotalActualForAccCodeAmount - TotalBudgetForAccCodeAmount) ?? decimal.Zero : decimal.Zero;
        }

        #endregion
        /// <summary>
        /// Derived value with no entity field behind it. Setting it never marks the entity dirty,
        /// and it notifies on every assignment.
        /// </summary>
        public decimal TotalVarianceAmount
        {
            get { return _totalVarianceAmount; }
            set
            {
                _totalVarianceAmount = value;
                RaisePropertyChanged(() => TotalVarianceAmount);
            }
        }

        /// <summary>
        /// Account-code counterpart of TotalVarianceAmount, with the same notify-only setter.
        /// </summary>
        public decimal TotalVarianceForAccCodeAmount
        {
            get { return _totalVarianceForAccCodeAmount; }
            set
            {
                _totalVarianceForAccCodeAmount = value;
                RaisePropertyChanged(() => TotalVarianceForAccCodeAmount);
            }
        }
    }
}
