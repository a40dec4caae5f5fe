/*
 * Wraps one order-search result entity for display. Every property passes reads and writes through
 * to the entity, marks the wrapper dirty only on a real change, and raises a change notification
 * on each assignment while an entity exists. Two read-only properties are worked out on each read
 * from wrapped values: a label that joins company and order number, and a colour chosen from the
 * order priority. None of the constructors registers validation or runs setup after the base
 * constructor.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for entity: <see cref="EntPurchSearchOrderRes"/>.
    /// </summary>
    public class EntPurchSearchOrderResViewModel : BaseEntityWrapper<EntPurchSearchOrderRes>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntPurchSearchOrderResViewModel(EntPurchSearchOrderRes entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntPurchSearchOrderResViewModel(EntPurchSearchOrderRes entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntPurchSearchOrderResViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntPurchSearchOrderResViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntPurchSearchOrderRes(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EntPurchSearchOrderResViewModel()
        {
        }

        #region Custom properties

        /// <summary>
        /// Gets or sets the value for AccountingCompanyId
        /// </summary>
        /// <value>AccountingCompanyId</value>
        public string AccountingCompanyId
        {
            // Returns null when no entity is wrapped; OrderNumberWithCoy then formats it as empty
            // text.
            get { return this.Entity?.AccountingCompanyId; }
            set
            {
                // When Entity is null the value is discarded and no notification is raised.
                if (Entity != null)
                {
                    // Strings compare ordinally, so assigning equal text, or null over null,
                    // leaves the dirty state untouched.
                    if (!System.Object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised under this name only. OrderNumberWithCoy gets no notification from
                    // here and picks up the new value only when it is read again.
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        

        /// <summary>
        /// Gets or sets the value for OrderNumber
        /// </summary>
        /// <value>OrderNumber</value>
        public string OrderNumber
        {
            get { return this.Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }
        

        /// <summary>
        /// Gets or sets the value for OrderTitle
        /// </summary>
        /// <value>OrderTitle</value>
        public string OrderTitle
        {
            get { return this.Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderTitle);
                }
            }
        }
        

        /// <summary>
        /// Gets or sets the value for OrderDate
        /// </summary>
        /// <value>OrderDate</value>
        public DateTime? OrderDate
        {
            // A null entity yields null rather than DateTime.MinValue.
            get { return this.Entity == null? default(DateTime?) : this.Entity.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    // Equality includes the time of day, so the same date at another time counts
                    // as a change.
                    if (!System.Object.Equals(this.Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }
        

        /// <summary>
        /// Gets or sets the value for OrderStatusId
        /// </summary>
        /// <value>OrderStatusId</value>
        public string OrderStatusId
        {
            get { return this.Entity?.OrderStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderStatusId, value))
                    {
                        Entity.OrderStatusId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderStatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for OrderStatusDescription
        /// </summary>
        /// <value>OrderStatusDescription</value>
        public string OrderStatusDescription
        {
            get { return this.Entity?.OrderStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderStatusDescription, value))
                    {
                        Entity.OrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderStatusDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for OrderPriority
        /// </summary>
        /// <value>OrderPriority</value>
        public string OrderPriority
        {
            // Holds the raw key string that OrderPriorityColor matches against the priority keys.
            get { return this.Entity?.OrderPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderPriority);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for OrderType
        /// </summary>
        /// <value>OrderType</value>
        public string OrderType
        {
            get { return this.Entity?.OrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderType);
                }
            }
        }

        /// <summary>
        /// Built fresh on each read with string.Format, which renders null as empty text: company
        /// "C1" with order "42" gives "C1 - 42", and a missing company gives " - 42".
        /// </summary>
        public string OrderNumberWithCoy => string.Format("{0} - {1}", this.AccountingCompanyId, this.OrderNumber);

        /// <summary>
        /// Maps the priority key to a KPI colour by comparing it with the key
        /// EnumsHelper.GetKeyValue returns for each EntityPurchaseOrderPriority member.
        /// </summary>
        public KPI OrderPriorityColor
        {
            get
            {
                // A null priority, and any value that matches none of the three keys, falls
                // through to Black.
                if (this.OrderPriority != null)
                {
                    // The == comparison is ordinal and case-sensitive, so a key that differs only
                    // in case does not match and gives Black.
                    if (this.OrderPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Critical))
                    {
                        return KPI.Red;
                    }
                    else if (this.OrderPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.High))
                    {
                        // High shares Red with Critical, so the colour does not tell these two
                        // apart.
                        return KPI.Red;
                    }
                    else if (this.OrderPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Normal))
                    {
                        // Normal is the only priority that shows Green.
                        return KPI.Green;
                    }
                }

                // Fallback for every other case, including a wrapper with no entity, since
                // OrderPriority is then null.
                return KPI.Black;
            }
        }

        #endregion 
        
        #region Constructor

        #endregion 
    }
}
