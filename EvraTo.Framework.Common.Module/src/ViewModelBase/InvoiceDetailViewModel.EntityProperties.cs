/*
 * Exposes an invoice detail entity to data binding: each property reads from the wrapped Entity
 * and writes back into it. The constructors either wrap a supplied entity or create a new
 * InvoiceDetail, and pass their own flag values and the caller's dirty-marking choice to the base
 * class. Every setter follows the same order: skip if there is no entity, write and call
 * AddConditionalIsDirty only when the value really differs, then raise a change notification. When
 * Entity is null, the text getters return null, InvoiceStatusId returns 0, and setters do nothing.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Namespace
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using System;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;
    using System.Windows;
    using Telerik.Windows.Controls;
    #endregion
    /// <summary>
    /// Class provides property change and validation support for object InvoiceDetail.
    /// </summary>
    public partial class InvoiceDetailViewModel : BaseEntityWrapper<InvoiceDetail>
    {
        #region Constructors
        /// <summary>
        /// Default constructor accepting entity and navigation arguments
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceDetail</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceDetailViewModel(InvoiceDetail entity,INavigationContext context) : this(entity, context,true) { }

        /// <summary>
        /// Constructor accepting entity and isStartDirty parameters
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceDetail</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceDetailViewModel(InvoiceDetail entity,INavigationContext context, bool isStartMarkingDirty) 
		: base(entity, context,false,isStartMarkingDirty, true) { }

        /// <summary>
        /// Default constructor accepting only navigation argument
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Constructor accepting navigation and bool isStartMarkingDirty parameters
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceDetail(),context,true,isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base class's parameterless constructor implicitly and assigns no entity here,
        /// so the null guards in the accessors below apply if the base leaves Entity unset.
        /// </summary>
        public InvoiceDetailViewModel() { }


        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the VesselName
        /// </summary>
        public string VesselName
        {
            get
            {
                // Returns null instead of throwing when no entity is wrapped, so a binding
                // evaluated before an entity exists shows an empty value.
                return this.Entity == null ? null : this.Entity.VesselName;
            }
            set
            {
                // The early return skips the write, the dirty call and the notification, so
                // assignments made while Entity is null are dropped silently and the UI is not
                // told.
                if(this.Entity == null)
                    return;

                // object.Equals compares strings by content and treats two nulls as equal. Setting
                // "Atlas" over "Atlas" leaves the entity and dirty state unchanged, but setting ""
                // over null counts as a change.
                if(!object.Equals(this.Entity.VesselName, value))
                {
                    this.Entity.VesselName = value;
                    // Called only inside the inequality branch, so reassigning the current value
                    // never reaches the dirty logic.
                    this.AddConditionalIsDirty();
                }
                // Sits outside the inequality check, so a notification is raised even when the
                // value did not change. Bound controls therefore re-read the property after every
                // successful assignment.
                this.RaisePropertyChanged<string>(() => VesselName);
            }
        }

        /// <summary>
        /// Sets and gets the AccountingCompanyId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountingCompanyId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // The comparison is exact and case-sensitive, so "c01" replacing "C01" is written
                // and reaches AddConditionalIsDirty.
                if(!object.Equals(this.Entity.AccountingCompanyId, value))
                {
                    this.Entity.AccountingCompanyId = value;
                    this.AddConditionalIsDirty();
                }
                // The property is passed as a lambda rather than as a string literal, so renaming
                // the property keeps the notification in step at compile time.
                this.RaisePropertyChanged<string>(() => AccountingCompanyId);
            }
        }

        /// <summary>
        /// Sets and gets the OrderNumber
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OrderNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Whitespace counts in the comparison: "PO-1 " and "PO-1" differ, so a trailing
                // space typed by a user is stored and triggers the dirty call.
                if(!object.Equals(this.Entity.OrderNumber, value))
                {
                    this.Entity.OrderNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => OrderNumber);
            }
        }

        /// <summary>
        /// Sets and gets the SupplierName
        /// </summary>
        public string SupplierName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SupplierName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.SupplierName, value))
                {
                    this.Entity.SupplierName = value;
                    // The entity field is assigned before AddConditionalIsDirty runs, so any logic
                    // inside that call sees the new value.
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => SupplierName);
            }
        }

        /// <summary>
        /// Sets and gets the InvoiceCurrency
        /// </summary>
        public string InvoiceCurrency
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InvoiceCurrency;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // An uppercase code replacing the same code in lowercase, such as "EUR" over
                // "eur", is treated as a change because string equality here is ordinal.
                if(!object.Equals(this.Entity.InvoiceCurrency, value))
                {
                    this.Entity.InvoiceCurrency = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => InvoiceCurrency);
            }
        }

        /// <summary>
        /// Sets and gets the Comments
        /// </summary>
        public string Comments
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Comments;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Clearing the text to null when it already holds null is a no-op for the entity
                // and dirty state; only the notification below still fires.
                if(!object.Equals(this.Entity.Comments, value))
                {
                    this.Entity.Comments = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => Comments);
            }
        }

        /// <summary>
        /// Sets and gets the BuyerName
        /// </summary>
        public string BuyerName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BuyerName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.BuyerName, value))
                {
                    this.Entity.BuyerName = value;
                    this.AddConditionalIsDirty();
                }
                // As in the other setters, the notification comes last, after the entity already
                // holds the new value, so handlers that read BuyerName get the updated text.
                this.RaisePropertyChanged<string>(() => BuyerName);
            }
        }

        /// <summary>
        /// Sets and gets the BuyerEmail
        /// </summary>
        public string BuyerEmail
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BuyerEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.BuyerEmail, value))
                {
                    this.Entity.BuyerEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => BuyerEmail);
            }
        }

        /// <summary>
        /// Sets and gets the SuperintendentName
        /// </summary>
        public string SuperintendentName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SuperintendentName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // The same guard-compare-write order applies here; changing it, for example by
                // raising the notification before the write, would let listeners read the old
                // value.
                if(!object.Equals(this.Entity.SuperintendentName, value))
                {
                    this.Entity.SuperintendentName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => SuperintendentName);
            }
        }

        /// <summary>
        /// Sets and gets the SuperintendentEmail
        /// </summary>
        public string SuperintendentEmail
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SuperintendentEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.SuperintendentEmail, value))
                {
                    this.Entity.SuperintendentEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => SuperintendentEmail);
            }
        }

        /// <summary>
        /// Sets and gets the AccountantName
        /// </summary>
        public string AccountantName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountantName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Equal values skip the write, so assigning the same name again does not reach
                // AddConditionalIsDirty.
                if(!object.Equals(this.Entity.AccountantName, value))
                {
                    this.Entity.AccountantName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => AccountantName);
            }
        }

        /// <summary>
        /// Sets and gets the AccountantEmail
        /// </summary>
        public string AccountantEmail
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountantEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.AccountantEmail, value))
                {
                    this.Entity.AccountantEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => AccountantEmail);
            }
        }

        /// <summary>
        /// Sets and gets the SupplierInvoiceNumber
        /// </summary>
        public string SupplierInvoiceNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SupplierInvoiceNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Reassigning the same invoice number, as a binding may do when a field loses
                // focus, leaves the dirty state untouched because of this equality check.
                if(!object.Equals(this.Entity.SupplierInvoiceNumber, value))
                {
                    this.Entity.SupplierInvoiceNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => SupplierInvoiceNumber);
            }
        }

        /// <summary>
        /// Sets and gets the DisputeReason
        /// </summary>
        public string DisputeReason
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DisputeReason;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.DisputeReason, value))
                {
                    this.Entity.DisputeReason = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => DisputeReason);
            }
        }

        /// <summary>
        /// Sets and gets the InvoiceStatusId
        /// </summary>
        public short InvoiceStatusId
        {
            get
            {
                // The (short) cast gives both branches of the conditional the same type. With no
                // entity, the getter yields 0, which a binding cannot tell apart from a real
                // status value of 0.
                return this.Entity == null ? (short)0 : this.Entity.InvoiceStatusId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Both operands are boxed as short, so object.Equals compares them by value: 3
                // against 3 is equal, and 3 against 4 is not.
                if(!object.Equals(this.Entity.InvoiceStatusId, value))
                {
                    // The incoming value is already a short, so it is stored as it arrives; the
                    // setter applies no range or membership check.
                    this.Entity.InvoiceStatusId = value;
                    this.AddConditionalIsDirty();
                }
                // The type argument is short to match the property, unlike the string-typed
                // notifications elsewhere in this class.
                this.RaisePropertyChanged<short>(() => InvoiceStatusId);
            }
        }

        /// <summary>
        /// Sets and gets the OcrId
        /// </summary>
        public string OcrId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OcrId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // A null OcrId and an empty one are treated as different, so switching between
                // them marks the change.
                if(!object.Equals(this.Entity.OcrId, value))
                {
                    this.Entity.OcrId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => OcrId);
            }
        }

        /// <summary>
        /// Sets and gets the OcrDocumentId
        /// </summary>
        public string OcrDocumentId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OcrDocumentId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // The value is stored without format or length checks; whatever the binding
                // supplies is written into the entity.
                if(!object.Equals(this.Entity.OcrDocumentId, value))
                {
                    this.Entity.OcrDocumentId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => OcrDocumentId);
            }
        }

        /// <summary>
        /// Sets and gets the VarianceApproverName
        /// </summary>
        public string VarianceApproverName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VarianceApproverName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Follows the same equality rule as the other text properties: content equality,
                // with null equal only to null.
                if(!object.Equals(this.Entity.VarianceApproverName, value))
                {
                    this.Entity.VarianceApproverName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => VarianceApproverName);
            }
        }

        /// <summary>
        /// Sets and gets the VarianceApproverEmail
        /// </summary>
        public string VarianceApproverEmail
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VarianceApproverEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.VarianceApproverEmail, value))
                {
                    this.Entity.VarianceApproverEmail = value;
                    // The dirty call is reached only from inside the inequality branch, as in
                    // every setter in this class, so the dirty state tracks real edits and not
                    // repeated assignments.
                    this.AddConditionalIsDirty();
                }
                // Raised after the write on every path except a null entity, consistent with the
                // other properties in this class.
                this.RaisePropertyChanged<string>(() => VarianceApproverEmail);
            }
        }
        #endregion
    }
}
