/*
 * Wraps a PurchaseOrderSearchRequest as the bindable filter set of a purchase order search.
 * Setters follow the usual pattern: drop writes when there is no entity, mark dirty only on a real
 * change, and always notify. Most filter setters also call an On…Changed hook after a change. All
 * of these hooks except OnFromOrderDateChanged are partial declarations, so they run code only if
 * another part of this partial class supplies it. The constructors that take a context register a
 * rule rejecting a To date before the From date. SetIsMinimumFiltersSelected judges whether enough
 * identifying filters are set; when they are not, it clears the type, stage and date filters and
 * invokes the ResetSelectedOrderStageStatus callback.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using DS=EvraTo.DataServices.Shared.Enumerations.Purchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PurchaseOrderSearchRequestViewModel : BaseEntityWrapper<PurchaseOrderSearchRequest>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PurchaseOrderSearchRequestViewModel(PurchaseOrderSearchRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PurchaseOrderSearchRequestViewModel(PurchaseOrderSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the ToOrderDate validation rule. The parameterless constructor does not
            // make this call, so a wrapper built that way carries no date rule.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PurchaseOrderSearchRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PurchaseOrderSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PurchaseOrderSearchRequest(), context, true, isStartMarkingDirty, true)
        {
            // Same initialisation as for an existing entity. Here the base receives a freshly
            // created request and true as its third argument, where the existing-entity path
            // passes false.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public PurchaseOrderSearchRequestViewModel()
        {
        }

        /// <summary>
        /// Optional callback assigned from outside. SetIsMinimumFiltersSelected invokes it only
        /// after a null check, at the point where it clears OrderStage.
        /// </summary>
        public Action ResetSelectedOrderStageStatus;
        #region Bindable Properties

        public string CoyId
        {
            get
            {
                
                return Entity !=null ? Entity.CoyId : null ;
            }
            set
            {
                if (Entity!=null)
                {
                    // Hooks such as OnCoyIdChanged run only when the value actually differs, and
                    // they run before the notification below.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        // Partial method: the call does nothing unless another part of this
                        // partial class supplies a body.
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string OrderNumber
        {
            get
            {

                return Entity !=null ? Entity.OrderNumber : null ;
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        
        public string OrderTitle
        {
            get
            {

                return Entity !=null ? Entity.OrderTitle : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                        OnOrderTitleChanged();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public string AccountCodeId
        {
            get
            {

                return Entity !=null ? Entity.AccountCodeId : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.AccountCodeId, value))
                    {
                        Entity.AccountCodeId = value;
                        AddConditionalIsDirty();
                        OnAccountCodeIdChanged();
                    }
                    RaisePropertyChanged(() => AccountCodeId);
                }
            }
        }
        public DS.PurchaseOrderStage? OrderStage
        {
            get
            {

                return Entity !=null ? Entity.OrderStage : default(DS.PurchaseOrderStage?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    // With nullable enums, null replaced by null is no change, while null replaced
                    // by any stage is one.
                    if (!object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                        OnOrderStageChanged();
                    }
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }
        public DS.PurchaseOrderType? OrderType
        {
            get
            {

                return Entity !=null ? Entity.OrderType : default(DS.PurchaseOrderType?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                        OnOrderTypeChanged();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        public DateTime? FromOrderDate
        {
            get
            {

                return Entity !=null ? Entity.FromOrderDate : default(DateTime?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    // The boxed nullable DateTime values are compared including time of day, so
                    // moving only the time still counts as a change and calls the hook.
                    if (!object.Equals(Entity.FromOrderDate, value))
                    {
                        Entity.FromOrderDate = value;
                        AddConditionalIsDirty();
                        // Calls the private method below, which re-notifies ToOrderDate.
                        OnFromOrderDateChanged();
                    }
                    RaisePropertyChanged(() => FromOrderDate);
                }
            }
        }
        public DateTime? ToOrderDate
        {
            get
            {

                return Entity !=null ? Entity.ToOrderDate : default(DateTime?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.ToOrderDate, value))
                    {
                        Entity.ToOrderDate = value;
                        AddConditionalIsDirty();
                        OnToOrderDateChanged();
                    }
                    RaisePropertyChanged(() => ToOrderDate);
                }
            }
        }
        public string VesselId
        {
            get
            {

                return Entity !=null ? Entity.VesselId : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string SupplierId
        {
            get
            {

                return Entity !=null ? Entity.SupplierId : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                        OnSupplierIdChanged();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        
        /// <summary>
        /// ReceivedPortId, ReceivedPortCountry and OrderProjectNo have no change hook, so editing
        /// them only marks the wrapper dirty and notifies.
        /// </summary>
        public string ReceivedPortId
        {
            get
            {

                return Entity !=null ? Entity.ReceivedPortId : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.ReceivedPortId, value))
                    {
                        Entity.ReceivedPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedPortId);
                }
            }
        }
        public string ReceivedPortCountry
        {
            get
            {

                return Entity !=null ? Entity.ReceivedPortCountry : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.ReceivedPortCountry, value))
                    {
                        Entity.ReceivedPortCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedPortCountry);
                }
            }
        }
        public string OrderProjectNo
        {
            get
            {
                return Entity !=null ? Entity.OrderProjectNo : null ;
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderProjectNo, value))
                    {
                        Entity.OrderProjectNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderProjectNo);
                }
            }
        }
        #endregion Bindable Properties
        /// <summary>
        /// Backing field for IsMinimumFiltersSelected. It starts false until
        /// SetIsMinimumFiltersSelected or the public setter assigns it.
        /// </summary>
        private bool _isMinimumFiltersSelected;
        private void OnFromOrderDateChanged()
        {
            // The ToOrderDate rule also reads FromOrderDate, so a change of From is announced as a
            // change of To; listeners on ToOrderDate then see the pair change even though To
            // itself did not.
            RaisePropertyChanged(() => ToOrderDate);
        }

        private void SetIsMinimumFiltersSelected()
        {
            // True when CoyId, OrderNumber, VesselId, SupplierId, AccountCodeId or OrderTitle
            // holds non-blank text, with whitespace counting as blank. For example, all five
            // identifiers blank with OrderTitle "pump" gives true. All six empty or only spaces
            // gives false.
            IsMinimumFiltersSelected = !(string.IsNullOrWhiteSpace(CoyId) && string.IsNullOrWhiteSpace(OrderNumber) && string.IsNullOrWhiteSpace(VesselId) && string.IsNullOrWhiteSpace(SupplierId) && string.IsNullOrWhiteSpace(AccountCodeId)) || !string.IsNullOrWhiteSpace(OrderTitle);
            if (!IsMinimumFiltersSelected)
            {
                // Clearing goes through the property setters. Each filter that really changes is
                // marked dirty, fires its hook and raises its notification. FromOrderDate becoming
                // null also re-notifies ToOrderDate through OnFromOrderDateChanged.
                OrderType = null;
                OrderStage = null;
                // The callback is optional, so it is checked for null before being invoked.
                if (ResetSelectedOrderStageStatus != null)
                {
                    ResetSelectedOrderStageStatus();
                }

                // Both dates end up null, so the From-before-To rule has nothing to report
                // afterwards.
                FromOrderDate = null;
                ToOrderDate = null;
            }
        }

        private void OnInitialised()
        {
            // Setting up validation is the only work done at initialisation.
            CreateValidation();
        }

        private void CreateValidation()
        {
            // The rule is keyed to ToOrderDate. It returns an empty string when the dates are
            // consistent and a message when they are not.
            AddPropertyValidation(() => ToOrderDate, () =>
            {
                var errorMessage = string.Empty;
                // Only the day parts are compared, so a From of 18:00 and a To of 09:00 on the
                // same day pass. A null on either side also passes.
                if (FromOrderDate.HasValue && ToOrderDate.HasValue && FromOrderDate.Value.Date > ToOrderDate.Value.Date)
                {
                    errorMessage = "To Date should be greater than or equal to From Date.";
                }
                return errorMessage;
            });
        }
        /// <summary>
        /// Each of these hooks is called from its setter only on a real change. FromOrderDate has
        /// no partial hook because its handler is the private method above, and the received-port
        /// and project filters have no hook at all.
        /// </summary>
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanged();
        partial void OnOrderTitleChanged();
        partial void OnAccountCodeIdChanged();
        partial void OnOrderStageChanged();
        partial void OnOrderTypeChanged();
        partial void OnToOrderDateChanged();
        partial void OnVesselIdChanged();
        partial void OnSupplierIdChanged();

        public bool IsMinimumFiltersSelected
        {
            get { return _isMinimumFiltersSelected; }
            set
            {
                // Assigns and notifies on every set, even when the value is the same, and never
                // marks the wrapper dirty, since it is held in this class rather than in the
                // entity.
                _isMinimumFiltersSelected = value;
                RaisePropertyChanged(() => IsMinimumFiltersSelected);
            }
        }
    }


}
