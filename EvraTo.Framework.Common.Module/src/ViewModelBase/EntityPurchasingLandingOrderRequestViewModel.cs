/*
 * Wraps an EntityPurchasingLandingOrderRequest for data binding. The entity-backed properties read
 * from the entity and, on assignment, write back, call AddConditionalIsDirty when the value
 * changes and raise a change notification; they do nothing while no entity is wrapped. EosId adds
 * one step: it recomputes four stage flags from the new value through OnEosIdChanged. Those flags
 * are view-model state kept in private fields, not in the entity, so changing them never calls
 * AddConditionalIsDirty.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityPurchasingLandingOrderRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityPurchasingLandingOrderRequest>
    {
        #region Properties
        /// <summary>
        /// Same pattern as the other entity-backed properties: the getter yields null with no
        /// entity, and the setter ignores assignments until an entity exists.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.AccountingCompanyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        public string EosId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.EosId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only a real change reaches OnEosIdChanged. Assigning the value already
                    // stored leaves the stage flags as they are, and with no entity neither the
                    // entity nor the flags change.
                    if (!object.Equals(this.Entity.EosId, value))
                    {
                        this.Entity.EosId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new value, because OnEosIdChanged reads
                        // it back through the EosId getter. As a result, the stage flag
                        // notifications go out before the EosId notification below.
                        OnEosIdChanged();
                    }

                    RaisePropertyChanged(() => this.EosId);
                }
            }
        }

        /// <summary>
        /// Each order flag below is stored on the entity independently, and nothing in this class
        /// keeps them consistent with one another, so any combination can be set.
        /// </summary>
        public bool IsConfirmedOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsConfirmedOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsConfirmedOrders, value))
                    {
                        this.Entity.IsConfirmedOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsConfirmedOrders);
                }
            }
        }

        public bool IsNonConfirmedOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsNonConfirmedOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNonConfirmedOrders, value))
                    {
                        this.Entity.IsNonConfirmedOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsNonConfirmedOrders);
                }
            }
        }

        public bool IsOverdueOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsOverdueOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverdueOrders, value))
                    {
                        this.Entity.IsOverdueOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOverdueOrders);
                }
            }
        }

        public bool IsOpenOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsOpenOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOpenOrders, value))
                    {
                        this.Entity.IsOpenOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOpenOrders);
                }
            }
        }

        public bool IsHoldOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsHoldOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsHoldOrders, value))
                    {
                        this.Entity.IsHoldOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsHoldOrders);
                }
            }
        }

        public bool IsCancelOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsCancelOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCancelOrders, value))
                    {
                        this.Entity.IsCancelOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCancelOrders);
                }
            }
        }

        public string PatIdOrderPriority
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PatIdOrderPriority;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PatIdOrderPriority, value))
                    {
                        this.Entity.PatIdOrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PatIdOrderPriority);
                }
            }
        }

        public bool IsCloseOrders
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsCloseOrders;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCloseOrders, value))
                    {
                        this.Entity.IsCloseOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCloseOrders);
                }
            }
        }

        /// <summary>
        /// Nullable enum: object.Equals compares the boxed values, so null against null counts as
        /// equal and skips the dirty call, while null against any member counts as a change.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType? UserMenuItemType
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType?) : this.Entity.UserMenuItemType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserMenuItemType, value))
                    {
                        this.Entity.UserMenuItemType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UserMenuItemType);
                }
            }
        }

        public string OfficeIdentifier
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OfficeIdentifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfficeIdentifier, value))
                    {
                        this.Entity.OfficeIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OfficeIdentifier);
                }
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Sets each stage flag to whether EosId equals the key value that GetKeyValue returns for
        /// the matching EntityPurchaseOrderStage member, using string content comparison. If EosId
        /// matches none of the four, for instance after it is set to null, all four flags become
        /// false. Within this class body it is called only from the EosId setter.
        /// </summary>
        void OnEosIdChanged()
        {
            this.IsRequisitionStage = this.EosId == EntityPurchaseOrderStage.Requisition.GetKeyValue();
            this.IsEnquiryStage = this.EosId == EntityPurchaseOrderStage.Enquiry.GetKeyValue();
            this.IsAuthoriseEnquiryStage = this.EosId == EntityPurchaseOrderStage.Authorise.GetKeyValue();
            this.IsPurchaseOrder = this.EosId == EntityPurchaseOrderStage.PurchaseOrder.GetKeyValue();
        }
        #endregion Methods

        #region Private Fields
        private bool _isTotalInvoices;
        private bool _isDisputedInvoices;
        /// <summary>
        /// Backing state for the stage flag properties below. It lives only in this wrapper and is
        /// not written to the entity.
        /// </summary>
        private bool _isPurchaseOrder;
        private bool _isRequisitionStage;
        private bool _isAuthoriseEnquiryStage;
        private bool _isEnquiryStage;
        #endregion Private Fields

        /// <summary>
        /// Unlike the entity-backed properties, these setters need no wrapped entity and raise a
        /// notification on every assignment, even an unchanged one. They do not call
        /// AddConditionalIsDirty.
        /// </summary>
        public bool IsPurchaseOrder
        {
            get { return _isPurchaseOrder; }
            set
            {
                _isPurchaseOrder = value;
                RaisePropertyChanged(() => IsPurchaseOrder);
            }
        }

        /// <summary>
        /// OnEosIdChanged sets this true when EosId equals the Requisition stage key. A direct
        /// assignment here is overwritten on the next real change of EosId.
        /// </summary>
        public bool IsRequisitionStage
        {
            get { return _isRequisitionStage; }
            set
            {
                _isRequisitionStage = value;
                RaisePropertyChanged(() => IsRequisitionStage);
            }
        }

        /// <summary>
        /// Follows the Authorise member of EntityPurchaseOrderStage, as set in OnEosIdChanged.
        /// </summary>
        public bool IsAuthoriseEnquiryStage
        {
            get { return _isAuthoriseEnquiryStage; }
            set
            {
                _isAuthoriseEnquiryStage = value;
                RaisePropertyChanged(() => IsAuthoriseEnquiryStage);
            }
        }

        /// <summary>
        /// Follows the Enquiry member of EntityPurchaseOrderStage, as set in OnEosIdChanged.
        /// </summary>
        public bool IsEnquiryStage
        {
            get { return _isEnquiryStage; }
            set
            {
                _isEnquiryStage = value;
                RaisePropertyChanged(() => IsEnquiryStage);
            }
        }
    }
}
