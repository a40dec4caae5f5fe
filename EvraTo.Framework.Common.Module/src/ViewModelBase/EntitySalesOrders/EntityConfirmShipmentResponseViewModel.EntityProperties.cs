/*
 * Presents one shipment-confirmation request to the screen and records edits back into it. The
 * first group of properties reads from and writes through to the wrapped
 * ConfirmShipmentDetailRequest, marking the wrapper dirty only on a real change. The second group
 * keeps its values in fields on the wrapper itself through Set, so those values never reach the
 * entity and never mark it dirty. The only link between the two groups is StatusId: a real change
 * to it triggers a lookup that fills StatusName and StatusDescription. Without an entity, every
 * write-through property reads as null and ignores writes, while the wrapper-held properties still
 * work.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    using System;
    using EvraTo.Framework.Common.Model.SalesOrder;
    using System.Threading;
    using Microsoft.Practices.Prism.Commands;
    using System.ComponentModel.DataAnnotations;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Common.Model.Purchasing;
    using Model;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared;
    using Telerik.Windows.Controls;
    using System.Windows;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using Newtonsoft.Json;
    using System.Linq;
    using Contracts.Custom.Purchasing;
    using KPI = EvraTo.Framework.Common.Model.KPI;

    /// <summary>
    /// Wraps a ConfirmShipmentDetailRequest for shipment confirmation. The entity-backed properties
    /// follow the shared rule. A real StatusId change also starts a lookup of that status's name
    /// and description.
    /// </summary>
    public partial class EntityConfirmShipmentResponseViewModel : BaseEntityWrapper<ConfirmShipmentDetailRequest>
    {

        #region Public properties 
        public string CoyId
        {
            // default(string) is null, so a wrapper without an entity shows an empty company id
            // rather than throwing.
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                // With no entity the assignment is dropped entirely and no change notice is
                // raised, so a bound editor keeps showing what the user typed.
                if (Entity != null)
                {
                    // Strings compare by exact ordinal content, so "abc" to "ABC" counts as a
                    // change and marks the wrapper dirty, while null to null does not.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for every set while an entity is present, even when the value is
                    // unchanged, so bindings re-read the stored value.
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }

        /// <summary>
        /// Same write-through rule as CoyId; only the stored field differs.
        /// </summary>
        public string SloId
        {
            get { return Entity != null ? Entity.SloId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SloId, value))
                    {
                        Entity.SloId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SloId);
                }
            }
        }

        public string DeliveryNotes
        {
            get { return Entity != null ? Entity.DeliveryNotes : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeliveryNotes, value))
                    {
                        Entity.DeliveryNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeliveryNotes);
                }
            }
        }

        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        // This runs only on a real change, and only after the entity holds the new
                        // id, because the lookup matches against Entity.StatusId. It is not
                        // awaited. So the StatusId notification below fires before StatusName and
                        // StatusDescription are filled.
                        OnStatusIdChanged();
                    }
                    // This notice also fires when the same id is written back, but the status
                    // lookup does not run then, so StatusName and StatusDescription stay as they
                    // were.
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        
        public List<SalesOrderLineDetails> OrderLines
        {
            get { return Entity != null ? Entity.OrderLines : default(List<SalesOrderLineDetails>); }
            set
            {
                if (Entity != null)
                {
                    // For lists, object.Equals compares references. Adding or removing items in
                    // the same list neither marks dirty nor notifies. Only assigning a different
                    // list instance does.
                    if (!object.Equals(Entity.OrderLines, value))
                    {
                        Entity.OrderLines = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderLines);
                }
            }
        }
        /// <summary>
        /// Edits made inside the existing header object do not pass through this setter, so they
        /// neither mark the wrapper dirty nor raise this notice; only assigning a header that is
        /// not equal to the stored one does.
        /// </summary>
        public SalesShipmentHeaderDetails ShipmentDetails
        {
            get { return Entity != null ? Entity.ShipmentDetails : default(SalesShipmentHeaderDetails); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipmentDetails, value))
                    {
                        Entity.ShipmentDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipmentDetails);
                }
            }
        }

        #endregion
        #region Private property
        #endregion 
        #region Public property
        /// <summary>
        /// This and the properties below are held on the wrapper, not the entity. Set writes only
        /// the backing field and never calls AddConditionalIsDirty, so changing them leaves the
        /// dirty state untouched.
        /// </summary>
        public string OrderName
        {
            get { return _orderName; }
            set { Set(() => OrderName, ref _orderName, value); }
        }

        public DateTime? QuoteCreatedDate
        {
            get { return _quoteCreatedDate; }
            set { Set(() => QuoteCreatedDate, ref _quoteCreatedDate, value); }
        }

        /// <summary>
        /// This value is separate from any date in the entity; filling it does not update the
        /// request.
        /// </summary>
        public DateTime? OrderDate
        {
            get { return _orderDate; }
            set { Set(() => OrderDate, ref _orderDate, value); }
        }

        public string CoyName
        {
            get { return _coyName; }
            set { Set(() => CoyName, ref _coyName, value); }
        }

        /// <summary>
        /// Until the lookup started by a StatusId change assigns new text, this property keeps the
        /// previous status's text.
        /// </summary>
        public string StatusName
        {
            get { return _statusName; }
            set { Set(() => StatusName, ref _statusName, value); }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        public string CurrencyId
        {
            get { return _currencyId; }
            set { Set(() => CurrencyId, ref _currencyId, value); }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// This is a shortcut for the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public EntityConfirmShipmentResponseViewModel(ConfirmShipmentDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// This wraps an entity the caller supplies. The third base argument is false here and true
        /// where the wrapper creates its own request.
        /// </summary>
        public EntityConfirmShipmentResponseViewModel(ConfirmShipmentDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains to the overload that creates a fresh request, with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public EntityConfirmShipmentResponseViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// This creates a new ConfirmShipmentDetailRequest for the wrapper, passing true as the
        /// third base argument.
        /// </summary>
        public EntityConfirmShipmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ConfirmShipmentDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps no entity: every write-through getter returns null and every write-through setter
        /// does nothing, while the wrapper-held properties can still be set.
        /// </summary>
        public EntityConfirmShipmentResponseViewModel() { }

        #endregion
        #region on status change
        #endregion
        /// <summary>
        /// Adds nothing to the base cleanup; the wrapper-held fields such as StatusName are not
        /// reset here.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
