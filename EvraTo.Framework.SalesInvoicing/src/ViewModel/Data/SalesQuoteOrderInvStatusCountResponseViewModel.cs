/*
 * Wraps a SalesQuoteOrderInvStatusCountResponse that carries per-status invoice counts for an
 * accounting company and turns them into a list of pie chart slices. The count properties read
 * from and write to Entity with the same null guard, change check and notification as the other
 * response wrappers. The constructors that receive a context call OnInitialised after the base
 * constructor, and OnInitialised copies the five counts into InvoiceStatusCountList once. Later
 * changes to a count update only the entity; the slice list is not rebuilt by any setter. When the
 * counts add up to zero, one unlabelled filler slice is appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesQuoteOrderInvStatusCountResponseViewModel : BaseEntityWrapper<SalesQuoteOrderInvStatusCountResponse>
    {
        #region Fields
        /// <summary>
        /// Holds the chart slices; it stays null for an instance made with the parameterless
        /// constructor, which never calls OnInitialised.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _invoiceStatusCountList;
        #endregion

        #region Propert Changed Methods and Functions
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get
            {
                return Entity == null ? default(string) : Entity.AccountingCompanyName;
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
        public int DraftCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.DraftCount;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing a count here updates only the entity; the matching slice in
                    // InvoiceStatusCountList keeps the value it had when OnInitialised ran.
                    if (!object.Equals(Entity.DraftCount, value))
                    {
                        Entity.DraftCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftCount);
                }
            }
        }
        public int AwaitingApprovalCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.AwaitingApprovalCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingApprovalCount, value))
                    {
                        Entity.AwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingApprovalCount);
                }
            }
        }
        public int ApprovedCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.ApprovedCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedCount, value))
                    {
                        Entity.ApprovedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedCount);
                }
            }
        }
        public int IssuedCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.IssuedCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssuedCount, value))
                    {
                        Entity.IssuedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedCount);
                }
            }
        }
        public int RejectedCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.RejectedCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectedCount, value))
                    {
                        Entity.RejectedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectedCount);
                }
            }
        }

        public List<LandingPagePiechartDetailsViewMopdel> InvoiceStatusCountList
        {
            get
            {
                return _invoiceStatusCountList;
            }
            set
            {
                // Replacing the list goes through the base Set helper with the property expression
                // and backing field; adding items to the existing List<T> raises no collection
                // events, so the filler slice appended after the assignment is not announced
                // separately.
                Set(() => InvoiceStatusCountList, ref _invoiceStatusCountList, value);
            }
        }
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Resolves to the four-parameter constructor, leaving isReadOnly at false.
        /// </summary>
        public SalesQuoteOrderInvStatusCountResponseViewModel(SalesQuoteOrderInvStatusCountResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }


        /// <summary>
        /// Whether the row is only shown, never edited.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public SalesQuoteOrderInvStatusCountResponseViewModel(SalesQuoteOrderInvStatusCountResponse entity, INavigationContext context, bool isStartMarkingDirty = true, bool isReadOnly = false) : base(entity, context, false, isStartMarkingDirty)
        {
            // Only this constructor assigns IsReadOnly; every other path leaves it false.
            IsReadOnly = isReadOnly;
            // Called after the base constructor has run, so Entity is available when the slices
            // are built.
            OnInitialised();
        }

        public SalesQuoteOrderInvStatusCountResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        public SalesQuoteOrderInvStatusCountResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SalesQuoteOrderInvStatusCountResponse(), context, true, isStartMarkingDirty)
        {
            // The slices are built from whatever counts a newly constructed response holds.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so InvoiceStatusCountList remains null.
        /// </summary>
        public SalesQuoteOrderInvStatusCountResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            // Slices are built in a fixed order of Draft, Awaiting Approval, Approved, Rejected
            // and Issued, which puts Rejected before Issued unlike the property order; each slice
            // copies the count at this moment.
            InvoiceStatusCountList = new List<LandingPagePiechartDetailsViewMopdel>
            {
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.DraftCount, Description = "Draft"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.AwaitingApprovalCount, Description = "Awaiting Approval"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.ApprovedCount, Description = "Approved"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.RejectedCount, Description = "Rejected"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.IssuedCount, Description = "Issued"},
            };
            // The test is on the sum, not on each count: with all five counts at 0 the list gets a
            // sixth slice of value 1, and counts of 2 and -2 also sum to zero and get it.
            if (InvoiceStatusCountList.Sum(x => x.ValueData) == 0)
            {
                // The filler has a null Description, so it carries no status label; any non-zero
                // total leaves the list at five slices.
                InvoiceStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel() { ValueData = 1, Description = null, });
            }
        }
        #endregion
    }
}
