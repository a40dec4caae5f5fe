namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Namespace
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.Unity;
    using System;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;
    using System.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Common.Services.Resource;
    using EvraTo.Framework.Common.Control;
    #endregion
    /// <summary>
    /// Class provides property change and validation support for object InvoiceDetail.
    /// </summary>
    public class InvoiceDetailViewModel : BaseEntityWrapper<InvoiceDetail>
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
        /// The parameterless constructor passes no entity to the base, unlike the other four, which
        /// take one from the caller or create a new InvoiceDetail. Every property guards against a
        /// null Entity: getters then return the type's default, and setters return before storing
        /// or notifying.
        /// </summary>
        public InvoiceDetailViewModel() { }


        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the VesselName
        /// </summary>
        public string VesselName
        {
            // With no entity the getter yields null instead of throwing, so a binding read before
            // an entity is attached shows an empty field.
            get
            {
                return this.Entity == null ? (string)null : this.Entity.VesselName;
            }
            // The value is stored and marked dirty only when it differs from the entity's current
            // value. PropertyChanged is raised on every call, so re-entering the same text
            // refreshes bound controls without marking the record changed.
            set
            {
                // Returning here also skips the notification, so a value entered while no entity
                // is attached is dropped and the bound control is not told.
                if(this.Entity == null)
                    return;

                // Both sides are boxed, so this uses string equality, which is ordinal and
                // case-sensitive: changing "abc" to "ABC" counts as a change and marks the record
                // dirty.
                if(!object.Equals((object)this.Entity.VesselName, (object)value))
                {
                    this.Entity.VesselName = value;
                    // AddConditionalIsDirty runs after the entity has been updated, so anything it
                    // reads already sees the new value.
                    this.AddConditionalIsDirty();
                }
                // MVVM Light reads the property name from this lambda, so a rename stays in step.
                // The lambda must name this same property, or bindings to it will not update.
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => VesselName));
            }
        }

        /// <summary>
        /// Sets and gets the AccountingCompanyId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.AccountingCompanyId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.AccountingCompanyId, (object)value))
                {
                    this.Entity.AccountingCompanyId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => AccountingCompanyId));
            }
        }

        /// <summary>
        /// Sets and gets the OrderNumber
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.OrderNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.OrderNumber, (object)value))
                {
                    this.Entity.OrderNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => OrderNumber));
            }
        }

        /// <summary>
        /// Sets and gets the GoodsAmount
        /// </summary>
        public decimal GoodsAmount
        {
            get
            {
                // GoodsAmount is non-nullable, so with no entity the getter returns zero, and a
                // view cannot tell a missing record from a zero amount.
                return this.Entity == null ? Decimal.Zero : this.Entity.GoodsAmount;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Decimal equality compares value, not scale. Changing 10.5 to 10.50 counts as
                // unchanged, so the entity keeps its old scale and no dirty mark is added.
                if(!object.Equals((object)this.Entity.GoodsAmount, (object)value))
                {
                    this.Entity.GoodsAmount = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<decimal>((System.Linq.Expressions.Expression<Func<decimal>>)(() => GoodsAmount));
            }
        }

        /// <summary>
        /// Sets and gets the FreightAmount
        /// </summary>
        public Decimal? FreightAmount
        {
            get
            {
                // With no entity an empty Decimal? is returned, the same as a freight amount that
                // was never set.
                return this.Entity == null ? new Decimal?() : this.Entity.FreightAmount;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // A boxed Decimal? with no value becomes null, so null to null is equal and adds
                // no dirty mark. Null to 0 does count as a change.
                if(!object.Equals((object)this.Entity.FreightAmount, (object)value))
                {
                    this.Entity.FreightAmount = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((System.Linq.Expressions.Expression<Func<Decimal?>>)(() => FreightAmount));
            }
        }

        /// <summary>
        /// Sets and gets the TaxAmount
        /// </summary>
        public Decimal? TaxAmount
        {
            get
            {
                // Same as FreightAmount: no entity and an unset tax amount both read as an empty
                // Decimal?.
                return this.Entity == null ? new Decimal?() : this.Entity.TaxAmount;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.TaxAmount, (object)value))
                {
                    this.Entity.TaxAmount = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((System.Linq.Expressions.Expression<Func<Decimal?>>)(() => TaxAmount));
            }
        }

        /// <summary>
        /// Sets and gets the SupplierName
        /// </summary>
        public string SupplierName
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.SupplierName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.SupplierName, (object)value))
                {
                    this.Entity.SupplierName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => SupplierName));
            }
        }

        /// <summary>
        /// Sets and gets the InvoiceCurrency
        /// </summary>
        public string InvoiceCurrency
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.InvoiceCurrency;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.InvoiceCurrency, (object)value))
                {
                    this.Entity.InvoiceCurrency = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => InvoiceCurrency));
            }
        }

        /// <summary>
        /// Sets and gets the Comments
        /// </summary>
        public string Comments
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.Comments;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.Comments, (object)value))
                {
                    this.Entity.Comments = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => Comments));
            }
        }

        /// <summary>
        /// Sets and gets the InvoiceDate
        /// </summary>
        public DateTime? InvoiceDate
        {
            get
            {
                // With no entity the date reads as empty, the same as an invoice with no date set.
                return this.Entity == null ? new DateTime?() : this.Entity.InvoiceDate;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // DateTime equality compares ticks only and ignores Kind. Replacing a local value
                // with a UTC value of the same ticks is treated as unchanged, so the entity keeps
                // the original Kind.
                if(!object.Equals((object)this.Entity.InvoiceDate, (object)value))
                {
                    this.Entity.InvoiceDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((System.Linq.Expressions.Expression<Func<DateTime?>>)(() => InvoiceDate));
            }
        }

        /// <summary>
        /// Sets and gets the RecordedDate
        /// </summary>
        public DateTime? RecordedDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.RecordedDate;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Same tick-only comparison as InvoiceDate, so a change of Kind alone is not
                // stored.
                if(!object.Equals((object)this.Entity.RecordedDate, (object)value))
                {
                    this.Entity.RecordedDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((System.Linq.Expressions.Expression<Func<DateTime?>>)(() => RecordedDate));
            }
        }

        /// <summary>
        /// Sets and gets the PostedDate
        /// </summary>
        public DateTime? PostedDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.PostedDate;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.PostedDate, (object)value))
                {
                    this.Entity.PostedDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((System.Linq.Expressions.Expression<Func<DateTime?>>)(() => PostedDate));
            }
        }

        /// <summary>
        /// Sets and gets the PaidDate
        /// </summary>
        public DateTime? PaidDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.PaidDate;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.PaidDate, (object)value))
                {
                    this.Entity.PaidDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((System.Linq.Expressions.Expression<Func<DateTime?>>)(() => PaidDate));
            }
        }

        /// <summary>
        /// Sets and gets the BuyerName
        /// </summary>
        public string BuyerName
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.BuyerName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.BuyerName, (object)value))
                {
                    this.Entity.BuyerName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => BuyerName));
            }
        }

        /// <summary>
        /// Sets and gets the BuyerEmail
        /// </summary>
        public string BuyerEmail
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.BuyerEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.BuyerEmail, (object)value))
                {
                    this.Entity.BuyerEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => BuyerEmail));
            }
        }

        /// <summary>
        /// Sets and gets the SuperintendentName
        /// </summary>
        public string SuperintendentName
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.SuperintendentName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.SuperintendentName, (object)value))
                {
                    this.Entity.SuperintendentName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => SuperintendentName));
            }
        }

        /// <summary>
        /// Sets and gets the SuperintendentEmail
        /// </summary>
        public string SuperintendentEmail
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.SuperintendentEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.SuperintendentEmail, (object)value))
                {
                    this.Entity.SuperintendentEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => SuperintendentEmail));
            }
        }

        /// <summary>
        /// Sets and gets the AccountantName
        /// </summary>
        public string AccountantName
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.AccountantName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.AccountantName, (object)value))
                {
                    this.Entity.AccountantName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => AccountantName));
            }
        }

        /// <summary>
        /// Sets and gets the AccountantEmail
        /// </summary>
        public string AccountantEmail
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.AccountantEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.AccountantEmail, (object)value))
                {
                    this.Entity.AccountantEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => AccountantEmail));
            }
        }

        /// <summary>
        /// Sets and gets the SupplierInvoiceNumber
        /// </summary>
        public string SupplierInvoiceNumber
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.SupplierInvoiceNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.SupplierInvoiceNumber, (object)value))
                {
                    this.Entity.SupplierInvoiceNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => SupplierInvoiceNumber));
            }
        }

        /// <summary>
        /// Sets and gets the DisputeReason
        /// </summary>
        public string DisputeReason
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.DisputeReason;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.DisputeReason, (object)value))
                {
                    this.Entity.DisputeReason = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => DisputeReason));
            }
        }

        /// <summary>
        /// Sets and gets the InvoiceStatusId
        /// </summary>
        public short InvoiceStatusId
        {
            get
            {
                // With no entity the status reads as 0, indistinguishable from an entity whose
                // status is 0.
                return this.Entity == null ? (short)0 : this.Entity.InvoiceStatusId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.InvoiceStatusId, (object)value))
                {
                    this.Entity.InvoiceStatusId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<short>((System.Linq.Expressions.Expression<Func<short>>)(() => InvoiceStatusId));
            }
        }

        /// <summary>
        /// Sets and gets the OcrId
        /// </summary>
        public string OcrId
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.OcrId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.OcrId, (object)value))
                {
                    this.Entity.OcrId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => OcrId));
            }
        }

        /// <summary>
        /// Sets and gets the OcrDocumentId
        /// </summary>
        public string OcrDocumentId
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.OcrDocumentId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.OcrDocumentId, (object)value))
                {
                    this.Entity.OcrDocumentId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => OcrDocumentId));
            }
        }

        /// <summary>
        /// Sets and gets the OcrCreatedOn
        /// </summary>
        public DateTime? OcrCreatedOn
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.OcrCreatedOn;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.OcrCreatedOn, (object)value))
                {
                    this.Entity.OcrCreatedOn = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((System.Linq.Expressions.Expression<Func<DateTime?>>)(() => OcrCreatedOn));
            }
        }

        /// <summary>
        /// Sets and gets the OcrStatus
        /// </summary>
        public int? OcrStatus
        {
            get
            {
                // OcrStatus is nullable, so no entity and an unset status both read as empty. A
                // stored 0 is a distinct value.
                return this.Entity == null ? new int?() : this.Entity.OcrStatus;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.OcrStatus, (object)value))
                {
                    this.Entity.OcrStatus = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int?>((System.Linq.Expressions.Expression<Func<int?>>)(() => OcrStatus));
            }
        }

        /// <summary>
        /// Sets and gets the PackagingAmount
        /// </summary>
        public Decimal? PackagingAmount
        {
            get
            {
                // Same nullable rule as the other amounts: null to 0 is a change, and null to null
                // is not.
                return this.Entity == null ? new Decimal?() : this.Entity.PackagingAmount;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.PackagingAmount, (object)value))
                {
                    this.Entity.PackagingAmount = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((System.Linq.Expressions.Expression<Func<Decimal?>>)(() => PackagingAmount));
            }
        }

        /// <summary>
        /// Sets and gets the IsProforma
        /// </summary>
        public bool? IsProforma
        {
            get
            {
                // IsProforma has three states. With no entity it reads as null, the same as "not
                // set" rather than false.
                return this.Entity == null ? new bool?() : this.Entity.IsProforma;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Null, false and true all compare as distinct, so moving from null to false marks
                // the record dirty.
                if(!object.Equals((object)this.Entity.IsProforma, (object)value))
                {
                    this.Entity.IsProforma = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<bool?>((System.Linq.Expressions.Expression<Func<bool?>>)(() => IsProforma));
            }
        }

        /// <summary>
        /// Sets and gets the VarianceApproverName
        /// </summary>
        public string VarianceApproverName
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.VarianceApproverName;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.VarianceApproverName, (object)value))
                {
                    this.Entity.VarianceApproverName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => VarianceApproverName));
            }
        }

        /// <summary>
        /// Sets and gets the VarianceApproverEmail
        /// </summary>
        public string VarianceApproverEmail
        {
            get
            {
                return this.Entity == null ? (string)null : this.Entity.VarianceApproverEmail;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals((object)this.Entity.VarianceApproverEmail, (object)value))
                {
                    this.Entity.VarianceApproverEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((System.Linq.Expressions.Expression<Func<string>>)(() => VarianceApproverEmail));
            }
        }
        #endregion
    }
}
