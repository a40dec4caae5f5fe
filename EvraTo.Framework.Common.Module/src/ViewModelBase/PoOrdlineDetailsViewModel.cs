/*
 * Exposes one purchase order line entity to the UI as bindable properties. Most getters read
 * through to the wrapped entity and return a default value when there is none, and setters write
 * back only when an entity is present. A setter marks the wrapper dirty only when the value
 * actually changes, yet raises change notification on every assignment to an existing entity.
 * Derived values such as the status colour and parsed status code are computed on each read from
 * the stored keys. A lazily built command opens the order in the purchasing module, and Cleanup
 * releases the cached command and callback before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PurchaseOrderPriority;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PoOrdlineDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.PoOrdlineDetails>
    {
        #region Private Variables
        /// <summary>
        /// Optional callback held by the view model; Cleanup sets it to null so no reference to it
        /// survives cleanup.
        /// </summary>
        private Action RaiseCommandChanges;
        private string _vesselName;
        private int _allocatedQty;
        /// <summary>
        /// Backs AllocatedQtyRequested, which lives only on the view model and is never written to
        /// the entity, so changing it does not mark the wrapper dirty.
        /// </summary>
        private int _allocatedQtyRequested;
        private bool _isSelected;
        private bool _isErrorTriangleVisible;
        private string _ordPort;
        private RelayCommand _navigateOrderDetailsCommand;
        #endregion
        #region Public Props

        public KPI OrderStatusColor
        {
            get
            {
                // Only the urgent priority key maps to red; a null or any other key shows green.
                if (OrdOrderStatus != null && OrdOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderPriority.Urgent))
                {
                    return KPI.Red;
                }
                return KPI.Green;
            }
        }

        public PurchaseOrderStatus? StatusShortCode
        {
            get
            {
                if (OrdStatus != null)
                {
                    PurchaseOrderStatus result;
                    // Null when the stored status key has no matching enum name, as well as when
                    // no status is set.
                    if (Enum.TryParse(EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), OrdStatus), out result))
                    {
                        return result;
                    }
                    else
                        return null;
                }
                return null;
            }
        }

        public DateTime? OrdDateExpectDelivery
        {
            get
            {
                // With no entity this returns a default DateTime rather than null, even though the
                // property is nullable.
                return base.Entity == null ? new DateTime() : Entity.OrdDateExpectDelivery;
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so assigning null over
                    // null counts as unchanged and leaves the dirty state alone.
                    if (!object.Equals(Entity.OrdDateExpectDelivery, value))
                    {
                        Entity.OrdDateExpectDelivery = value;

                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so bindings
                    // refresh on every assignment while an entity is wrapped.
                    RaisePropertyChanged(() => OrdDateExpectDelivery);
                }
            }
        }

        public DateTime OrdDateEntered
        {
            // A missing entity yields DateTime's default value of year 1, not an error.
            get { return base.Entity == null ? new DateTime() : Entity.OrdDateEntered; }
            set
            {
                // Assignments made while no entity is wrapped are dropped and raise no
                // notification.
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.OrdDateEntered, value))
                    {
                        Entity.OrdDateEntered = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdDateEntered);
                }
            }
        }
        public RelayCommand NavigateOrderDetailsCommand
        {
            // Created lazily and cached; Cleanup clears the cache so a later access builds a fresh
            // command.
            get { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail)); }
        }
        #endregion

        #region Private Methods
        private void NavigateOrderDetail()
        {
            // Navigation needs both the company id and the order number; otherwise the command
            // does nothing.
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrdOrderNo))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrdOrderNo, CoyId);
            }
        }
        private void CreateValidations()
        {
            // An empty string means valid. Example: a selected line with 12 allocated against 10
            // enquired returns the message. If RodQtyEnquired is null, the lifted comparison is
            // false, so no message is returned.
            AddPropertyValidation(() => AllocatedQtyRequested, () =>
            {
                // Only selected lines are checked; an unselected line never reports an error
                // however large its allocation.
                return IsSelected ? AllocatedQtyRequested > RodQtyEnquired ? "Allocated quantity is greater than quantity requested by vessel." : string.Empty : string.Empty;
            });
        }
        /// <summary>
        /// Clears this class's own references first and then defers to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _navigateOrderDetailsCommand = null;
            if (RaiseCommandChanges != null)
            {
                RaiseCommandChanges = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Gets the quantity the vessel requested on the order line.
        /// </summary>
        public decimal? RodQtyEnquired
        {
            // Null when no entity is wrapped; the allocation validation compares against this
            // value.
            get { return Entity?.RodQtyEnquired; }
        }

        public int AllocatedQtyRequested
        {
            get { return _allocatedQtyRequested; }
            // No equality check is made, so every assignment raises notification, and the entity
            // and dirty state are untouched.
            set
            {
                _allocatedQtyRequested = value;
                RaisePropertyChanged(() => AllocatedQtyRequested);
            }
        }

        public string OrdStatus
        {
            // Holds the status key text that StatusShortCode parses; null without an entity.
            get { return Entity != null ? Entity.OrdStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdStatus, value))
                    {
                        Entity.OrdStatus = value;
                        // Only a real change marks dirty; StatusShortCode is not raised here, so
                        // bindings to it refresh only when another notification causes a re-read.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrdStatus);
                }
            }
        }

        public string CoyId
        {
            // Company id; it must be non-blank, together with OrdOrderNo, for NavigateOrderDetail
            // to navigate.
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string OrdOrderNo
        {
            // Order number, passed as the first argument to the purchasing navigation call.
            get { return Entity != null ? Entity.OrdOrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdOrderNo, value))
                    {
                        Entity.OrdOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrdOrderNo);
                }
            }
        }

        public string OrdOrderStatus
        {
            // OrderStatusColor compares this against the urgent priority key, but setting it does
            // not raise OrderStatusColor itself.
            get { return Entity != null ? Entity.OrdOrderStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdOrderStatus, value))
                    {
                        Entity.OrdOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrdOrderStatus);
                }
            }
        }
    }
}
