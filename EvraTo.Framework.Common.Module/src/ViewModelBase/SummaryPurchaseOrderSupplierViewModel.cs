/*
 * Wraps a supplier summary entity for binding: supplier and purchase-order references,
 * authorisation and confirmation details, chase dates, authorisation reason text and a nested
 * CompanyDetails object. Every property reads and writes the wrapped Entity directly and keeps no
 * local state. Each setter runs the shared sequence: a null-entity guard, then an Object.Equals
 * check that decides whether to write and call AddConditionalIsDirty, then a PropertyChanged
 * notification for any write that reaches an entity. Unlike the freight view model, no constructor
 * here creates an entity, so callers either pass one in or rely on the base type.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SummaryPurchaseOrderSupplierViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderSupplier>
    {
        /// <summary>
        /// Leaves Entity as the base type sets it; until an entity is wrapped, reads return null
        /// and writes are dropped without a notification.
        /// </summary>
        public SummaryPurchaseOrderSupplierViewModel()
        {
        }

        /// <summary>
        /// Wraps the caller's entity together with the navigation context, and all later property
        /// access goes through that entity.
        /// </summary>
        public SummaryPurchaseOrderSupplierViewModel(EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderSupplier entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region SupplierReference
        public string SupplierReference
        {
            get { return Entity == null ? default(string) : Entity.SupplierReference; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierReference, value))
                    {
                        Entity.SupplierReference = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReference);
                }
            }
        }

        #endregion

        #region DateAuthorised
        public DateTime? DateAuthorised
        {
            get { return Entity == null ? default(DateTime?) : Entity.DateAuthorised; }
            set
            {
                if (Entity != null)
                {
                    // Dates are compared by ticks alone, so re-entering the same instant does not
                    // mark the entity dirty even if its DateTimeKind differs.
                    if (!Object.Equals(Entity.DateAuthorised, value))
                    {
                        Entity.DateAuthorised = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateAuthorised);
                }
            }
        }

        #endregion

        #region AuthorisedBy
        public string AuthorisedBy
        {
            get { return Entity == null ? default(string) : Entity.AuthorisedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuthorisedBy, value))
                    {
                        Entity.AuthorisedBy = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthorisedBy);
                }
            }
        }

        #endregion

        #region CompanyDetails
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyDetails
        {
            get { return Entity == null ? default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails) : Entity.CompanyDetails; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals uses whatever Equals CompanyDetails defines. If that type does
                    // not override it, a new instance with identical contents still counts as a
                    // change and marks the entity dirty.
                    if (!Object.Equals(Entity.CompanyDetails, value))
                    {
                        Entity.CompanyDetails = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyDetails);
                }
            }
        }

        #endregion
        #region ConfirmationDate
        public DateTime? ConfirmationDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ConfirmationDate; }
            set
            {
                if (Entity != null)
                {
                    // Setting a confirmation date when one is already stored overwrites it only if
                    // the ticks differ; an equal date leaves the dirty state alone but still
                    // notifies.
                    if (!Object.Equals(Entity.ConfirmationDate, value))
                    {
                        Entity.ConfirmationDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConfirmationDate);
                }
            }
        }

        #endregion

        #region PurchaseOrderId 
        public string PurchaseOrderId
        {
            get { return Entity == null ? default(string) : Entity.PurchaseOrderId; }
            set
            {
                if (Entity != null)
                {
                    // Identifiers are compared ordinally, so a value that differs only by letter
                    // case is written and marks the entity dirty.
                    if (!Object.Equals(Entity.PurchaseOrderId, value))
                    {
                        Entity.PurchaseOrderId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderId);
                }
            }
        }

        #endregion 

        #region PurchaseOrderChasedDate
        public DateTime? PurchaseOrderChasedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.PurchaseOrderChasedDate; }
            set
            {
                if (Entity != null)
                {
                    // Going from a set chase date back to null is a change and marks the entity
                    // dirty, while assigning null to an already-null date only re-raises the
                    // notification.
                    if (!Object.Equals(Entity.PurchaseOrderChasedDate, value))
                    {
                        Entity.PurchaseOrderChasedDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderChasedDate);
                }
            }
        }

        #endregion

        #region InvoiceChasedDate
        public DateTime? InvoiceChasedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceChasedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceChasedDate, value))
                    {
                        Entity.InvoiceChasedDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceChasedDate);
                }
            }
        }

        #endregion

        #region PoSupConfirmationRef
        public string PoSupConfirmationRef
        {
            get { return Entity == null ? default(string) : Entity.PoSupConfirmationRef; }
            set
            {
                if (Entity != null)
                {
                    // The new reference replaces the stored one only if it differs by ordinal
                    // string comparison; the notification is raised either way.
                    if (!Object.Equals(Entity.PoSupConfirmationRef, value))
                    {
                        Entity.PoSupConfirmationRef = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoSupConfirmationRef);
                }
            }
        }

        #endregion

        #region PatIdAuthReason
        public string PatIdAuthReason
        {
            get { return Entity == null ? default(string) : Entity.PatIdAuthReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PatIdAuthReason, value))
                    {
                        Entity.PatIdAuthReason = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdAuthReason);
                }
            }
        }

        #endregion

        #region OrderAuthReasonDesc
        public string OrderAuthReasonDesc
        {
            get { return Entity == null ? default(string) : Entity.OrderAuthReasonDesc; }
            set
            {
                if (Entity != null)
                {
                    // As with every other property, a write made before any entity is wrapped is
                    // silently ignored, so wrap or load the entity before assigning this reason
                    // text.
                    if (!Object.Equals(Entity.OrderAuthReasonDesc, value))
                    {
                        Entity.OrderAuthReasonDesc = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAuthReasonDesc);
                }
            }
        }

        #endregion
    }
 }
