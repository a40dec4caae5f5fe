/*
 * Wraps a WHOrderResponse entity so that views can bind to it, exposing its order and vessel
 * fields alongside values kept only in the view model. The entity-backed string properties read
 * through Entity and give null when there is none. They write only when an entity is wrapped, and
 * they mark the wrapper dirty only on a real change. Stage, status and freight values live in
 * backing fields set through Set, so changing them never touches the entity or the dirty state.
 * The constructors either wrap a supplied entity or create a new one, and both paths run
 * OnInitialised to register validation rules.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class WHOrderResponseViewModel : BaseEntityWrapper<WHOrderResponse>
    {

        #region Fields
        #endregion

        #region Properties
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                // With no wrapped entity, the assignment is dropped and no notification is raised.
                if (Entity is not null)
                {
                    // Because object.Equals treats two nulls as equal, only a real change writes
                    // the entity and calls AddConditionalIsDirty. The notification below still
                    // fires on every assignment while an entity is wrapped.
                    if (!Equals(Entity.VesselId, value))
                    { Entity.VesselId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VesselName, value))
                    { Entity.VesselName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        public string OrderId
        {
            get => Entity?.OrderId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderId, value))
                    { Entity.OrderId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }


        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    { Entity.OrderNumber = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }


        public string OrderTitle
        {
            get => Entity?.OrderTitle;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    { Entity.OrderTitle = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }


        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    { Entity.SupplierName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }


        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// This is kept in the view model, not on the entity, so setting it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string PurchaseOrderStage
        {
            get
            {
                return _purchaseOrderStage;
            }

            set
            {
                Set(() => PurchaseOrderStage, ref _purchaseOrderStage, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps the caller's entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public WHOrderResponseViewModel(WHOrderResponse entity,
                  INavigationContext context)
                  : this(entity, context, true)
        { }

        /// <summary>
        /// The supplied entity is passed to the base unchanged rather than replaced.
        /// </summary>
        public WHOrderResponseViewModel(WHOrderResponse entity,
                      INavigationContext context,
                      bool isStartMarkingDirty)
                      : base(entity, context, false, isStartMarkingDirty, true)
        {
            // no view - don't raise notification
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a newly created entity.
        /// </summary>
        public WHOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Starts from a fresh WHOrderResponse, so every entity-backed property begins at that
        /// type's defaults.
        /// </summary>
        public WHOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WHOrderResponse(), context, true, isStartMarkingDirty, true)
        {
            // view - raise notification
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so AddValidationsRule is not called for instances
        /// built this way.
        /// </summary>
        public WHOrderResponseViewModel()
        { }
        #endregion

        /// <summary>
        /// Both context-taking construction paths end here after the base constructor has run, so
        /// rules are added once per instance.
        /// </summary>
        void OnInitialised()
        {
            AddValidationsRule();
        }
        #region Properties
        public string OrderStatus
        {
            get
            {
                return _orderStatus;
            }

            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }

        /// <summary>
        /// Computed on each read. Concatenation turns null parts into empty text:
        /// AccountingCompanyId "A1" with OrderNumber null gives "A1 - ". The setters of the two
        /// parts raise only their own names, not this one.
        /// </summary>
        public string AccountingCompanyIdAndOrderNumber
        {
            get
            {
                return AccountingCompanyId + " - " + OrderNumber;
            }
        }

        public string FreightOrderNumber
        {
            get
            {
                return _freightOrderNumber;
            }

            set
            {
                Set(() => FreightOrderNumber, ref _freightOrderNumber, value);
            }
        }

        public string FreightCoyId
        {
            get
            {
                return _freightCoyId;
            }

            set
            {
                Set(() => FreightCoyId, ref _freightCoyId, value);
            }
        }

        #region Commands
        #endregion
        #endregion

        /// <summary>
        /// Clears both navigation command fields so the instance stops holding them, then lets the
        /// base class run its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _navigateOrderCommand = null;
            _navigateFreightOrderCommand = null;
            base.Cleanup();
        }
    }
}
