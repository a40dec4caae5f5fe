/*
 * Exposes one stock purchase order line as bindable properties over an
 * EntityStockPurchaseOrderDetail, and adds a command that navigates to the full order. Every
 * property follows the same pattern. The getter reads straight from Entity. The setter writes into
 * Entity, calls AddConditionalIsDirty only when Object.Equals reports a difference, then raises
 * PropertyChanged. The wrapper keeps no copies of the values, so each read reflects the current
 * Entity. ViewOrderCommand runs ViewOrder, which reads OrderNumber and AccountingCompanyId from
 * the entity at the moment it runs and passes them to the purchasing navigation service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityStockPurchaseOrderDetailViewModel : BaseEntityWrapper<EntityStockPurchaseOrderDetail>
    {
        private Boolean _isUrgentOrder;
        private RelayCommand _viewOrderCommand;

        /// <summary>
        /// Company identifier. ViewOrder needs this and OrderNumber, and does nothing if either is
        /// null or empty.
        /// </summary>
        public String AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                // Without an entity the setter returns at once: the value is lost and no
                // PropertyChanged is raised, unlike the equal-value case below.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners see a notification
                    // for every assignment while an entity is present.
                    RaisePropertyChanged<String>(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Setting this through the wrapper also changes where ViewOrder navigates, because
        /// ViewOrder reads Entity.OrderNumber directly.
        /// </summary>
        public String OrderNumber
        {
            get
            {
                return Entity != null ? Entity.OrderNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is exact: a trailing space or a different letter case counts
                    // as a change and marks the wrapper dirty.
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderNumber);
                }
            }
        }
        public String EpiId
        {
            get
            {
                return Entity != null ? Entity.EpiId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => EpiId);
                }
            }
        }
        public String PsoId
        {
            get
            {
                return Entity != null ? Entity.PsoId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => PsoId);
                }
            }
        }
        public String PsoDescription
        {
            get
            {
                return Entity != null ? Entity.PsoDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Writes only the description; PsoId is untouched and gets no notification, so
                    // the two can disagree if only one is set.
                    if (!Object.Equals(Entity.PsoDescription, value))
                    {
                        Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => PsoDescription);
                }
            }
        }
        public String OrderName
        {
            get
            {
                return Entity != null ? Entity.OrderName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderName);
                }
            }
        }
        public String PatIdOrderType
        {
            get
            {
                return Entity != null ? Entity.PatIdOrderType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PatIdOrderType, value))
                    {
                        Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => PatIdOrderType);
                }
            }
        }
        /// <summary>
        /// OrderTypeDescription is stored apart from PatIdOrderType; setting one neither updates
        /// nor notifies the other.
        /// </summary>
        public String OrderTypeDescription
        {
            get
            {
                return Entity != null ? Entity.OrderTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTypeDescription, value))
                    {
                        Entity.OrderTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderTypeDescription);
                }
            }
        }
        public String PatIdOrderPriority
        {
            get
            {
                return Entity != null ? Entity.PatIdOrderPriority : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PatIdOrderPriority, value))
                    {
                        Entity.PatIdOrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => PatIdOrderPriority);
                }
            }
        }
        public String DepId
        {
            get
            {
                return Entity != null ? Entity.DepId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => DepId);
                }
            }
        }
        public String DepDescription
        {
            get
            {
                return Entity != null ? Entity.DepDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepDescription, value))
                    {
                        Entity.DepDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => DepDescription);
                }
            }
        }
        public String AccountCode
        {
            get
            {
                return Entity != null ? Entity.AccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => AccountCode);
                }
            }
        }
        public String AccountCodeDescription
        {
            get
            {
                return Entity != null ? Entity.AccountCodeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCodeDescription, value))
                    {
                        // Like the other description fields, this raises only its own
                        // notification; AccountCode is left as it was.
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => AccountCodeDescription);
                }
            }
        }
        /// <summary>
        /// The getter returns null both when there is no entity and when the entity holds no
        /// quantity, so callers cannot tell those cases apart from this property.
        /// </summary>
        public Int32? OrderedQuantity
        {
            get
            {
                return Entity != null ? Entity.OrderedQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both Int32? values: 5 against 5 is equal and skips the
                    // dirty call, while null against 0 is unequal and marks dirty.
                    if (!Object.Equals(Entity.OrderedQuantity, value))
                    {
                        Entity.OrderedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => OrderedQuantity);
                }
            }
        }
        /// <summary>
        /// The requested, enquired, ordered and received quantities are independent. No setter here
        /// checks one against another or recomputes any of them.
        /// </summary>
        public Int32? EnquiredQuantity
        {
            get
            {
                return Entity != null ? Entity.EnquiredQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EnquiredQuantity, value))
                    {
                        Entity.EnquiredQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => EnquiredQuantity);
                }
            }
        }
        public Int32? RequestedQuantity
        {
            get
            {
                return Entity != null ? Entity.RequestedQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => RequestedQuantity);
                }
            }
        }
        public Int32? ReceivedQuantity
        {
            get
            {
                return Entity != null ? Entity.ReceivedQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => ReceivedQuantity);
                }
            }
        }
        /// <summary>
        /// DisplayOrderQuantity is its own stored value; nothing here derives it from
        /// OrderedQuantity or the other quantities.
        /// </summary>
        public Int32? DisplayOrderQuantity
        {
            get
            {
                return Entity != null ? Entity.DisplayOrderQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DisplayOrderQuantity, value))
                    {
                        Entity.DisplayOrderQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32?>(() => DisplayOrderQuantity);
                }
            }
        }
        /// <summary>
        /// Dates are stored as given; nothing here orders RequestedDate, OrderedDate,
        /// ExpectedDeliveryDate and ReceivedDate relative to one another.
        /// </summary>
        public System.DateTime? RequestedDate
        {
            get
            {
                return Entity != null ? Entity.RequestedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so the same clock value with a
                    // different DateTimeKind is treated as unchanged and not marked dirty.
                    if (!Object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }

                    // The type argument matches the property's type, DateTime?, as every
                    // RaisePropertyChanged call here passes the property's own type with the
                    // lambda that names it.
                    RaisePropertyChanged<System.DateTime?>(() => RequestedDate);
                }
            }
        }
        public System.DateTime? OrderedDate
        {
            get
            {
                return Entity != null ? Entity.OrderedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderedDate, value))
                    {
                        Entity.OrderedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<System.DateTime?>(() => OrderedDate);
                }
            }
        }
        public System.DateTime? ExpectedDeliveryDate
        {
            get
            {
                return Entity != null ? Entity.ExpectedDeliveryDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<System.DateTime?>(() => ExpectedDeliveryDate);
                }
            }
        }
        public System.DateTime? ReceivedDate
        {
            get
            {
                return Entity != null ? Entity.ReceivedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<System.DateTime?>(() => ReceivedDate);
                }
            }
        }
        public Int32 CountOfReceipts
        {
            get
            {
                // CountOfReceipts is not nullable, so a missing entity reads as 0, the same as an
                // order with no receipts.
                return Entity != null ? Entity.CountOfReceipts : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    // For the non-nullable count the check is plain Int32 equality after boxing: 2
                    // to 2 does nothing beyond notifying, while 2 to 3 writes and marks dirty.
                    if (!Object.Equals(Entity.CountOfReceipts, value))
                    {
                        Entity.CountOfReceipts = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Int32>(() => CountOfReceipts);
                }
            }
        }
        /// <summary>
        /// Null here means no sum is held. Nothing here derives it from CountOfReceipts or keeps
        /// the two consistent.
        /// </summary>
        public Decimal? SumOfAmountsOfReceipts
        {
            get
            {
                return Entity != null ? Entity.SumOfAmountsOfReceipts : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: 10.5m and 10.50m compare equal, so
                    // reassigning with extra trailing zeros neither marks dirty nor changes the
                    // stored scale.
                    if (!Object.Equals(Entity.SumOfAmountsOfReceipts, value))
                    {
                        Entity.SumOfAmountsOfReceipts = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<Decimal?>(() => SumOfAmountsOfReceipts);
                }
            }
        }

        /// <summary>
        /// Declared with the lowercase string alias, which is the same type as String; the
        /// notification uses RaisePropertyChanged&lt;String&gt; accordingly.
        /// </summary>
        public string OrderCurId
        {
            get
            {
                return Entity != null ? Entity.OrderCurId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderCurId, value))
                    {
                        Entity.OrderCurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<String>(() => OrderCurId);
                }
            }
        }
        /// <summary>
        /// The command is created on first read and then reused. Every binding therefore shares one
        /// instance.
        /// </summary>
        /// <summary>
        /// Opens the order in the procurement view; it needs both the order number and the company.
        /// </summary>
        private void ViewOrder()
        {
            // The guard rejects null as well as empty text for both keys, so a line without an
            // order number or company does nothing when the command runs.
            if (Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber) && !string.IsNullOrEmpty(Entity.AccountingCompanyId))
            {
                // Both values are read from Entity when the command runs, so edits made through
                // the setters above are picked up; the order number goes first and the company id
                // second.
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(Entity.OrderNumber, Entity.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Created without a CanExecute predicate, so the command always reports itself as
        /// executable; unmet preconditions are handled inside ViewOrder by doing nothing.
        /// </summary>
        public RelayCommand ViewOrderCommand
        {
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder)); }
        }
    }
}
