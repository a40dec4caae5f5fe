/*
 * Wraps an order-search request entity for binding. Each property reads from the wrapped entity
 * and writes back to it. A write marks the wrapper dirty only when the value really changes, and
 * raises a change notification on every assignment while an entity exists. The two constructors
 * that take a navigation context call OnInitialised after the base constructor has run, which
 * registers two validation rules: a date-range rule on ToOrderDate and a required-value rule on
 * CoyId. The third base argument is false when a given entity is wrapped and true when a new one
 * is created here; the parameterless constructor registers no rules.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for entity: <see cref="EntPurchSearchOrderReq"/>.
    /// </summary>
    public class EntPurchSearchOrderReqViewModel : BaseEntityWrapper<EntPurchSearchOrderReq>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntPurchSearchOrderReqViewModel(EntPurchSearchOrderReq entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntPurchSearchOrderReqViewModel(EntPurchSearchOrderReq entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called only from the context constructors, once the base constructor has finished.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntPurchSearchOrderReqViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntPurchSearchOrderReqViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntPurchSearchOrderReq(), context, true, isStartMarkingDirty, true)
        {
            // A new request gets the same rules as a wrapped one, so both are validated alike.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EntPurchSearchOrderReqViewModel()
        {
        }

        #region Custom properties

        /// <summary>
        /// Gets or sets the value for CoyId
        /// </summary>
        /// <value>CoyId</value>
        public string CoyId
        {
            // With no entity the getter yields null rather than throwing.
            get { return this.Entity?.CoyId; }
            set
            {
                // Without an entity the assignment is dropped entirely, including the change
                // notification.
                if (Entity != null)
                {
                    // Object.Equals handles null on either side: null replaced by null counts as
                    // unchanged, null replaced by an empty string as a change. Comparison is
                    // ordinal and case-sensitive, so changing "abc" to "ABC" marks the wrapper
                    // dirty.
                    if (!System.Object.Equals(this.Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh after every
                    // assignment; only the dirty mark depends on the comparison.
                    this.RaisePropertyChanged(() => this.CoyId);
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
                    // Same comparison as CoyId, but no rule in CreateValidation checks
                    // OrderNumber.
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
        /// Gets or sets the value for SupplierId
        /// </summary>
        /// <value>SupplierId</value>
        public string SupplierId
        {
            // SupplierId is optional here; no validation rule reads it.
            get { return this.Entity?.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierId);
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
        /// Gets or sets the value for TypeId
        /// </summary>
        /// <value>TypeId</value>
        public string TypeId
        {
            get { return this.Entity?.TypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FromOrderDate
        /// </summary>
        /// <value>FromOrderDate</value>
        public DateTime? FromOrderDate
        {
            // A null entity yields null, not DateTime.MinValue.
            get { return this.Entity == null? default(DateTime?) : this.Entity.FromOrderDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by full value including time of day: moving 09:00 to
                    // 10:00 on the same date marks the wrapper dirty even though the range rule
                    // ignores times.
                    if (!System.Object.Equals(this.Entity.FromOrderDate, value))
                    {
                        Entity.FromOrderDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromOrderDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ToOrderDate
        /// </summary>
        /// <value>ToOrderDate</value>
        public DateTime? ToOrderDate
        {
            get { return this.Entity == null? default(DateTime?) : this.Entity.ToOrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ToOrderDate, value))
                    {
                        Entity.ToOrderDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ToOrderDate);
                }
            }
        }
                
        #endregion 
        
        #region Constructor

        #endregion
      
        #region Validations

        /// <summary>
        /// Keeps setup in one place for both context constructors.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        private void CreateValidation()
        {
            // The rule is keyed to ToOrderDate, so its message is attached to that property, not
            // to FromOrderDate.
            this.AddPropertyValidation(() => ToOrderDate, () =>
                                                          {
                                                              string msg = string.Empty;
                                                              // Only the date parts are compared, and only when
                                                              // both ends are set. From 5 March 18:00 to 5 March
                                                              // 09:00 passes, 6 March to 5 March fails, and a
                                                              // missing end never fails.
                                                              if (FromOrderDate != null && ToOrderDate != null &&
                                                                  FromOrderDate.Value.Date > ToOrderDate.Value.Date)
                                                              {
                                                                  msg = "To Date should be greater than or equal to From Date.";
                                                              }

                                                              // An empty string stands for no error in this rule,
                                                              // while the CoyId rule uses null for that.
                                                              return msg;
                                                          });
            // Whitespace-only ids count as missing, so "  " fails as well as null and empty.
            this.AddPropertyValidation(() => CoyId, () => string.IsNullOrWhiteSpace(CoyId) ? $"Coy id is missing." : null);
        }
        
        #endregion

    }
}
