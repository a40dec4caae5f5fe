/*
 * Wraps a SalesInvoiceHeaderDetail so its temporary invoice header and customer AP flag can be
 * bound, using the same guarded setter as the detail view model. The setter does nothing without
 * an entity, writes and calls AddConditionalIsDirty only on a difference, and notifies either way.
 * Constructors either wrap a given entity or create a new one, defaulting isStartMarkingDirty to
 * true.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SalesInvoiceHeaderDetailViewModel : BaseEntityWrapper<SalesInvoiceHeaderDetail>
    {
        #region Properties
        /// <summary>
        /// Object.Equals here defers to InvoiceHeaderTemporaryMain's Equals, so a different
        /// instance counts as a change unless that type says otherwise.
        /// </summary>
        public InvoiceHeaderTemporaryMain InvoiceTemporaryHeader { get { return this.Entity != null ? this.Entity.InvoiceTemporaryHeader : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceTemporaryHeader, value)) { this.Entity.InvoiceTemporaryHeader = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceTemporaryHeader); } } }
        public bool IsCustomerAPEnabled { get { return this.Entity != null ? this.Entity.IsCustomerAPEnabled : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsCustomerAPEnabled, value)) { this.Entity.IsCustomerAPEnabled = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsCustomerAPEnabled); } } }
        #endregion

        /// <summary>
        /// An existing entity gives the base a false third flag; the context-only constructors
        /// create a new entity and pass true.
        /// </summary>
        public SalesInvoiceHeaderDetailViewModel(SalesInvoiceHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SalesInvoiceHeaderDetailViewModel(SalesInvoiceHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SalesInvoiceHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SalesInvoiceHeaderDetail.
        /// </summary>
        public SalesInvoiceHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesInvoiceHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public SalesInvoiceHeaderDetailViewModel()
        {
        }
    }
}
