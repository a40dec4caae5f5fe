/*
 * Wraps a cost-approval summary entity for binding, exposing its company identifiers and invoice
 * counts as properties that read from and write to the wrapped Entity. Each property setter
 * follows the same pattern: it does nothing while Entity is null, writes the value and calls
 * AddConditionalIsDirty only when the new value differs from the stored one, and raises
 * PropertyChanged whenever Entity exists, even for an unchanged value. The context-first
 * constructor also turns three of the counts into a three-slice list of chart entries held in
 * CostApprovalList. That list is built once, at construction; changing the counts later through
 * the setters leaves it as it was.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// This class defines a ViewModel specific to the EntityCostApprovalSummaryResult Entity. <br/>
	/// Since inheriting from this class the EntityCostApprovalSummaryResult type is already available and 
	/// you may implement properties, commands and other logic and data manipulation here. <br/>
	/// The CRUD functionality is already implemented in the base class BaseEntityWrapper. <br/>
	/// This class is resolvable from IUnityContainer and ViewFactory.Resolve methods.
	/// </summary>
	public partial class EntityCostApprovalSummaryResultViewModel : BaseEntityWrapper<EntityCostApprovalSummaryResult>
    {
        /// <summary>
        /// Backing field for CostApprovalList; it stays null unless the context-first constructor
        /// finds a non-zero count.
        /// </summary>
        private List<OverviewPiechartDetailsViewModel> _costApprovalList;

        private List<OverviewPiechartDetailsViewModel> _costApprovalCountList;

        /// <summary>
        /// Wraps an existing entity without building CostApprovalList, so the list stays null when
        /// this overload is called directly.
        /// </summary>
        public EntityCostApprovalSummaryResultViewModel(EntityCostApprovalSummaryResult entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a newly created, empty entity and passes isStartMarkingDirty through to the base;
        /// no chart list is built here, so CostApprovalList is null.
        /// </summary>
        public EntityCostApprovalSummaryResultViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityCostApprovalSummaryResult(), context, true, isStartMarkingDirty, true)
        {
        }

        //This constructor is used when the ViewModel is passed Entity and Context. If you don't need some of the arguments you should use the other constructors. 
        //The ViewModel instance is resolved through the ViewFactory.Resolve(context, entity) method call.
        public EntityCostApprovalSummaryResultViewModel (INavigationContext context, EntityCostApprovalSummaryResult entity) : this(entity, context)
        {
            // Builds the chart list only if at least one of the three charted counts is non-zero.
            // When all three are zero, CostApprovalList stays null rather than becoming an empty
            // list, so bindings must cope with null. InvoiceCount and the other counts play no
            // part in this test.
            if (entity.DisputeInvoiceCount != 0 || entity.NonCodedAcountCount != 0 || entity.AwaitingInvoiceCount != 0)
            {
                // Assigning through the property raises PropertyChanged once, for the new and
                // still empty list; the Add calls that follow raise no further notifications
                // because List<T> does not report changes.
                CostApprovalList = new List<OverviewPiechartDetailsViewModel>();
                // Slices are added in a fixed order: Disputed, Pending, Awaiting Approval. All
                // three are added once the test passes, so a slice can carry zero; for example,
                // counts of 0, 0 and 5 give three entries with values 0, 0 and 5.
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel()
                {
                    ValueData = entity.DisputeInvoiceCount,
                    Description = "Disputed"

                });
                // The "Pending" slice takes its value from NonCodedAcountCount, not from
                // PendingAccountsCount or PendingCrewCount.
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel()
                {
                    ValueData = entity.NonCodedAcountCount,
                    Description = "Pending"

                });

                // The "Awaiting Approval" slice takes its value from AwaitingInvoiceCount.
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel()
                {
                    ValueData = entity.AwaitingInvoiceCount,
                    Description = "Awaiting Approval"

                });


            }
        }

        /// <summary>
        /// Read-through property that returns null while no entity is wrapped.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the old and new values, so setting the same value
                    // again does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, but never when Entity is null.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }


        public string AccountingCompanyName
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Integer counts report 0 when Entity is null, which cannot be told apart from a real
        /// count of zero.
        /// </summary>
        public int InvoiceCount
        {
            get
            {
                return Entity != null ? Entity.InvoiceCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        public int NonCodedAcountCount
        {
            get
            {
                return Entity != null ? Entity.NonCodedAcountCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NonCodedAcountCount, value))
                    {
                        Entity.NonCodedAcountCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonCodedAcountCount);
                }
            }
        }

        /// <summary>
        /// Editing this count, NonCodedAcountCount or AwaitingInvoiceCount updates the entity but
        /// does not rebuild CostApprovalList.
        /// </summary>
        public int DisputeInvoiceCount
        {
            get
            {
                return Entity != null ? Entity.DisputeInvoiceCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisputeInvoiceCount, value))
                    {
                        Entity.DisputeInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisputeInvoiceCount);
                }
            }
        }

        public int ThreeMonthsOlderInvoiceCount
        {
            get
            {
                return Entity != null ? Entity.ThreeMonthsOlderInvoiceCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThreeMonthsOlderInvoiceCount, value))
                    {
                        Entity.ThreeMonthsOlderInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThreeMonthsOlderInvoiceCount);
                }
            }
        }

        public int AwaitingInvoiceCount
        {
            get
            {
                return Entity != null ? Entity.AwaitingInvoiceCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingInvoiceCount, value))
                    {
                        Entity.AwaitingInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingInvoiceCount);
                }
            }
        }

        public int PendingAccountsCount
        {
            get
            {
                return Entity != null ? Entity.PendingAccountsCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingAccountsCount, value))
                    {
                        Entity.PendingAccountsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingAccountsCount);
                }
            }
        }

        public int PendingCrewCount
        {
            get
            {
                return Entity != null ? Entity.PendingCrewCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingCrewCount, value))
                    {
                        Entity.PendingCrewCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingCrewCount);
                }
            }
        }

        public int ComparatorTotalCount
        {
            get
            {
                return Entity != null ? Entity.ComparatorTotalCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComparatorTotalCount, value))
                    {
                        Entity.ComparatorTotalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorTotalCount);
                }
            }
        }

        public int ComparatorDisputedCount
        {
            get
            {
                return Entity != null ? Entity.ComparatorDisputedCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComparatorDisputedCount, value))
                    {
                        Entity.ComparatorDisputedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorDisputedCount);
                }
            }
        }

        public int UnmactedInvoiceCount
        {
            get
            {
                return Entity != null ? Entity.UnmactedInvoiceCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnmactedInvoiceCount, value))
                    {
                        Entity.UnmactedInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnmactedInvoiceCount);
                }
            }
        }

        /// <summary>
        /// Chart entries for the three charted counts, in the order Disputed, Pending, Awaiting
        /// Approval. It is null when the entity had all three at zero or when a constructor other
        /// than the context-first one was used.
        /// </summary>
        public List<OverviewPiechartDetailsViewModel> CostApprovalList
        {
            get { return _costApprovalList; }
            // Unlike the entity-backed properties, this setter has no equality check and no dirty
            // marking; it stores the value and raises PropertyChanged every time, null included.
            set
            {
                _costApprovalList = value;
                RaisePropertyChanged(() => CostApprovalList);
            }
        }
    }
}
