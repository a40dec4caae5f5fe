/*
 * Wraps a ViewInvoiceConsolidatedDetails entity so a view can bind to it. Every property reads
 * through to and writes through to the matching member of Entity. Each getter returns null, zero
 * or an empty nullable while Entity is null, and each setter does nothing in that case. Setters
 * write the value and call AddConditionalIsDirty only when Equals finds the new value different.
 * They raise PropertyChanged whenever Entity exists, even if the value is unchanged. The
 * constructors either take an existing entity or create a new one, and forward the dirty-marking
 * flag to the base class.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class ViewInvoiceConsWrapperViewModel : BaseEntityWrapper<ViewInvoiceConsolidatedDetails>
    {
        #region Properties

        #region [InhId]

        /// <summary>
        /// The same pattern repeats for every property below, so a change to how one property
        /// tracks dirtiness has to be copied to all of them.
        /// </summary>
        public string InhId
        {
            get => Entity != null ? Entity.InhId : null;
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised, so a bound control keeps showing its previous value.
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively here, so "abc" to "ABC"
                    // counts as a change. A null value and "" also differ from each other.
                    if (!Equals(Entity.InhId, value))
                    {
                        Entity.InhId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised outside the inequality check, so re-assigning the same value
                    // still notifies bindings without marking the wrapper dirty.
                    RaisePropertyChanged(() => InhId);
                }
            }
        }
        #endregion

        #region [CoyId]

        public string CoyId
        {
            get => Entity != null ? Entity.CoyId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        #endregion

        #region [InhVoucher]

        public string InhVoucher
        {
            get => Entity != null ? Entity.InhVoucher : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhVoucher);
                }
            }
        }
        #endregion

        #region [InhStatus]

        public short InhStatus
        {
            // With no entity this reads as 0, which a view cannot tell apart from a stored status
            // of 0.
            get => Entity != null ? Entity.InhStatus : (short)0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhStatus, value))
                    {
                        Entity.InhStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhStatus);
                }
            }
        }
        #endregion

        #region [InhSupInv]

        public string InhSupInv
        {
            get => Entity != null ? Entity.InhSupInv : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhSupInv, value))
                    {
                        Entity.InhSupInv = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhSupInv);
                }
            }
        }
        #endregion

        #region [InhDatePost]

        public DateTime? InhDatePost
        {
            get => Entity != null ? Entity.InhDatePost : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that differs from
                    // the stored one only by Kind is therefore not written and does not mark the
                    // wrapper dirty.
                    if (!Equals(Entity.InhDatePost, value))
                    {
                        Entity.InhDatePost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhDatePost);
                }
            }
        }
        #endregion

        #region [InhDatePaid]

        public DateTime? InhDatePaid
        {
            get => Entity != null ? Entity.InhDatePaid : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhDatePaid, value))
                    {
                        Entity.InhDatePaid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhDatePaid);
                }
            }
        }
        #endregion

        #region [CurId]

        public string CurId
        {
            get => Entity != null ? Entity.CurId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        #endregion

        #region [InhTotalCurr]

        public decimal? InhTotalCurr
        {
            get => Entity != null ? Entity.InhTotalCurr : default(decimal?);
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is numeric, so assigning 1.00 over a stored 1.0 is treated
                    // as unchanged. The entity keeps 1.0 with its original scale and nothing is
                    // marked dirty.
                    if (!Equals(Entity.InhTotalCurr, value))
                    {
                        Entity.InhTotalCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalCurr);
                }
            }
        }
        #endregion

        #region [InhTotalBase]

        public decimal? InhTotalBase
        {
            get => Entity != null ? Entity.InhTotalBase : default(decimal?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhTotalBase, value))
                    {
                        Entity.InhTotalBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhTotalBase);
                }
            }
        }
        #endregion

        #region [CmpName]

        public string CmpName
        {
            get => Entity != null ? Entity.CmpName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpName);
                }
            }
        }
        #endregion

        #region [AmountPaid]

        /// <summary>
        /// Nothing in this wrapper relates AmountPaid to InhTotalCurr or InhTotalBase. Each
        /// property is set independently and is not recalculated from the others.
        /// </summary>
        public decimal? AmountPaid
        {
            get => Entity != null ? Entity.AmountPaid : default(decimal?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AmountPaid, value))
                    {
                        Entity.AmountPaid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountPaid);
                }
            }
        }
        #endregion

        #region [InvPayrunNo]

        /// <summary>
        /// Like the other string properties, this treats a null and an empty payrun number as
        /// different values when deciding whether to mark dirty.
        /// </summary>
        public string InvPayrunNo
        {
            get => Entity != null ? Entity.InvPayrunNo : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvPayrunNo, value))
                    {
                        Entity.InvPayrunNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvPayrunNo);
                }
            }
        }
        #endregion

        #endregion
        #region Constructor
        /// <summary>
        /// Wraps an existing entity with dirty-marking switched on by default.
        /// </summary>
        public ViewInvoiceConsWrapperViewModel(ViewInvoiceConsolidatedDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, while the constructor
        /// that builds a new entity passes true. The last argument is true for both.
        /// </summary>
        public ViewInvoiceConsWrapperViewModel(ViewInvoiceConsolidatedDetails entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ViewInvoiceConsWrapperViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty ViewInvoiceConsolidatedDetails, so Entity is not null from the
        /// start and the setters take effect.
        /// </summary>
        public ViewInvoiceConsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ViewInvoiceConsolidatedDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity or context to the base, so the state of Entity after this constructor
        /// depends entirely on the base class's parameterless constructor.
        /// </summary>
        public ViewInvoiceConsWrapperViewModel()
        {
        }


        #endregion
    }
}
