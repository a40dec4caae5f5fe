/*
 * Exposes one sales quote or order detail row as bindable properties over a
 * SalesQuoteOrderDetailsByStatusResponse held by the base class as Entity. Each property reads
 * from and writes to the same-named member of Entity, so the class keeps no copies of its own.
 * Every setter follows one pattern: it does nothing without an entity, stores the value and calls
 * AddConditionalIsDirty only when the value differs, and then raises change notification. The
 * constructors either wrap a supplied response or create a new one, and pass isStartMarkingDirty
 * on to the base, defaulting to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;



namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesQuoteOrderDetailsByStatusResponseViewModel : BaseEntityWrapper<SalesQuoteOrderDetailsByStatusResponse>
    {
        #region Property Changed Methods And Functions  
        public string AccountingCompanyId
        {
            get
            {
                // With no entity the getter returns the type default instead of throwing: null for
                // the string properties, 0m for TotalAmount and DateTime.MinValue for the two
                // dates.
                return Entity == null ? default(string) : Entity.AccountingCompanyId;
            }
            set
            {
                // A set while Entity is null is dropped silently: nothing is stored, nothing is
                // marked dirty and no notification is raised, so a bound control keeps showing the
                // default.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning null over null, or an identical string, never reaches the dirty
                    // call.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // The call sits inside the inequality check, so an assignment of an equal
                        // value never reaches it.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so any set on a live entity
                    // refreshes bindings; only the dirty marking depends on a real change.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string QuotationName
        {
            get
            {
                return Entity == null ? default(string) : Entity.QuotationName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuotationName, value))
                    {
                        Entity.QuotationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuotationName);
                }
            }
        }
        public string CustName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CustName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustName, value))
                    {
                        Entity.CustName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustName);
                }
            }
        }
        public string Cur
        {
            get
            {
                return Entity == null ? default(string) : Entity.Cur;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cur, value))
                    {
                        Entity.Cur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cur);
                }
            }
        }
        public decimal TotalAmount
        {
            get
            {
                return Entity == null ? default(decimal) : Entity.TotalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale: setting 10.00m
                    // over a stored 10.0m counts as unchanged, so the entity keeps 10.0m and no
                    // dirty call is made.
                    if (!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }
        public string ProjectCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.ProjectCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }
        public string ProjectDesc
        {
            get
            {
                return Entity == null ? default(string) : Entity.ProjectDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }
        public DateTime OrderDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.OrderDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so setting the same instant with a
                    // different DateTimeKind counts as no change and the stored Kind stays as it
                    // was.
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public DateTime ExpectedDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.ExpectedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDate);
                }
            }
        }
        #endregion
        #region Constructors and destructor
        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public SalesQuoteOrderDetailsByStatusResponseViewModel(SalesQuoteOrderDetailsByStatusResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument; the constructor that creates its own response
        /// passes true there instead.
        /// </summary>
        public SalesQuoteOrderDetailsByStatusResponseViewModel(SalesQuoteOrderDetailsByStatusResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public SalesQuoteOrderDetailsByStatusResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty SalesQuoteOrderDetailsByStatusResponse to wrap, so the setters have an
        /// entity to write into from the start.
        /// </summary>
        public SalesQuoteOrderDetailsByStatusResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SalesQuoteOrderDetailsByStatusResponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Supplies no entity and uses the base parameterless constructor; the null checks in every
        /// accessor keep reads and writes from failing while Entity is unset.
        /// </summary>
        public SalesQuoteOrderDetailsByStatusResponseViewModel()
        {
        }
        #endregion
    }
}
