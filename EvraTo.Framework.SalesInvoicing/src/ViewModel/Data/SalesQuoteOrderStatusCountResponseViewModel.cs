/*
 * Wraps a SalesQuoteOrderStatusCountResponse holding quote and order status counts for an
 * accounting company and turns them into two separate lists of pie chart slices. The count
 * properties read from and write to Entity with the same null guard, change check and notification
 * as the other response wrappers. Constructors that receive a context call OnInitialised after the
 * base constructor, and OnInitialised copies four quote counts into QuoteStatusCountList and three
 * order counts into OrderStatusCountList. Each list is checked on its own and gets an unlabelled
 * filler slice of 1 when its counts sum to zero. No setter rebuilds either list, so the slices
 * reflect the counts only as they stood at construction.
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
    public class SalesQuoteOrderStatusCountResponseViewModel : BaseEntityWrapper<SalesQuoteOrderStatusCountResponse>
    {
        #region Fields
        /// <summary>
        /// Holds the quote slices built from the Draft, AwaitApproCount, Approved and Sent counts;
        /// it stays null for an instance made with the parameterless constructor.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _quoteStatusCountList;

        /// <summary>
        /// Holds the order slices built from the Open, PartiallyDelivered and ReadyProcessing
        /// counts; like the quote list it is null until OnInitialised runs.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _orderStatusCountList;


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
                    // Equal values skip the dirty call but still raise notification below; the
                    // Draft slice in QuoteStatusCountList keeps its earlier value either way.
                    if (!object.Equals(Entity.DraftCount, value))
                    {
                        Entity.DraftCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DraftCount);
                }
            }
        }
        public int AwaitApproCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.AwaitApproCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitApproCount, value))
                    {
                        // AwaitApproCount is the count shown in the "Awaiting Approval" quote
                        // slice; changing it here does not touch that slice.
                        Entity.AwaitApproCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitApproCount);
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
        public int SentCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.SentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SentCount, value))
                    {
                        // SentCount feeds the quote list, while OpenCount, ReadyProcessingCount
                        // and PartiallyDeliveredCount feed the order list, so the two charts draw
                        // on separate counts.
                        Entity.SentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SentCount);
                }
            }
        }
        public int OpenCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.OpenCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpenCount, value))
                    {
                        Entity.OpenCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenCount);
                }
            }
        }
        public int ReadyProcessingCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.ReadyProcessingCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadyProcessingCount, value))
                    {
                        Entity.ReadyProcessingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadyProcessingCount);
                }
            }
        }
        public int PartiallyDeliveredCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.PartiallyDeliveredCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartiallyDeliveredCount, value))
                    {
                        Entity.PartiallyDeliveredCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartiallyDeliveredCount);
                }
            }
        }
        public List<LandingPagePiechartDetailsViewMopdel> QuoteStatusCountList
        {
            get
            {
                return _quoteStatusCountList;
            }
            set
            {
                // Replacement goes through the base Set helper; the filler slice is added to the
                // list after this assignment, and List<T> raises no event for that Add.
                Set(() => QuoteStatusCountList, ref _quoteStatusCountList, value);
            }
        }
        public List<LandingPagePiechartDetailsViewMopdel> OrderStatusCountList
        {
            get { return _orderStatusCountList; }
            set
            {
                // Works the same way as QuoteStatusCountList: replacing the list goes through Set,
                // adding to it does not.
                Set(() => OrderStatusCountList, ref _orderStatusCountList, value);
            }
        }
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Resolves to the four-parameter constructor, leaving isReadOnly at false.
        /// </summary>
        public SalesQuoteOrderStatusCountResponseViewModel(SalesQuoteOrderStatusCountResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }


        /// <summary>
        /// Whether the row is only shown, never edited.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public SalesQuoteOrderStatusCountResponseViewModel(SalesQuoteOrderStatusCountResponse entity, INavigationContext context, bool isStartMarkingDirty = true, bool isReadOnly = false) : base(entity, context, false, isStartMarkingDirty)
        {
            // Only this constructor assigns IsReadOnly; every other path leaves it false.
            IsReadOnly = isReadOnly;
            // Called after the base constructor has run, so Entity is available when the slices
            // are built.
            OnInitialised();
        }

        public SalesQuoteOrderStatusCountResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        public SalesQuoteOrderStatusCountResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SalesQuoteOrderStatusCountResponse(), context, true, isStartMarkingDirty)
        {
            // Builds both lists from whatever counts a newly constructed response holds.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so both slice lists remain null.
        /// </summary>
        public SalesQuoteOrderStatusCountResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            // Quote slices come in the order Draft, Awaiting Approval, Approved and Sent, each
            // copying the count at this moment.
            QuoteStatusCountList = new List<LandingPagePiechartDetailsViewMopdel>
            {
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.DraftCount, Description = "Draft"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.AwaitApproCount, Description = "Awaiting Approval"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.ApprovedCount, Description = "Approved"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.SentCount, Description = "Sent"},
            };
            // The zero check covers only the quote list: with quote counts all 0 and OpenCount 4,
            // the quote list gets a fifth filler slice of 1 while the order list keeps its three
            // slices.
            if (QuoteStatusCountList.Sum(x => x.ValueData) == 0)
            {
                // The filler has a null Description, so it carries no status label.
                QuoteStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel() { ValueData = 1, Description = null, });
            }

            // Order slices come in the order Open, Partially Delivered and Ready for processing,
            // which differs from the order the properties are declared in.
            OrderStatusCountList = new List<LandingPagePiechartDetailsViewMopdel>
            {
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.OpenCount, Description = "Open"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.PartiallyDeliveredCount, Description = "Partially Delivered"},
                new LandingPagePiechartDetailsViewMopdel() {ValueData = Entity.ReadyProcessingCount, Description = "Ready for processing"},
            };
            // Checked on the sum, independently of the quote list: open 3 and partially delivered
            // -3 sum to zero and also get the filler.
            if (OrderStatusCountList.Sum(x => x.ValueData) == 0)
            {
                // A fourth slice of value 1 with no description is added only when the order
                // counts sum to zero.
                OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel() { ValueData = 1, Description = null, });
            }
        }
        #endregion
    }
}
