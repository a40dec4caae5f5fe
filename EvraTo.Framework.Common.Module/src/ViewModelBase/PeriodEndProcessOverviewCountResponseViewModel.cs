/*
 * Wraps a period-end overview count response so a screen can bind to it. Each count property reads
 * from the wrapped entity and writes changes back to it, while four group totals live in private
 * fields of this class. The two-argument constructor first runs the three-argument one, which
 * hands the entity to the base wrapper, and only then fills the totals from the entity's counts.
 * The totals are never written to the entity, and setting them never marks the record dirty.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PeriodEndProcessOverviewCountResponseViewModel : BaseEntityWrapper<PeriodEndProcessOverviewCountResponse>
    {
        /// <summary>
        /// These totals are backing fields worked out once in the constructor from the entity's
        /// counts. They are not kept in step when a single count setter changes afterwards.
        /// </summary>
        private int _controllerTotalCount;
        /// <summary>
        /// Read and written only through ExchangeRevalTotalCount, like the other total fields, so
        /// each total stays at zero until its property setter runs.
        /// </summary>
        private int _exchangeRevalTotalCount;
        private int _rollAndClearTotalCount;
        private int _accrualTotalCount;

        /// <summary>
        /// Same setter rule as the other screen models: the entity is changed and marked dirty only
        /// on a different value, and the change notice is raised whenever an entity is present.
        /// </summary>
        public int ControllerOneMonthCount
        {
            // Returns zero when no entity is wrapped, so a missing entity looks the same as an
            // empty bucket.
            get => Entity == null ? default(int) : Entity.ControllerOneMonthCount;
            // A value equal to the stored count leaves the dirty state alone but still raises the
            // change notice.
            set
            {
                // With no entity the assignment is dropped: nothing is stored and no notice is
                // raised.
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so assigning 5 over a stored 5
                    // skips the write.
                    if (!Object.Equals(Entity.ControllerOneMonthCount, value))
                    {
                        Entity.ControllerOneMonthCount = value;
                        // Reached only on a real change, so assigning the same value again does
                        // not call it again.
                        AddConditionalIsDirty();
                    }

                    // Sits outside the inequality check, which is why bound controls refresh even
                    // on an unchanged value.
                    RaisePropertyChanged(() => ControllerOneMonthCount);
                }
            }
        }

        /// <summary>
        /// Editing this count does not change ControllerTotalCount, which keeps the value worked
        /// out in the constructor unless it is set directly.
        /// </summary>
        public int ControllerThreeMonthsCount
        {
            get => Entity == null ? default(int) : Entity.ControllerThreeMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ControllerThreeMonthsCount, value))
                    {
                        Entity.ControllerThreeMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ControllerThreeMonthsCount);
                }
            }
        }
        public int ControllerSixMonthsCount
        {
            get => Entity == null ? default(int) : Entity.ControllerSixMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ControllerSixMonthsCount, value))
                    {
                        Entity.ControllerSixMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ControllerSixMonthsCount);
                }
            }
        }
        /// <summary>
        /// The no-date bucket is one of the four terms in ControllerTotalCount, next to the one-,
        /// three- and six-month counts.
        /// </summary>
        public int ControllerNoDateCount
        {
            get => Entity == null ? default(int) : Entity.ControllerNoDateCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ControllerNoDateCount, value))
                    {
                        Entity.ControllerNoDateCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ControllerNoDateCount);
                }
            }
        }


        /// <summary>
        /// Roll-and-clear has a twelve-month bucket where the controller and revaluation groups
        /// have a no-date bucket, so its total sums a different set of four counts.
        /// </summary>
        public int RollAndClearOneMonthCount
        {
            get => Entity == null ? default(int) : Entity.RollAndClearOneMonthCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RollAndClearOneMonthCount, value))
                    {
                        Entity.RollAndClearOneMonthCount = value;
                        AddConditionalIsDirty();
                    }

                    // Only this count's own notice is raised, not one for RollAndClearTotalCount,
                    // so a displayed total does not move when a bucket is edited.
                    RaisePropertyChanged(() => RollAndClearOneMonthCount);
                }
            }
        }
        public int RollAndClearThreeMonthsCount
        {
            get => Entity == null ? default(int) : Entity.RollAndClearThreeMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RollAndClearThreeMonthsCount, value))
                    {
                        Entity.RollAndClearThreeMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollAndClearThreeMonthsCount);
                }
            }
        }
        public int RollAndClearSixMonthsCount
        {
            get => Entity == null ? default(int) : Entity.RollAndClearSixMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RollAndClearSixMonthsCount, value))
                    {
                        Entity.RollAndClearSixMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollAndClearSixMonthsCount);
                }
            }
        }

        /// <summary>
        /// Only the roll-and-clear group has this bucket, and it is the fourth term of
        /// RollAndClearTotalCount.
        /// </summary>
        public int RollAndClearTwelveMonthsCount
        {
            get => Entity == null ? default(int) : Entity.RollAndClearTwelveMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RollAndClearTwelveMonthsCount, value))
                    {
                        Entity.RollAndClearTwelveMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollAndClearTwelveMonthsCount);
                }
            }
        }


        /// <summary>
        /// The revaluation group has the same four-bucket shape as the controller group: one, three
        /// and six months plus a no-date bucket.
        /// </summary>
        public int ExchangeRevalOneMonthCount
        {
            get => Entity == null ? default(int) : Entity.ExchangeRevalOneMonthCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExchangeRevalOneMonthCount, value))
                    {
                        Entity.ExchangeRevalOneMonthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExchangeRevalOneMonthCount);
                }
            }
        }
        public int ExchangeRevalThreeMonthsCount
        {
            get => Entity == null ? default(int) : Entity.ExchangeRevalThreeMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExchangeRevalThreeMonthsCount, value))
                    {
                        Entity.ExchangeRevalThreeMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExchangeRevalThreeMonthsCount);
                }
            }
        }
        public int ExchangeRevalSixMonthsCount
        {
            get => Entity == null ? default(int) : Entity.ExchangeRevalSixMonthsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExchangeRevalSixMonthsCount, value))
                    {
                        Entity.ExchangeRevalSixMonthsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExchangeRevalSixMonthsCount);
                }
            }
        }

        /// <summary>
        /// Included in ExchangeRevalTotalCount, so items with no date still count toward the
        /// revaluation total.
        /// </summary>
        public int ExchangeRevalNoDateCount
        {
            get => Entity == null ? default(int) : Entity.ExchangeRevalNoDateCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExchangeRevalNoDateCount, value))
                    {
                        Entity.ExchangeRevalNoDateCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExchangeRevalNoDateCount);
                }
            }
        }
        /// <summary>
        /// The accrual counts have no age buckets. This one is one of the three terms summed into
        /// AccrualTotalCount.
        /// </summary>
        public int PoAccrualCount
        {
            get => Entity == null ? default(int) : Entity.PoAccrualCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PoAccrualCount, value))
                    {
                        Entity.PoAccrualCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PoAccrualCount);
                }
            }
        }
        /// <summary>
        /// Second of the three terms of AccrualTotalCount, next to the PO and other accrual counts.
        /// </summary>
        public int InvoiceOrderAccrualCount
        {
            get => Entity == null ? default(int) : Entity.InvoiceOrderAccrualCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceOrderAccrualCount, value))
                    {
                        Entity.InvoiceOrderAccrualCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceOrderAccrualCount);
                }
            }
        }

        /// <summary>
        /// Third term of AccrualTotalCount. With PO 3, invoice 5 and other 2 the constructor stores
        /// 10.
        /// </summary>
        public int OtherAccrualCount
        {
            get => Entity == null ? default(int) : Entity.OtherAccrualCount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtherAccrualCount, value))
                    {
                        Entity.OtherAccrualCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OtherAccrualCount);
                }
            }
        }

        /// <summary>
        /// Takes the context first and passes the entity first to the other constructor, with false
        /// as its third argument. The totals are set only when entity is not null, so with a null
        /// entity they keep the default of zero.
        /// </summary>
        public PeriodEndProcessOverviewCountResponseViewModel(INavigationContext context, PeriodEndProcessOverviewCountResponse entity) : this(entity, context, false)
        {
            // With a null entity the base also wraps null, so every count getter returns zero and
            // the totals stay at their zero defaults, which keeps the screen showing zeros
            // throughout.
            if (entity != null)
            {
                // Sums all four controller age buckets, so counts of 2, 3, 1 and 4 give 10. The
                // ints are added without a checked context, so a very large sum would wrap rather
                // than throw.
                ControllerTotalCount = entity.ControllerNoDateCount +
                                        entity.ControllerSixMonthsCount +
                                        entity.ControllerOneMonthCount +
                                        entity.ControllerThreeMonthsCount;

                // Sums the four revaluation buckets, including no-date, so the order of the terms
                // does not matter to the result.
                ExchangeRevalTotalCount = entity.ExchangeRevalSixMonthsCount +
                                          entity.ExchangeRevalNoDateCount +
                                          entity.ExchangeRevalOneMonthCount +
                                          entity.ExchangeRevalThreeMonthsCount;

                // Sums the one-, three-, six- and twelve-month roll-and-clear buckets. No no-date
                // count exists for this group.
                RollAndClearTotalCount = entity.RollAndClearOneMonthCount +
                                         entity.RollAndClearSixMonthsCount +
                                         entity.RollAndClearThreeMonthsCount +
                                         entity.RollAndClearTwelveMonthsCount;

                // The accrual total is the sum of the invoice, other and PO accrual counts, for
                // example 5 + 2 + 3 = 10.
                AccrualTotalCount =  entity.InvoiceOrderAccrualCount +
                                     entity.OtherAccrualCount +
                                     entity.PoAccrualCount;
            }
        }

        /// <summary>
        /// Unlike the count properties, this setter has no equality check and no dirty marking,
        /// because the value lives only in this class and not in the entity.
        /// </summary>
        public int ControllerTotalCount
        {
            get { return _controllerTotalCount; }
            set
            {
                // The field is written directly, so the constructor's assignment also raises a
                // notice each time it runs.
                _controllerTotalCount = value;
                RaisePropertyChanged(() => ControllerTotalCount);
            }
        }

        /// <summary>
        /// Revaluation total, set once from the entity's four revaluation buckets when the
        /// two-argument constructor is used.
        /// </summary>
        public int ExchangeRevalTotalCount
        {
            get { return _exchangeRevalTotalCount; }
            set
            {
                // Any assignment replaces the stored total outright; nothing checks it against the
                // current bucket counts.
                _exchangeRevalTotalCount = value;
                RaisePropertyChanged(() => ExchangeRevalTotalCount);
            }
        }

        /// <summary>
        /// Roll-and-clear total, built from the one-, three-, six- and twelve-month counts rather
        /// than a no-date count.
        /// </summary>
        public int RollAndClearTotalCount
        {
            get { return _rollAndClearTotalCount; }
            set
            {
                _rollAndClearTotalCount = value;
                RaisePropertyChanged(() => RollAndClearTotalCount);
            }
        }

        /// <summary>
        /// Total of the three accrual counts, set by the constructor and otherwise changed only by
        /// an outside assignment.
        /// </summary>
        public int AccrualTotalCount
        {
            get { return _accrualTotalCount; }
            set
            {
                _accrualTotalCount = value;
                RaisePropertyChanged(() => AccrualTotalCount);
            }
        }

        /// <summary>
        /// Passes the entity and context to the base with false before isStartMarkingDirty and true
        /// after it, as the existing-entity constructors of the accrual detail wrapper do. Called
        /// directly, it computes no totals, so all four stay zero until their setters are used.
        /// Reached through the two-argument constructor, isStartMarkingDirty is false.
        /// </summary>
        public PeriodEndProcessOverviewCountResponseViewModel(PeriodEndProcessOverviewCountResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
