/*
 * Presents one sales order found by a product lookup as bindable string properties that read from
 * and write to the wrapped SalesOrderDetailsByProductIdResponse. The constructors decide where
 * that response comes from. A supplied response goes to the base with false as the third argument,
 * a freshly created empty one goes with true, and the parameterless form gives the base nothing.
 * The SalesOrderStatus KPI in the other part of the class compares against the StatusId held here,
 * and TotalAmount there follows the same write-through pattern.
 */
using EvraTo.Framework.Common.Model.SalesOrder;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Shows one sales order returned by a lookup on a product. Each setter follows the same rule:
    /// it does nothing while Entity is null, marks the wrapper dirty only on a real change, and
    /// always raises PropertyChanged.
    /// </summary>
    public partial class SalesOrderDetailsByProductIdResponseViewModel : BaseEntityWrapper<SalesOrderDetailsByProductIdResponse>
    {
        /// <summary>
        /// Equals(object, object) treats null-to-null as no change, so reassigning an empty value
        /// does not mark the order dirty.
        /// </summary>
        public string CoyId
        {
            // Returns null when there is no entity, so to a binding an unwrapped view model looks
            // the same as an order whose CoyId is null.
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty runs, so that call
                        // already sees the new value.
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda lets MVVM Light take the property name from the expression, so
                    // the notice stays tied to CoyId if the property is renamed.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively here, so changing "so-1" to
                    // "SO-1" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        // Only the changed branch calls AddConditionalIsDirty, so writing the
                        // current order number again just refreshes bindings.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string QuoteName
        {
            get { return Entity != null ? Entity.QuoteName : null; }
            set
            {
                if (Entity != null)
                {
                    // A value assigned while no entity is wrapped is dropped; it is not kept for
                    // an entity supplied later.
                    if (!Equals(Entity.QuoteName, value))
                    {
                        Entity.QuoteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuoteName);
                }
            }
        }

        public string StageId
        {
            get { return Entity != null ? Entity.StageId : null; }
            set
            {
                if (Entity != null)
                {
                    // StageId, StageName and StageDescription are separate fields on the entity;
                    // setting one neither changes nor notifies the others.
                    if (!Equals(Entity.StageId, value))
                    {
                        Entity.StageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageId);
                }
            }
        }

        public string StageName
        {
            get { return Entity != null ? Entity.StageName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageName, value))
                    {
                        Entity.StageName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageName);
                }
            }
        }

        public string StageDescription
        {
            get { return Entity != null ? Entity.StageDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageDescription, value))
                    {
                        Entity.StageDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageDescription);
                }
            }
        }

        /// <summary>
        /// SalesOrderStatus is computed from this value, but this setter raises PropertyChanged
        /// only for StatusId, so a binding on SalesOrderStatus is not told that the KPI may have
        /// changed.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        // An id that matches no listed status is stored as given; it only makes
                        // SalesOrderStatus fall back to Normal.
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusName
        {
            get { return Entity != null ? Entity.StatusName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    // Text is compared exactly as given, so "Open " and "Open" count as different
                    // values and a trailing space marks the wrapper dirty.
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string CustomerName
        {
            get { return Entity != null ? Entity.CustomerName : null; }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are different values: setting CustomerName from ""
                    // to null makes Equals("", null) false, so the entity is overwritten and the
                    // wrapper is marked dirty.
                    if (!Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerName);
                }
            }
        }

        public string CurrId
        {
            get { return Entity != null ? Entity.CurrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrId, value))
                    {
                        Entity.CurrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrId);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Wraps an existing response with dirty marking switched on.
        /// </summary>
        public SalesOrderDetailsByProductIdResponseViewModel(SalesOrderDetailsByProductIdResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing entity passes false as the third base argument, where the constructor that
        /// creates a new response passes true.
        /// </summary>
        public SalesOrderDetailsByProductIdResponseViewModel(SalesOrderDetailsByProductIdResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty, so a wrapper built from a context alone starts on a
        /// fresh empty response with dirty marking on.
        /// </summary>
        public SalesOrderDetailsByProductIdResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty response, so StatusId is null until it is set.
        /// </summary>
        public SalesOrderDetailsByProductIdResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SalesOrderDetailsByProductIdResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity or navigation context to the base type.
        /// </summary>
        public SalesOrderDetailsByProductIdResponseViewModel()
        {

        }

        #endregion
    }
}
